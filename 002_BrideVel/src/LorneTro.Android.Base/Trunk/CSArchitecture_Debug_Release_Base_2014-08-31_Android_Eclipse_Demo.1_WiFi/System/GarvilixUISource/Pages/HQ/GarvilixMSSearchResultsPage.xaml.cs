/*
 * Shows stock search results by placing a SearchCrl control, built from a query string, into
 * ContentGrid. It can be driven by navigation through LoadState or by a direct call to QueryStock.
 * A stock picked in the control is passed on to MenuMsg.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.Container;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.UI.Controls.Hq;
using ALNOVIK.Garvilix.UI.Pages.Base;
#endregion

namespace ALNOVIK.Garvilix.UI.Pages
{
    public sealed partial class GarvilixMSSearchResultsPage : GarvilixCommonPage
    {
        //记录当前看到
        static GarvilixMSSearchResultsPage _current;
        public static GarvilixMSSearchResultsPage Current { get { return _current; } }

        public GarvilixMSSearchResultsPage()
        {
            this.InitializeComponent();
            // Every construction overwrites the static field, so Current refers to the most
            // recently created page.
            _current = this;
            GarvilixAppBarMgt.Instance.CurrectPage = this;
            GarvilixAppBarMgt.Instance.AddTopAppBar(GarvilixAppBarID.MS_SEARCH, OnBottomBarClick);
        }
        protected override void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
            // A parameter that is not a string becomes null here and then an empty query.
            String queryText = navigationParameter as String;
            //效验参数
            if (string.IsNullOrEmpty(queryText))
            {
                queryText = string.Empty;
            }
            queryTextBlock.Text = queryText;
            SearchCrl sr = new SearchCrl(queryText);
            sr.OnNavigateToSort += OnNavigateToSort;
            // This adds to the grid without clearing it, unlike QueryStock.
            ContentGrid.Children.Add(sr);
        }
        protected override void SaveState(Dictionary<String, Object> pageState)
        {
        }
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
        }
        public void QueryStock(string queryText)
        {
            // A null or empty query is ignored, so the results already shown stay in place.
            if (!string.IsNullOrEmpty(queryText))
            {
                SearchCrl sr = new SearchCrl(queryText);
                sr.OnNavigateToSort += OnNavigateToSort;
                // Clearing first leaves only the new result control in the grid.
                ContentGrid.Children.Clear();
                ContentGrid.Children.Add(sr);
            }
        }
        void OnNavigateToSort(UserStockItem pSelectStockItem)
        {
            MenuMsg(3406, pSelectStockItem);
        }
    }
}
