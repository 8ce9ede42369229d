/*
 * Forwards each real-time data event to a list of registered IShow observers, then closes the
 * shared progress bar on the UI dispatcher. Observers join and leave through AddAnalysis and
 * DelAnalysis, and OnRTShow calls them in the order they were added.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.InterFace;
using ALNOVIK.Garvilix.Common.StockData;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using ALNOVIK.Garvilix.Common.UserControls;

namespace ALNOVIK.Garvilix.Common.Container
{
    public abstract class GarvilixAnalysisContainer : IShow
    {
        /// <summary>
        /// 具体业务数据管理
        /// </summary>
        public GarvilixHqDataMgt DataMgt;

        /// <summary>
        /// 具体分析数据管理
        /// </summary>
        public GarvilixAnalysis ShowMgt;

        /// <summary>
        /// 主线程
        /// </summary>
        public CoreDispatcher dispatcher = Window.Current.Dispatcher;

        /// <summary>
        /// OnRTShow enumerates this list, so adding or removing an observer from inside a handler
        /// during that loop throws, and the catch absorbs it.
        /// </summary>
        public IList<IShow> ShowMgts = new List<IShow>();

        protected virtual void InitDataMgt()
        {

        }

        protected virtual void InitShowMgt()
        {

        }

        public void OnRTShow(object sender, GarvilixRTDataArgs e)
        {
            try
            {
                foreach (var mgt in ShowMgts)
                {
                    mgt.OnRTShow(sender, e);
                }
                // RunAsync is not awaited, so this method returns before the bar closes; if an
                // observer throws, later observers are skipped but the catch still closes the bar.
                dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    ProgressBarContainer.Instance.Close();
                });
            }
            catch (Exception ex)
            {

                var s = ex.ToString();
                dispatcher.RunAsync(CoreDispatcherPriority.Normal, () =>
                {
                    ProgressBarContainer.Instance.Close();
                });
            }
        }

        public void AddAnalysis(IShow pAnalysis)
        {
            ShowMgts.Add(pAnalysis);
        }

        public void DelAnalysis(IShow pAnalysis)
        {
            // Removes only the first matching entry, so an observer added twice remains once.
            ShowMgts.Remove(pAnalysis);
        }

        public void Notify()
        {
            foreach (var analysis in ShowMgts)
            {
            }
        }
    }


    public abstract class GarvilixAnalysis
    {
        protected GarvilixAnalysis()
        {

        }
    }


}
