/*
 * A bindable form model for two fund operations, chosen by the action code passed to Init: 4015
 * (dividend-method adjustment) shows a two-entry dividend-type list and preselects its first
 * entry, while 4023 (risk-level conversion) shows the risk-level field instead. Every property
 * raises change notification through SetProperty, so the bound page follows each assignment.
 * Before submitting, CheckData checks the fund code, the dividend-type selection and CanTrade in
 * that order. It shows one toast for the first check that fails and returns false.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ALNOVIK.Garvilix.Common.AppData;
using Windows.UI.Xaml;
using System.Threading.Tasks;
using NotificationsExtensions;
using ALNOVIK.Garvilix.Common.InterFace;

namespace ALNOVIK.Garvilix.Common.ViewModel
{
    public class RiskLevelItem: GarvilixBindableBase
    {
        private string _stockcode = string.Empty;
        private string _stockName = string.Empty;
        private ObservableCollection<TradeTypeItem> _fhTypeData = new ObservableCollection<TradeTypeItem>();
        /// <summary>
        /// -1 means nothing is selected, so CheckData fails until Init(4015) or the page sets a
        /// valid index.
        /// </summary>
        private int _fhTypeSelectIndex = -1;
        private string _account = string.Empty;
        private string _fundCompanyCode = string.Empty;
        /// <summary>
        /// Starts false, so CheckData rejects the form until other code marks the fund as tradable.
        /// </summary>
        private bool _canTrade = false;
        private Visibility _isShowFHType = Visibility.Collapsed;
        private string _riskLevel = string.Empty;
        private Visibility _isShowRiskLevel = Visibility.Collapsed;

        public string StockCode { get { return _stockcode; } set { SetProperty(ref  _stockcode,value); } }
        public string StockName { get { return _stockName; } set { SetProperty(ref _stockName, value); } }
        public ObservableCollection<TradeTypeItem> FHTypeData { get { return _fhTypeData; } set { SetProperty(ref _fhTypeData, value); } }
        public int FHTypeSelectIndex { get { return _fhTypeSelectIndex; } set { SetProperty(ref _fhTypeSelectIndex, value); } }
        public string Account { get { return _account; } set { SetProperty(ref _account, value); } }
        public string FundCompanyCode { get { return _fundCompanyCode; } set { SetProperty(ref _fundCompanyCode, value); } }
        public bool CanTrade { get { return _canTrade; } set { SetProperty(ref _canTrade, value); } }
        /// <summary>
        /// 是否显示分红类型
        /// </summary>
        public Visibility IsShowFHType { get { return _isShowFHType; } set { SetProperty(ref _isShowFHType, value); } }

        public string RiskLevel { get { return _riskLevel; } set { SetProperty(ref _riskLevel, value); } }
        /// <summary>
        /// 是否显示风险等级转换
        /// </summary>
        public Visibility IsShowRiskLevel { get { return _isShowRiskLevel; } set { SetProperty(ref _isShowRiskLevel, value); } }

        /// <summary>
        /// 初始化页面布局
        /// </summary>
        /// <param name="nAction"></param>
        public void Init(short nAction)
        {
            // Action codes other than 4015 and 4023 leave the visibilities, the list and the
            // selection as they were.
            switch (nAction)
            { 
                // 基金分红方式调整 //        
                case 4015:
                    {
                        IsShowFHType = Visibility.Visible;
                        IsShowRiskLevel = Visibility.Collapsed;
                        // Clearing first keeps repeated Init(4015) calls from adding the two
                        // entries again.
                        FHTypeData.Clear();
                        TradeTypeItem fenhau = new TradeTypeItem() { TradeName = "份额分红", TradeId = "0" };
                        FHTypeData.Add(fenhau);
                        TradeTypeItem xianjin = new TradeTypeItem() { TradeName = "现金分红", TradeId = "1" };
                        FHTypeData.Add(xianjin);
                        // Preselecting index 0 lets the range check in CheckData pass without user
                        // input.
                        FHTypeSelectIndex = 0; 
                        break;
                    } 
                    // 风险等级转换 //
                case 4023:
                    {
                        // The dividend list and its selected index are not touched here.
                        IsShowFHType = Visibility.Collapsed;
                        IsShowRiskLevel = Visibility.Visible;
                        break;
                    }
                default:
                    break;
            
            }
            
        }
        /// <summary>
        /// 检查数据
        /// </summary>
        /// <returns></returns>
        public async Task<bool> CheckData()
        {
            // Trimming happens before the length test, so " 12345 " counts as 5 characters and is
            // rejected.
            if (string.IsNullOrWhiteSpace(StockCode) || StockCode.Trim().Length < 6)
            {
                SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedFundCode);
                return false;
            }
            // The selected index must fall inside the list. An empty list or an index of -1 fails
            // here.
            if(FHTypeData == null || FHTypeData.Count <0 || FHTypeSelectIndex <0 || FHTypeSelectIndex >=FHTypeData.Count)
            {
                SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.NeedFHType);
                return false;
            }
            // This check is reached only after the code and the selection have passed.
            if (!CanTrade)
            {
                SelberelToastMessageDialog dialog = new SelberelToastMessageDialog();
                dialog.Show(GarvilixErroMessage.NullPhoneTitle, GarvilixErroMessage.FHFundCodeWrong);
                return false;
            }
             
            return true;
        }
    }
}
