/*
 * Shows the tick list for one stock code. Loading the control registers it for refresh and sends a
 * tick request tagged with its hash code. The reply arrives in OnRecvData, where it is decoded on
 * the UI thread and drawn into ContentGrid. IniData switches the stock and requests again.
 * OnUnloaded and OnNavigatedFrom drop the session cache kept under the same hash code, and only
 * OnNavigatedFrom also removes the refresh registration.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Draws;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls.Base;
using ALNOVIK.Garvilix.UI.View;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;

namespace ALNOVIK.Garvilix.UI.Controls.Hq
{
    public sealed partial class TickCrl : GarvilixMSHqBaseCrl
    {
        /// <summary>
        /// Wrap grid that holds this control; the control removes itself from it when the server
        /// replies with an error.
        /// </summary>
        VariableSizedWrapGrid m_pParentControl;
        String m_StcokCode = String.Empty;
        /// <summary>
        /// Only stores the code and parent; no request is sent until OnLoaded runs.
        /// </summary>
        public TickCrl(String stockCode, VariableSizedWrapGrid pParentControl)
        {
            this.InitializeComponent();
            m_StcokCode = stockCode;
            m_pParentControl = pParentControl;
        }

        /// <summary>
        /// Lets a host reuse this control for another stock by replacing the code and requesting
        /// again, without rebuilding it.
        /// </summary>
        public void IniData(String stockCode)
        {
            m_StcokCode = stockCode;
            ReqTick();
        }

        protected override void OnLoaded(Object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);
            // The hash code is the key that ties refresh registration, the session cache and each
            // request's ParentHashCode to this control instance.
            CZZSystem.Instance.AddRefreshHashCode(this.GetHashCode());
            ReqTick();
        }

        protected override void OnUnloaded(Object sender, RoutedEventArgs e)
        {
            base.OnUnloaded(sender, e);
            JySessionMgt.DelCashe(this.GetHashCode());
        }

        public void OnNavigatedFrom()
        {
            JySessionMgt.DelCashe(this.GetHashCode());
            CZZSystem.Instance.DelRefreshHashCode(this.GetHashCode());
        }

        /// <summary>
        /// The "44" passed to GetTick is the action OnRecvData looks for, so the two must match for
        /// replies to be drawn.
        /// </summary>
        private async void ReqTick()
        {
            var stReq = new GarvilixReqHqBuildEx(2011);
            stReq.GetTick(m_StcokCode, 0, 16, "0", 0, "44");
            // The refresh type is read from the shared page setting each time, so a change takes
            // effect on the next request.
            stReq.m_sRequestData.RefreshType = CZZSystem.Instance.m_HQPageRefresh;
            stReq.m_sRequestData.ParentHashCode = this.GetHashCode();
            await JySessionMgt.SendDataAsync(stReq.m_sRequestData);
        }

        protected override async void OnRecvData(Object sender, AsyncJySessionEventArgs e)
        {
            base.OnRecvData(sender, e);
            // Network replies arrive off the UI thread, so parsing and drawing are marshalled onto
            // the dispatcher before touching ContentGrid or the parent grid.
            await this.Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal,
                    () =>
                    {
                        try
                        {
                            // Any exception inside this block is caught and discarded, so a
                            // malformed reply just leaves the control without a new drawing.
                            String TempAction = String.Empty;
                            String TempErrorMessage = String.Empty;
                            String TempValue = String.Empty;
                            GarvilixJYAnaParseData Jy = e.AnaParseData;
                            int iErrorNo = Jy.GetErrorNo();

                            {
                                String action = Jy.GetAction();
                                // Replies with any other action are ignored.
                                if (action == "44")
                                {
                                    TempErrorMessage = Jy.GetErrorMessage();
                                    // Both a negative error number and a non-blank message are
                                    // needed; a negative number with a blank message still goes on
                                    // to parse and draw.
                                    if (iErrorNo < 0 && !String.IsNullOrWhiteSpace(TempErrorMessage))
                                    {
                                        m_pParentControl.Children.Remove(this);
                                        return;
                                    }
                                    Jy.GetGridValueEX(null);

                                    var sShow = String.Empty;
                                    int bias = 0;
                                    var m_szString = String.Empty;
                                    var pTicks = new List<MSTick>();
                                    if (Jy.m_pValueBytesMap.ContainsKey("Grid"))
                                    {
                                        byte[] bytes = Jy.m_pValueBytesMap["Grid"];
                                        m_szString = String.Empty;
                                        bias = 0;
                                        // Each ReadData call advances bias past one tick record,
                                        // and the loop ends when bias reaches the array end; the
                                        // index bound only caps the count. For example, 60 bytes
                                        // of 20-byte records would yield three ticks.
                                        for (int i = 0; i < bytes.Length; i++)
                                        {
                                            var stTick = new MSTick();
                                            stTick.ReadData(bytes, ref bias);
                                            pTicks.Add(stTick);
                                            if (bias >= bytes.Length)
                                                break;
                                        }
                                    }

                                    // One byte per tick, left at zero for every tick when
                                    // Level2Bin is absent.
                                    var m_pLelval2s = new byte[pTicks.Count];

                                    if (Jy.m_pValueBytesMap.ContainsKey("Level2Bin"))
                                    {
                                        byte[] bytes1 = Jy.m_pValueBytesMap["Level2Bin"];

                                        m_szString = String.Empty;

                                        m_pLelval2s = new byte[pTicks.Count];
                                        bias = 0;
                                        for (int i = 0; i < bytes1.Length; i++)
                                        {
                                            // Here bias always equals i, so byte i of Level2Bin
                                            // goes to tick i.
                                            m_pLelval2s[i] = bytes1[bias];
                                            bias++;
                                            if (bias >= bytes1.Length)
                                                break;
                                        }
                                    }

                                    #region ∂‡¬À≤ﬂ¬‘

                                    m_szString = String.Empty;
                                    Int32 iMarketCloseVol = 0;//ÀÆÃÿº√¥”ø™≈Ã”ΩœÚ≤π∂ÓŒ™ÃÿÃÿ∞‚Ã∞¿ﬂ÷µ( µº ≥∑µ„µ—≤Ó£¨v1007À¿ÀÆÃÿºº)
                                    byte zfbz = 2;
                                    // The expected layout is 16 bytes of Unicode text, then a
                                    // 4-byte Int32 at offset 16, then one byte at offset 20.
                                    // Without BinData, the values 0 and 2 set above are used.
                                    if (Jy.m_pValueBytesMap.ContainsKey("BinData"))
                                    {
                                        byte[] bytes2 = Jy.m_pValueBytesMap["BinData"];
                                        m_szString = String.Empty;
                                        bias = 0;
                                        // The decoded text is not kept; the call only precedes
                                        // moving bias past those 16 bytes.
                                        GarvilixConverter.BytesToStringUnicode(bytes2, bias, 16);
                                        bias += 16;
                                        iMarketCloseVol = GarvilixConverter.BytesToInt32(bytes2, bias);
                                        bias += 4;
                                        zfbz = bytes2[bias];
                                        bias++;
                                    }

                                    // A new drawer is built for every reply and given the full
                                    // tick set, so each response redraws ContentGrid from scratch.
                                    var pTickDraw = new GarvilixDrawTick();
                                    pTickDraw.SetData(pTicks, m_pLelval2s, iMarketCloseVol, zfbz);
                                    pTickDraw.SetDrawRect(ContentGrid);
                                    pTickDraw.Draw();
                                    #endregion
                                }

                            }
                        }
                        catch
                        {
                        }
                    });
        }

        /// <summary>
        /// The empty override means size changes do nothing here and the base handler is not
        /// called.
        /// </summary>
        protected override void OnSizeChanged(Object sender, SizeChangedEventArgs e)
        {
        }
    }
}
