using System;
using System.Linq;

using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.ViewModel;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.UI.Pages;

namespace ALNOVIK.Garvilix.UI.Controls.Base
{
    public abstract class GarvilixCommCrl : UserControl
    {
        protected ALNOVIK.Garvilix.Common.CustomControls.AppBottomBarContent BottomBarcontent;
        private GarvilixPopupContainer m_pPopupContainer;

        protected GarvilixCommCrl()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            SizeChanged += OnSizeChanged;
        }

        protected virtual void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        protected virtual void OnUnloaded(object sender, RoutedEventArgs e)
        {
        }

        ~GarvilixCommCrl()
        {
        }

        protected virtual async void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
        protected void InitAppBarContent(short nActionNum)
        {
            if (BottomBarcontent == null)
            {
                BottomBarcontent = new ALNOVIK.Garvilix.Common.CustomControls.AppBottomBarContent();
            }

            AppBarGroup pAppBarGroup = CZZSystem.Instance.m_pAppBarGroups.GetAppBarGroup(nActionNum);
            if (pAppBarGroup == null)
            {
                return;
            }


            Button pBut;
            for (int l_i = 0; l_i < pAppBarGroup.Items.Count; l_i++)
            {
                AppBarItem pItem = pAppBarGroup.Items[l_i];

                pBut = new Button();
                pBut.Tapped += OnAppBarTapped;
                pBut.Content = pItem.Title;
                pBut.Tag = pItem.ActionNum;
                pBut.Style = (Style)Application.Current.Resources[pItem.ResourceKey];

                if (pItem.AppBarPos == 0)
                {
                    BottomBarcontent.AddLeftItem(pBut, false);
                }
                else
                {
                    BottomBarcontent.AddRightItem(pBut);
                }
            }
        }
        protected GarvilixPopupContainer PopupContainer
        {
            get
            {
                if (m_pPopupContainer == null)
                {
                    m_pPopupContainer = new GarvilixPopupContainer();
                }
                return m_pPopupContainer;
            }
            set { m_pPopupContainer = value; }
        }

        //弹出框关闭回调--(点击菜单)
        public virtual void OnPopupClose(object sender, AsyncPopupEventArgs e)
        {
            m_pPopupContainer.PopupClosed -= OnPopupClose;

            if (e == null)
            {
                return;
            }
            if (e.InOutAcion == 0)
            {
                return;
            }

            //菜单事件
            OnMenuMsg((short)(e.InOutAcion));
        }

        public void InitAppBar(short nActionNum, StackPanel pLeftAppBarContainer, StackPanel pRightAppBarContainer)
        {
            if (pLeftAppBarContainer == null || pRightAppBarContainer == null)
            {
                return;
            }

            if (CZZSystem.Instance.m_pAppBarGroups == null || CZZSystem.Instance.m_pAppBarGroups.Count < 1)
            {
                return;
            }

            //先根据ActionNum查找出对应的应用栏
            AppBarGroup pAppBarGroup = CZZSystem.Instance.m_pAppBarGroups.GetAppBarGroup(nActionNum);
            if (pAppBarGroup == null)
            {
                return;
            }

            Button pBut;
            for (int l_i = 0; l_i < pAppBarGroup.Items.Count; l_i++)
            {
                AppBarItem pItem = pAppBarGroup.Items[l_i];

                pBut = new Button();
                pBut.Tapped += OnAppBarTapped;
                pBut.Content = pItem.Title;
                pBut.Tag = pItem.ActionNum;
                pBut.Style = (Style)Application.Current.Resources[pItem.ResourceKey];

                if (pItem.AppBarPos == 0)
                {
                    pLeftAppBarContainer.Children.Add(pBut);
                }
                else
                {
                    pRightAppBarContainer.Children.Add(pBut);
                }
            }
        }

