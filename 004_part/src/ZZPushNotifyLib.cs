/*
 * Obtains a push notification channel for the application, listens for notifications arriving on
 * it, and reports the channel URI with a device identifier to a server session. InitChannel starts
 * the channel request. UpDateChannel's continuation stores the channel in PushChannel, rehooks the
 * handler and calls SendUri. SendUri subscribes OnRecvData to the shared session's DataRecieved
 * event before sending, and OnRecvData removes that subscription when a reply with action "42001"
 * arrives.
 */
using System;
using Windows.Networking.PushNotifications;
using Windows.UI.Popups;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;

#region 用于处理PUSH通知的类库

namespace ALNOVIK.Garvilix.Common.Push
{
    public class GarvilixPushNotifier
    {
        /// <summary>
        /// Lazily creates the shared instance on the first call; later calls return that same
        /// object.
        /// </summary>
        public static GarvilixPushNotifier GetInstance()
        {
            if (instance == null)
            {
                instance = new GarvilixPushNotifier();
            }
            return instance;
        }

        private static GarvilixPushNotifier instance;

        /// <summary>
        /// Stays null until the continuation in UpDateChannel has received a channel.
        /// </summary>
        private PushNotificationChannel _pushChannel;
        public PushNotificationChannel PushChannel
        {
            get
            {
                return _pushChannel;
            }
            set
            {
                _pushChannel = value;
            }
        }
        #region 新加入部分代码
        /// <summary>
        /// 初始化通知通道
        /// </summary>
        public void InitChannel()
        {
            try
            {
                // Returns at once with a pending operation, so this catch sees only errors thrown
                // while starting the request; failures of the request itself appear in the
                // continuation.
                var channelOperation = PushNotificationChannelManager.CreatePushNotificationChannelForApplicationAsync();
                UpDateChannel(channelOperation);
            }
            catch (Exception ex)
            {
                GarvilixLog.Write(ex.Message, TraceLevel.Error);
            }
        }

        private void UpDateChannel(Windows.Foundation.IAsyncOperation<PushNotificationChannel> channelOperation)
        {
            // The continuation runs when the operation finishes, whether it succeeded or failed;
            // reading Result rethrows a failure, which the catch below logs.
            channelOperation.AsTask().ContinueWith((channelTask)=>{
                try
                {
                    var channel = channelTask.Result;

                    // Unregister any existing event handlers based on a prior execution of this
                    // code path and then register the current event handler.
                    channel.PushNotificationReceived -= this.OnPushNotificationReceived;
                    channel.PushNotificationReceived += this.OnPushNotificationReceived;
                    PushChannel = channel;
                    // The URI is sent each time a channel is obtained, so the server receives the
                    // current one.
                    this.SendUri(PushChannel.Uri);
                }
                catch (Exception ex)
                {
                    GarvilixLog.Write(ex.Message, TraceLevel.Error);
                }
            });
        }
   
        /// <summary>
        /// notification handler
        /// </summary>
        private void OnPushNotificationReceived(PushNotificationChannel sender, PushNotificationReceivedEventArgs e)
        {
            String notificationType = String.Empty;
            String notificationContent = String.Empty;

            // Notification types outside these four leave both strings empty.
            switch (e.NotificationType)
            {
                case PushNotificationType.Badge:
                    notificationType = "Badge";
                    notificationContent = e.BadgeNotification.Content.GetXml();
                    break;
                case PushNotificationType.Tile:
                    notificationContent = e.TileNotification.Content.GetXml();
                    notificationType = "Tile";
                    break;
                case PushNotificationType.Toast:
                    notificationContent = e.ToastNotification.Content.GetXml();
                    notificationType = "Toast";
                    break;
                case PushNotificationType.Raw:
                    notificationContent = e.RawNotification.Content;
                    notificationType = "Raw";
                    break;
            }
            // Setting Cancel stops the system's default handling, so the system does not itself
            // show this toast or apply this tile or badge update while the app is running.
            e.Cancel = true;
            String strMsg = "Received a " + notificationType + " notification, containing: " + notificationContent;
            Windows.UI.Xaml.Window.Current.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>{
                });

      
        }

        /// <summary>
        /// 发送URI给服务端，登录
        /// </summary>
        private async void SendUri(String uri)
        {
            // Subscribing before sending means the reply is observed; each call adds one
            // subscription, and OnRecvData removes one when the "42001" reply arrives.
            GarvilixJySessionMgt.Instance.DataRecieved += new AsyncJySessionEventHandler(OnRecvData);
            GarvilixReqJyBuild _JYReqBuild = new GarvilixReqJyBuild(2003);
            // Passes the channel URI, the hex device id and the action code "42001" that
            // OnRecvData matches in the reply.
            _JYReqBuild.GetPush(uri, GetUniqueDeviceId(), "42001", 2003);
            bool flag = await GarvilixJySessionMgt.Instance.SendDataAsync(_JYReqBuild.m_sRequestData);
        }
        /// <summary>
        /// 获取设备ID
        /// </summary>
        private String GetUniqueDeviceId()
        {
            // With a null nonce this returns a token specific to this app package on this
            // hardware.
            Windows.System.Profile.HardwareToken token = Windows.System.Profile.HardwareIdentification.GetPackageSpecificToken(null);
            Windows.Storage.Streams.IBuffer hardwareId = token.Id;
            Windows.Storage.Streams.DataReader dataReader = Windows.Storage.Streams.DataReader.FromBuffer(hardwareId);
            byte[] bytes = new byte[hardwareId.Length];
            dataReader.ReadBytes(bytes);
            // Formats the bytes as uppercase hex pairs joined by hyphens, e.g. bytes 0x0A, 0xFF
            // become "0A-FF".
            return BitConverter.ToString(bytes);
        }

        /// <summary>
        /// Receives every reply the shared session raises, but only action "42001" leads to any
        /// change here.
        /// </summary>
        protected virtual void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            GarvilixJYAnaParseData anaJyParse = e.AnaParseData;
            int nErrorCode = anaJyParse.GetErrorNo();
            string action = anaJyParse.GetAction();
            string strErrorInfo = anaJyParse.GetErrorMessage();
            switch (action)
            {
                case "42001":
                    {
                        // A new delegate for the same method and target compares equal, so this
                        // removes the subscription added in SendUri.
                        GarvilixJySessionMgt.Instance.DataRecieved -= new AsyncJySessionEventHandler(OnRecvData);
                    }
                    break;
              
            }
        }
        #endregion


    }
}
#endregion
