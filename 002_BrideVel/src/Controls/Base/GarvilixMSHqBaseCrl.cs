/*
 * UI control base that hears from the shared GarvilixMsSessionMgt only while loaded. OnLoaded
 * subscribes OnRecvData to its DataRecieved event and OnUnloaded removes it, so subclasses
 * override OnRecvData to handle incoming data. It also keeps paging and sort state, which starts
 * from CZZSystem's current sort settings.
 */
using System;
using Windows.UI.Xaml;
using ALNOVIK.Garvilix.UI.Controls;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.AppData;

namespace ALNOVIK.Garvilix.UI.Controls.Base
{
    public class GarvilixMSHqBaseCrl : GarvilixCommCrl, IJySession
    {
        public int m_nReqStartPos = 1;
        public int m_nReqMaxCount = 20;
        public double m_nDataMaxCount = 0;
        public int m_nSortIndex = CZZSystem.Instance.m_nCurrentSortIndex;
        public String m_nSortDirection = CZZSystem.Instance.m_nCurrentSortDirection;

        /// <summary>
        /// Restores the initializer values, reading the sort index and direction from CZZSystem at
        /// call time rather than at construction.
        /// </summary>
        public void IniData()
        {
            m_nReqStartPos = 1;
            m_nReqMaxCount = 20;
            m_nDataMaxCount = 0;
            m_nSortIndex = CZZSystem.Instance.m_nCurrentSortIndex;
            m_nSortDirection = CZZSystem.Instance.m_nCurrentSortDirection;

        }

        public GarvilixMsSessionMgt JySessionMgt
        {
            get { return GarvilixMsSessionMgt.Instance; }
        }

        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);

            JySessionMgt.DataRecieved += OnRecvData;
        }

        protected override void OnUnloaded(object sender, RoutedEventArgs e)
        {
            base.OnUnloaded(sender, e);

            // Removal matters because the singleton's event would otherwise keep a reference to
            // this control after it leaves the tree.
            JySessionMgt.DataRecieved -= OnRecvData;
        }


        protected virtual void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
        }
    }
}
