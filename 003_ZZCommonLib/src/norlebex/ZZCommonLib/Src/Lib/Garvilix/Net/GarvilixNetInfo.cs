/*
 * Reports whether the device has network connectivity through the Windows NetworkInformation API,
 * keeping the last fetched profile in a static field.
 */
using System;
using Windows.Networking.Connectivity;
using ALNOVIK.Garvilix.Common.Help;

namespace ALNOVIK.Garvilix.Common.Net
{
    /// <summary>
    /// 网络类型
    /// </summary>
    public class GarvilixNetInfo
    {
        public static GarvilixNetInfo Instance = new GarvilixNetInfo();

        public static ConnectionProfile InternetConnectionProfile;

        /// <summary>
        /// 网络是否连接,判断网络是否可用
        /// </summary>
        /// <returns></returns>
        public static bool IsHaveNetWork()
        {
            string connectionProfileInfo = string.Empty;
            try
            {
                // The profile is fetched again on every call and stored in
                // InternetConnectionProfile. Any level above None counts, so local-only access
                // also returns true; an exception is logged and returns false.
                InternetConnectionProfile = NetworkInformation.GetInternetConnectionProfile();
                if (InternetConnectionProfile == null)
                {
                    return false;
                }
                if (InternetConnectionProfile.GetNetworkConnectivityLevel() > NetworkConnectivityLevel.None)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                GarvilixLog.DebugPrint(ex.Message, TraceLevel.Off);
                return false;
            }
        }
    }
}
