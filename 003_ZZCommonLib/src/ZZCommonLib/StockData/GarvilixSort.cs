/*
 * Requests a sorted page of a market report and formats a page indicator from the reply. Public
 * fields hold the request settings: code type, sort column, order, start index and page size.
 * SetMarketInfo derives the code type from the market item. RequestData builds a ReqAnyReport with
 * message type 0xD05, either for the whole market when ReportType is 0 or for the stocks in
 * AyStockInfo when it is 1, and registers it as the strategy. OnDealWithData parses 0xD05 replies,
 * stores the row count, schedules the page text on the UI dispatcher, and then posts the result.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.Structs;
using ALNOVIK.Garvilix.Common.Structs.Ans;
using ALNOVIK.Garvilix.Common.Structs.Cashe;
using ALNOVIK.Garvilix.Common.StockData.Req;
using ALNOVIK.Garvilix.Common.Structs.Req;
using ALNOVIK.Garvilix.Common.UserControls;
using ALNOVIK.Garvilix.Common.ViewModel;
using Windows.UI.Core;
namespace ALNOVIK.Garvilix.Common.StockData
{
    public class GarvilixSort : GarvilixHqDataMgt
    {
        private MarketItem MarketInfo;


        /// <summary>
        /// Selects the request branch; any value other than 0 or 1 builds nothing and leaves the
        /// previously registered strategy in place.
        /// </summary>
        public short ReportType = 0;

        /// <summary>
        /// Page size, used both as the number of rows requested and as the divisor for page
        /// numbers.
        /// </summary>
        public short m_nReqCount = 20;
        public short m_nCurBeginIndex = 0;

        //请求市场类型，从页面接受（必填）
        public ushort m_nReportType = 0x1101;

        //请求情报类型，从页面接受（必填）
        public int m_nSortID = 10057;

        /// <summary>
        /// Cast to byte when placed in the request.
        /// </summary>
        public int m_nAscending = 1;

        /// <summary>
        /// Taken from the reply's m_nAlignment and read by the page text lambda.
        /// </summary>
        public int m_nRowCount = 0;

        public ShowPageMsg m_pShowPageMsg;
        /// <summary>
        /// Must be set by the page; while it is null, ShowPageCount does nothing and the page text
        /// never changes.
        /// </summary>
        public CoreDispatcher m_pdispatcher;

        public GarvilixSort(int hashCode)
            : base(hashCode)
        {
            MarketInfo = new MarketItem();
            m_pShowPageMsg = new ShowPageMsg();
        }

        public void SetMarketInfo(MarketItem item)
        {
            MarketInfo = item;
            // The code type follows the item's UniqueId, so this must be called before RequestData
            // for a market's request to use it.
            m_nReportType = GarvilixConverter.StringToUInt16(item.UniqueId);
        }

        public void RequestData()
        {
            GarvilixSortReq garvilixSortReq = new GarvilixSortReq();
            IGetReqStratery garvilixGetReqStrategy = new GarvilixGetReqStrategy();
            PacketIndex = GarvilixPacketIndex.PacketIndex(1);
            switch (ReportType)
            {
                //全推
                case 0:
                    // Zero goes both into the constructor and into m_nSize, so this request
                    // carries no stock list.
                    short nShort = 0;
                    ReqAnyReport pTmp = new ReqAnyReport(nShort);
                    pTmp.m_cCodeType = m_nReportType;
                    pTmp.m_nBegin = m_nCurBeginIndex;
                    pTmp.m_nCount = m_nReqCount;
                    pTmp.m_nColID = m_nSortID;
                    pTmp.m_bAscending = (byte)m_nAscending;
                    pTmp.m_nSize = nShort;

                    garvilixSortReq.SetParam(pTmp, PacketIndex, ParentHashCode, 0xD05);
                    garvilixGetReqStrategy.AddReqItem(garvilixSortReq);
                    SetGetReqStrategy(garvilixGetReqStrategy);
                    break;
                //查询
                case 1:
                    // Builds the request from the base class's AyStockInfo; m_nSize is not set
                    // here and stays as the constructor leaves it.
                    pTmp = new ReqAnyReport(AyStockInfo);
                    pTmp.m_cCodeType = m_nReportType;
                    pTmp.m_nBegin = m_nCurBeginIndex;
                    pTmp.m_nCount = m_nReqCount;
                    pTmp.m_nColID = m_nSortID;
                    pTmp.m_bAscending = (byte)m_nAscending;

                    garvilixSortReq.SetParam(pTmp, PacketIndex, ParentHashCode, 0xD05);
                    garvilixGetReqStrategy.AddReqItem(garvilixSortReq);
                    SetGetReqStrategy(garvilixGetReqStrategy);
                    break;
                default:
                    break;
            }
        }

        public override void OnDealWithData(DataHead head, byte[] pData, int nBeginPos = 0)
        {
            AnsCashe cashe = new AnsCashe();
            cashe.head = head;
            cashe.Buffer = pData;
            GarvilixLog.Write("GarvilixSort.OnDealWithData:初步解析数据", TraceLevel.Off);
            int iPos = nBeginPos;

            try
            {
                SelberelCashe selberel = new SelberelCashe();
                switch (head.m_nType)
                {
                    case 0xD05:
                        AnsReportData pTmp = new AnsReportData();
                        AnsReportData.ReadData(pTmp, pData, iPos, 1);
                        if (pTmp == null || pTmp.m_nSize <= 0 || pTmp.m_pSimpleData == null)
                        {
                            return;
                        }
                        // The row count is stored before the dispatch is queued, because the
                        // lambda reads the fields when it runs.
                        m_nRowCount = pTmp.m_nAlignment;
                        ShowPageCount();

                        cashe.oBuffer = pTmp;
                        Dictionary<ushort, object> dic = new Dictionary<ushort, object>();
                        dic.Add(cashe.head.m_nType, cashe);
                        GarvilixRTDataArgs arg = new GarvilixRTDataArgs(dic);
                        PostReturnData(this, arg);
                        break;
                }
            }
            catch (Exception e)
            {
                GarvilixLog.Write(e.Message, TraceLevel.Off);
            }
        }
        private void ShowPageCount()
        {
            if (m_pdispatcher == null)
            {
                return;
            }

            // Queued on the UI thread and not awaited. The text uses the field values at the time
            // the lambda runs, not at the time it was queued.
            m_pdispatcher.RunAsync(CoreDispatcherPriority.Normal, new DispatchedHandler(() =>
                {
                    // Example: with 45 rows, a page size of 20 and a start of 20, pages are
                    // ceil(45/20)=3 and the current page is 20/20+1=2, giving 第2/3页. With 20 rows
                    // or fewer it shows 第1/1页.
                    if (m_nRowCount <= m_nReqCount)
                    {
                        m_pShowPageMsg.PageMsg = "第1/1页";
                    }
                    else
                    {
                        // Converting the row count to double makes the division fractional, so
                        // Ceiling rounds up a partial last page.
                        double page = Math.Ceiling(GarvilixConverter.StringToDouble(m_nRowCount.ToString(), 0) / m_nReqCount);
                        // Integer division means a start index that is not a multiple of the page
                        // size rounds down; for example, 30/20+1 gives page 2.
                        int currentPage = m_nCurBeginIndex / m_nReqCount + 1;
                        m_pShowPageMsg.PageMsg = "第" + currentPage + "/" + page + "页";
                    }
                }
            ));
        }

    }

    /// <summary>
    /// Holds the page indicator text for binding; setting PageMsg goes through
    /// BindableBase.SetProperty so a bound view can be notified.
    /// </summary>
    public class ShowPageMsg : BindableBase
    {
        private string _pageMsg = string.Empty;
        public string PageMsg
        {
            get
            {
                return _pageMsg;
            }
            set
            {
                SetProperty(ref _pageMsg, value);
            }
        }
    }
}
