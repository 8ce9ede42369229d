/*
 * Turns text rows into bindable data for capital-flow screens: a list of radar rows and a volume
 * breakdown that drives both a summary object and an eight-slice chart. Each Read method first
 * calls its matching Ini method so the target collection has exactly the needed number of items.
 * It then writes into those items by index. Existing item objects are kept and updated in place
 * rather than replaced, so bound views see property changes instead of a new collection. Callers
 * must supply rows in the fixed order and field layout each Read method expects, or indexing
 * throws.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Windows.UI.Popups;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.ViewModel;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    public class CapitalSampleData : GarvilixBindableBase
    {
        /// <summary>
        /// One row object per radar entry; ReadStockRadarData fills these by position.
        /// </summary>
        ObservableCollection<SingleStockRadarItemData> _singleStockRadar = new ObservableCollection<SingleStockRadarItemData>();

        public ObservableCollection<SingleStockRadarItemData> SingleStockRadarItems
        {
            get { return _singleStockRadar; }
            set { SetProperty(ref _singleStockRadar, value); }
        }

        /// <summary>
        /// Chart slices: indexes 0 to 3 are buy categories and 4 to 7 are sell categories, all set
        /// by ReadVolStatisticsChart.
        /// </summary>
        ObservableCollection<VolStatisticsChrtItemData> _volStatisticsChartItems = new ObservableCollection<VolStatisticsChrtItemData>();

        public ObservableCollection<VolStatisticsChrtItemData> VolStatisticsChartItems
        {
            get { return _volStatisticsChartItems; }
            set { SetProperty(ref _volStatisticsChartItems, value); }
        }

        /// <summary>
        /// Summary texts for the buy and sell sides. The colors read here for the chart are not set
        /// by this class.
        /// </summary>
        VolStatisticsItemData _volStatisticsItems = new VolStatisticsItemData();

        public VolStatisticsItemData VolStatisticsItems
        {
            get { return _volStatisticsItems; }
            set { SetProperty(ref _volStatisticsItems, value); }
        }

        /// <summary>
        /// Resizes SingleStockRadarItems to nCount while keeping the existing objects. For example,
        /// a count of 10 with nCount 7 removes the first three items; a count of 4 with nCount 7
        /// appends three new items.
        /// </summary>
        void IniStockRadarData(int nCount)
        {
            // The property setter accepts null, so the collection is rebuilt before its Count is
            // read.
            if (SingleStockRadarItems == null)
            {
                SingleStockRadarItems = new ObservableCollection<SingleStockRadarItemData>();
            }

            if (SingleStockRadarItems.Count == nCount)
            {
                return;
            }

            if (SingleStockRadarItems.Count > nCount)
            {
                // Removal always happens at index 0, so the items at the end of the list are the
                // ones that remain.
                int nRemove = SingleStockRadarItems.Count - nCount;
                for (int i = 0; i < nRemove; i++)
                {
                    SingleStockRadarItems.RemoveAt(0);
                }
                return;
            }

            if (SingleStockRadarItems.Count < nCount)
            {
                SingleStockRadarItemData radarItemData;
                for (int i = SingleStockRadarItems.Count; i < nCount; i++)
                {
                    radarItemData = new SingleStockRadarItemData();
                    SingleStockRadarItems.Add(radarItemData);
                }
            }
        }

        /// <summary>
        /// Same resize rule as IniStockRadarData, applied to the chart slices. Its only shown
        /// caller asks for 8.
        /// </summary>
        void IniStatisticsChart(int nCount)
        {
            if (VolStatisticsChartItems == null)
            {
                VolStatisticsChartItems = new ObservableCollection<VolStatisticsChrtItemData>();
            }

            if (VolStatisticsChartItems.Count == nCount)
            {
                return;
            }

            if (VolStatisticsChartItems.Count > nCount)
            {
                int nRemove = VolStatisticsChartItems.Count - nCount;
                for (int i = 0; i < nRemove; i++)
                {
                    VolStatisticsChartItems.RemoveAt(0);
                }
                return;
            }

            if (VolStatisticsChartItems.Count < nCount)
            {
                VolStatisticsChrtItemData chrtItemData;
                for (int i = VolStatisticsChartItems.Count; i < nCount; i++)
                {
                    chrtItemData = new VolStatisticsChrtItemData();
                    VolStatisticsChartItems.Add(chrtItemData);
                }
            }
        }

        /// <summary>
        /// Precondition: pData.Length must not exceed nCount, and each entry must be
        /// "time|title|value". Empty fields are dropped by the split, so "09:30||5" yields only two
        /// parts and reading unit[2] throws. Rows past pData.Length, up to nCount, keep their
        /// earlier values.
        /// </summary>
        public void ReadStockRadarData(string[] pData, int nCount)
        {
            if (pData == null)
            {
                return;
            }
            // Resizing comes first so that SingleStockRadarItems[i] exists for each row written
            // below.
            IniStockRadarData(nCount);

            string[] unit;
            for (int i = 0; i < pData.Length; i++)
            {
                unit = pData[i].Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
                SingleStockRadarItems[i].ItemTime = unit[0];
                SingleStockRadarItems[i].ItemTitle = unit[1];
                SingleStockRadarItems[i].ItemValue = unit[2];
            }
        }

        /// <summary>
        /// Expects at least 12 rows: 0 buy heading, 1 buy total, 2 to 5 buy super, big, middle and
        /// small, 6 sell heading, 7 sell total, 8 to 11 the sell categories. Each non-heading row
        /// holds text, volume and percent. Only the eight category rows become chart slices;
        /// headings and totals go only to VolStatisticsItems.
        /// </summary>
        public void ReadVolStatisticsChart(List<string[]> pData)
        {
            if (pData == null)
            {
                return;
            }
            string[] item = null;
            // Guarantees that chart indexes 0 to 7 exist before they are written.
            IniStatisticsChart(8);

            item = pData[0];
            VolStatisticsItems.BuyText = item[0];

            item = pData[1];
            VolStatisticsItems.BuyTotalVolText = item[0];
            VolStatisticsItems.BuyTotalVol = item[1];
            VolStatisticsItems.BuyTotalPercent = item[2];

            item = pData[2];
            VolStatisticsItems.BuySuperVolText = item[0];
            VolStatisticsItems.BuySuperVol = item[1];
            VolStatisticsItems.BuySuperPercent = item[2];

            // The slice label is the row text prefixed with 买, and the percent string becomes a
            // number through PerStringToDouble with 0 as its second argument.
            VolStatisticsChartItems[0].ItemName = "买" + item[0];
            VolStatisticsChartItems[0].ItemVol = item[1];
            VolStatisticsChartItems[0].ItemPer = CZZSystem.PerStringToDouble(item[2], 0);
            VolStatisticsChartItems[0].ItemColor = GarvilixColors.ToColor(VolStatisticsItems.BuySuperColor);

            item = pData[3];
            VolStatisticsItems.BuyBigVolText = item[0];
            VolStatisticsItems.BuyBigVol = item[1];
            VolStatisticsItems.BuyBigPercent = item[2];
            
            VolStatisticsChartItems[1].ItemName = "买" + item[0];
            VolStatisticsChartItems[1].ItemVol = item[1];
            VolStatisticsChartItems[1].ItemPer = CZZSystem.PerStringToDouble(item[2], 0);
            VolStatisticsChartItems[1].ItemColor = GarvilixColors.ToColor(VolStatisticsItems.BuyBigColor);

            item = pData[4];
            VolStatisticsItems.BuyMiddleVolText = item[0];
            VolStatisticsItems.BuyMiddleVol = item[1];
            VolStatisticsItems.BuyMiddlePercent = item[2];

            VolStatisticsChartItems[2].ItemName = "买" + item[0];
            VolStatisticsChartItems[2].ItemVol = item[1];
            VolStatisticsChartItems[2].ItemPer = CZZSystem.PerStringToDouble(item[2], 0);
            VolStatisticsChartItems[2].ItemColor = GarvilixColors.ToColor(VolStatisticsItems.BuyMiddleColor);

            item = pData[5];
            VolStatisticsItems.BuySmallVolText = item[0];
            VolStatisticsItems.BuySmallVol = item[1];
            VolStatisticsItems.BuySmallPercent = item[2];

            VolStatisticsChartItems[3].ItemName = "买" + item[0];
            VolStatisticsChartItems[3].ItemVol = item[1];
            VolStatisticsChartItems[3].ItemPer = CZZSystem.PerStringToDouble(item[2], 0);
            VolStatisticsChartItems[3].ItemColor = GarvilixColors.ToColor(VolStatisticsItems.BuySmallColor);

            item = pData[6];
            VolStatisticsItems.SellText = item[0];

            item = pData[7];
            VolStatisticsItems.SellTotalVolText = item[0];
            VolStatisticsItems.SellTotalVol = item[1];
            VolStatisticsItems.SellTotalPercent = item[2];

            item = pData[8];
            VolStatisticsItems.SellSuperVolText = item[0];
            VolStatisticsItems.SellSuperVol = item[1];
            VolStatisticsItems.SellSuperPercent = item[2];

            // The sell side starts at chart index 4, and its labels are prefixed with 卖.
            VolStatisticsChartItems[4].ItemName = "卖" + item[0];
            VolStatisticsChartItems[4].ItemVol = item[1];
            VolStatisticsChartItems[4].ItemPer = CZZSystem.PerStringToDouble(item[2], 0);
            VolStatisticsChartItems[4].ItemColor = GarvilixColors.ToColor(VolStatisticsItems.SellSuperColor);

            item = pData[9];
            VolStatisticsItems.SellBigVolText = item[0];
            VolStatisticsItems.SellBigVol = item[1];
            VolStatisticsItems.SellBigPercent = item[2];

            VolStatisticsChartItems[5].ItemName = "卖" + item[0];
            VolStatisticsChartItems[5].ItemVol = item[1];
            VolStatisticsChartItems[5].ItemPer = CZZSystem.PerStringToDouble(item[2], 0);
            VolStatisticsChartItems[5].ItemColor = GarvilixColors.ToColor(VolStatisticsItems.SellBigColor);

            item = pData[10];
            VolStatisticsItems.SellMiddleVolText = item[0];
            VolStatisticsItems.SellMiddleVol = item[1];
            VolStatisticsItems.SellMiddlePercent = item[2];

            VolStatisticsChartItems[6].ItemName = "卖" + item[0];
            VolStatisticsChartItems[6].ItemVol = item[1];
            VolStatisticsChartItems[6].ItemPer = CZZSystem.PerStringToDouble(item[2], 0);
            VolStatisticsChartItems[6].ItemColor = GarvilixColors.ToColor(VolStatisticsItems.SellMiddleColor);

            item = pData[11];
            VolStatisticsItems.SellSmallVolText = item[0];
            VolStatisticsItems.SellSmallVol = item[1];
            VolStatisticsItems.SellSmallPercent = item[2];

            VolStatisticsChartItems[7].ItemName = "卖" + item[0];
            VolStatisticsChartItems[7].ItemVol = item[1];
            VolStatisticsChartItems[7].ItemPer = CZZSystem.PerStringToDouble(item[2], 0);
            VolStatisticsChartItems[7].ItemColor = GarvilixColors.ToColor(VolStatisticsItems.SellSmallColor);

            
        }
    }
}
