using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media.Animation;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.MS.Req;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.UI.Controls.Base;




namespace ALNOVIK.Garvilix.UI.Controls.Jy
{
    /// <summary>
    /// 添加净基金代销账户
    /// </summary>
    public sealed class FundInZheCeAccountCrl : GarvilixJyBaseCrl, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private FundAddCountItem m_pBindData = new FundAddCountItem();


        public FundInZheCeAccountCrl(string strPageTitle, short nActionNum, string FundCompanyName, string FundCompanyCode)
        {
            this.InitializeComponent();

            this.DataContext = m_pBindData;
            m_pBindData.Init(FundCompanyCode, FundCompanyName);
            PageTitle.Text = strPageTitle;

            m_nActionNum = nActionNum;
        }

        public FundInZheCeAccountCrl(string strPageTitle, short nActionNum, object value)
        {
            this.InitializeComponent();
            var pInPutParm = (string[])value;

            this.DataContext = m_pBindData;

            m_pBindData.Init(pInPutParm[0], pInPutParm[1]);

            PageTitle.Text = strPageTitle;

            m_nActionNum = nActionNum;
        }



        private void OnAccountTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {      
            try
            {
                ComboBox pComboBox = (ComboBox)sender;
                if (pComboBox == null)
                {
                    return;
                }           
                Object o = pComboBox.SelectedItem;
                if (o == null )
                {
                    return;
                }
                
                GarvilixGdAccountInfo pGdAccoutInfo = o as GarvilixGdAccountInfo;

                if(pGdAccoutInfo.AccountType == FundAddCountType.NewAccount.ToString())
                {
                    m_pBindData.IsShowNewAccount = Visibility.Visible;
                }
                else
                {
                    m_pBindData.IsShowNewAccount = Visibility.Collapsed;
                }
             
            }
            catch
            {
            }

        }


        protected void GoBack(object sender, RoutedEventArgs e)
        {
            if (this.Closed != null)
                this.Closed(this, AsyncPopupEventArgs.PopupEmpty);
        }





        private async void OnAddFundAccountClick(object sender, RoutedEventArgs e)
        {
            if (null == m_pBindData
              || string.IsNullOrWhiteSpace(m_pBindData.FundCode)
              || string.IsNullOrWhiteSpace(m_pBindData.FundName))
            {
                return;
            }

            if (m_pBindData.AddAccountTypeGroup == null || m_pBindData.AddAccountTypeGroup.Count < 1 ||
                m_pBindData.SelectIndex < 0 || m_pBindData.SelectIndex >= m_pBindData.AddAccountTypeGroup.Count)
            {
                this.ShowMessage(GarvilixErroMessage.NeedAccountType);
                return;
            }

            GarvilixReqJyBuild JyReq = new GarvilixReqJyBuild(2003);
            if (m_pBindData.AddAccountTypeGroup[m_pBindData.SelectIndex].AccountType == FundAddCountType.AddCount.ToString())
            {

                JyReq.GetFundAddAccount(m_pBindData.FundCode, "", "0", "153", 2003);

            }
            else if (m_pBindData.AddAccountTypeGroup[m_pBindData.SelectIndex].AccountType == FundAddCountType.NewAccount.ToString())
            {
                if (string.IsNullOrWhiteSpace(m_pBindData.NewAccount))
                {
                    this.ShowMessage(GarvilixErroMessage.NeedAccount);
                    return;
                }
                JyReq.GetFundAddAccount(m_pBindData.FundCode, m_pBindData.NewAccount, "1", "153", 2003);
            }

            await (JySessionMgt.SendDataAsync(JyReq.m_sRequestData, true));
        }



        protected override async void OnRecvData(object sender, AsyncJySessionEventArgs e)
        {
            await Dispatcher.RunAsync(Windows.UI.Core.CoreDispatcherPriority.Normal, () =>
            {
                try
                {
                    string ErroMessage = string.Empty;

                    GarvilixJYAnaParseData pJySessionData = e.AnaParseData;
                    int nErrorNO = pJySessionData.GetErrorNo();
                    string Action = pJySessionData.GetAction();
                    if (Action == "153")
                    {

                        ErroMessage = pJySessionData.GetErrorMessage();
                        if (nErrorNO < 0 && !string.IsNullOrWhiteSpace(ErroMessage))
                        {
                            this.ShowMessage(ErroMessage);
                            //未登录直接跳转登录页面
                            if (GarvilixJYAnaParseData.IsLoginOutError(nErrorNO))
                            {
                                //未登录操作交易状态,交易初始化为未登录状态
                                CZZSystem.Instance.m_isLoginJY = false;
                                OnMenuMsg(3784);
                            }

                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(ErroMessage))
                            {
                                this.ShowMessage(ErroMessage);
                            }
                        }
                    }
                }
                catch
                {
                }
            });
        }


        //显示提示消息
        private void ShowMessage(string strValue)
        {
            if (!string.IsNullOrWhiteSpace(strValue))
            {
                MessageTextBlock.Text = strValue;
                ShowMessageStoryboard.Begin();
                ShowMessageStoryboard.Completed += StoryboardCompleted;
            }

        }

        //显示消息动画完成处理
        private void StoryboardCompleted(object sender, object e)
        {
            MessageTextBlock.Text = "";
        }


        #region UI控件事件
        public event AsyncPopupEventHandler Closed;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        private global::Windows.UI.Xaml.Media.Animation.Storyboard ShowMessageStoryboard;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        private global::Windows.UI.Xaml.Controls.Border MessageBoder;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        private global::Windows.UI.Xaml.Controls.TextBlock MessageTextBlock;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        private global::Windows.UI.Xaml.Controls.Grid BackgroundGird;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        private global::Windows.UI.Xaml.Controls.Button backButton;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        private global::Windows.UI.Xaml.Controls.TextBlock PageTitle;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.UI.Xaml.Build.Tasks", " 4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///BrideVel/Controls/Jy/FundInZheCeAccountCrl.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Nested);
            this.ShowMessageStoryboard = (global::Windows.UI.Xaml.Media.Animation.Storyboard)this.FindName("ShowMessageStoryboard");
            this.MessageBoder = (global::Windows.UI.Xaml.Controls.Border)this.FindName("MessageBoder");
            this.MessageTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("MessageTextBlock");
            this.BackgroundGird = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("BackgroundGird");
            this.backButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("backButton");
            this.PageTitle = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("PageTitle");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks", "4.0.0.0")]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public void Connect(int connectionId, object target)
        {
            int connectionID = connectionId;
            switch (connectionID)
            {
                case 1:
                    {
                        global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element1 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                        ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element1).Click += this.OnAddFundAccountClick;
                    }
                    break;
                case 2:
                    {
                        global::Windows.UI.Xaml.Controls.Primitives.Selector element2 = (global::Windows.UI.Xaml.Controls.Primitives.Selector)target;
                        ((global::Windows.UI.Xaml.Controls.Primitives.Selector)element2).SelectionChanged += this.OnAccountTypeSelectionChanged;
                    }
                    break;
                case 3:
                    {
                        global::Windows.UI.Xaml.Controls.Primitives.ButtonBase element3 = (global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)target;
                        ((global::Windows.UI.Xaml.Controls.Primitives.ButtonBase)element3).Click += this.GoBack;
                    }
                    break;
                default:
                    break;
            }
            this._contentLoaded = true;
        }
        #endregion
    }
}
