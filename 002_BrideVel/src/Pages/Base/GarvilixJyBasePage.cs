/*
 * Trading page base that keeps request paging state. SetData copies the start position, maximum
 * count and previous HsString from a DataSourceItem, and leaves m_nReqNum at 15. OnRecvData is an
 * empty virtual hook that no code in this class subscribes.
 */
#region

using System;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.ViewModel;

#endregion

namespace ALNOVIK.Garvilix.UI.Pages.Base
{
    public class GarvilixJyBasePage : GarvilixCommonPage
    {
        #region 构造函数

        public GarvilixJyBasePage()
        {
        }

        #endregion

        public double m_nReqStartPos = 0;
        public double m_nMaxCount = 0;
       
        public double m_nReqNum = 15;
        public String m_PreHsString = String.Empty;

        public void SetData(DataSourceItem pItem)
        {
            m_nReqStartPos = pItem.ReqStartPos;
            m_nMaxCount = pItem.MaxCount;
            m_PreHsString = pItem.PreHsString;
        }
        protected virtual void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
        }
        
      
    }
}