        public virtual void OnAppBarTapped(object sender, TappedRoutedEventArgs e)
        {
            Button pBut = sender as Button;
            if (pBut == null)
            {
                return;
            }

            short nActinNum = GarvilixConverter.StringToShort(pBut.Tag.ToString());

            OnMenuMsg(nActinNum);
        }


        //菜单处理事件
        protected virtual void OnMenuMsg(short nID)
        {
            switch (nID)
            {
                case 3781:
                case 3784:
                case 3789:
                case 4501:
                    {
                        //如果未登录--如果已登录则不处理
                        if (!CZZSystem.Instance.m_isLoginJY)
                        {
                            PopupContainer.PopupClosed += OnPopupClose;
                            PopupContainer.OpenAsync(3801, nID, null);
                        }
                    }
                    break;
                case 3785:
                    {
                        //如果未登录--如果已登录则不处理
                        if (!CZZSystem.Instance.m_isLoginRZRQ)
                        {
                            PopupContainer.PopupClosed += OnPopupClose;
                            PopupContainer.OpenAsync(4401, nID, null);
                        }
                    }
                    break;
                case 3793:
                    {
                        //如果未登录--如果已登录则不处理
                        if (!CZZSystem.Instance.m_isLoginFuture)
                        {
                            PopupContainer.PopupClosed += OnPopupClose;
                            PopupContainer.OpenAsync(4201, nID, null);
                        }
                    }
                    break;
            }
        }

        protected void OnMenuMsgNagitiveTo(int action, object param = null)
        {
            Type pagetType = null;
            object lParam = param;
            Frame rootFrame = Window.Current.Content as Frame;
            pagetType = typeof(GarvilixSplitPlatPage);
            NavigateToHelp(rootFrame, pagetType, lParam);
        }

        protected static void NavigateToHelp(Frame frame, Type type, object lParam = null)
        {
            frame.Navigate(type, lParam);
        }

        public static T FindVisualChildByName<T>(DependencyObject parent, string name) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                string controlName = child.GetValue(Control.NameProperty) as string;

                if (controlName == name)
                {
                    return child as T;
                }

                T result = FindVisualChildByName<T>(child, name);

                if (result != null)
                {
                    return result;
                }
            }
            return null;

        }

        public virtual T FindFirstElementInVisualTree<T>(
               DependencyObject parentElement) where T : DependencyObject
        {
            //差错处理

            if (parentElement == null) return null;
            //获去子节点数目

            int count = VisualTreeHelper.GetChildrenCount(parentElement);

            //如果无子节点，直接返回null
            if (0 == count)
                return null;

            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parentElement, i);

                if (child != null && child is T)
                {
                    return (T)child;
                }
                else
                {
                    T childOfChild = FindFirstElementInVisualTree<T>(child);

                    if (childOfChild != null)
                        return childOfChild;
                }
            }
            return null;
        }

        public virtual void SetListBoxBackGround(ListView listView, int SelectIndex, string AddOrDel, Windows.UI.Color pColor)
        {
            switch (AddOrDel)
            {
                case "Add":
                    {
                        ListViewItem selectedItem = listView.ItemContainerGenerator.ContainerFromIndex(SelectIndex) as ListViewItem;
                        if (selectedItem == null)
                            return;

                        Grid VisualChild = this.FindFirstElementInVisualTree<Grid>(selectedItem) as Grid;

                        if (VisualChild == null)
                            return;
                        VisualChild.Background = new Windows.UI.Xaml.Media.SolidColorBrush(pColor);
                        break;
                    }
                case "Del":
                    {
                        ListViewItem selectedItem = listView.ItemContainerGenerator.ContainerFromIndex(SelectIndex) as ListViewItem;
                        if (selectedItem == null)
                            return;

                        Grid VisualChild = this.FindFirstElementInVisualTree<Grid>(selectedItem) as Grid;

                        if (VisualChild == null)
                            return;
                        VisualChild.Background = new Windows.UI.Xaml.Media.SolidColorBrush(pColor);
                        break;
                    }
                default:
                    break;
            }
        }
    }
}
