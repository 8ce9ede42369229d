/*
 * Fills the app bars of the page held in CurrectPage on the shared singleton. AddBottomAppBar
 * picks a set of text buttons by GarvilixAppBarID. AddTopAppBar builds a scrolling row of seven
 * image buttons and swaps the one for the current page with a plain image tile. Each clickable
 * button gets a short code in Tag and subscribes OnBottomBarClick, which raises ItemClick, and
 * then the caller's callBack. CurrectPage must be set before either Add method is called, or the
 * call returns and changes nothing. AddBottomAppBarEx, AddBottomAppBarEX and ClearBottomAppBar
 * work on AppBar objects the caller passes in or receives, not on CurrectPage.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using ALNOVIK.Garvilix.Common.CustomControls;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI;
using Windows.UI.Xaml.Media;

namespace ALNOVIK.Garvilix.Common.Container
{
    /// <summary>
    /// One shared instance, reached through Instance, keeps the current page and the ItemClick
    /// event that every app bar button built here reports to.
    /// </summary>
    public class GarvilixAppBarMgt
    {
        public static GarvilixAppBarMgt Instance => _instance;
        /// <summary>
        /// Created once, when the type is first used, so every caller of Instance shares the same
        /// CurrectPage and the same ItemClick subscribers.
        /// </summary>
        static GarvilixAppBarMgt _instance = new GarvilixAppBarMgt();

        /// <summary>
        /// Both AddBottomAppBar and AddTopAppBar read this page when they are called, so it has to
        /// point at the page on screen before they run. While it is null both methods return
        /// without building anything.
        /// </summary>
        public Page CurrectPage { get; set; }

        /// <summary>
        /// 增加底部的bar 界面使用的
        /// </summary>
        /// <param name="action"></param>
        /// <param name="callBack"></param>
        /// <param name="lParam"></param>
        public void AddBottomAppBar(GarvilixAppBarID action, RoutedEventHandler callBack = null, object lParam = null)
        {
            if (CurrectPage == null)
                return;
            // An existing bottom bar is kept and only its Content is replaced at the end of the
            // method. Calling this again for the same page swaps in a new button set instead of
            // adding to the old one.
            if (CurrectPage.BottomAppBar == null) CurrectPage.BottomAppBar = new AppBar();
            // A new content object is built on every call, so buttons from an earlier call never
            // carry over into the new set.
            AppBottomBarContent content = new AppBottomBarContent();    // 自定义内容

            Button btn;
            // Any ID without a case here, such as a top-bar ID, adds no buttons. The empty content
            // is still assigned below and clears whatever the bar showed before.
            switch (action)
            {
                case GarvilixAppBarID.FirstPageBottomBar:
                    #region 刷新
                    btn = new Button();
                    // OnBottomBarClick is subscribed before callBack on every button in this
                    // method, so ItemClick subscribers and the caller's callback both receive the
                    // same sender and arguments.
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    btn.Content = "刷新";
                    // Click handlers tell the buttons apart by this short code. 1401 marks refresh
                    // in every bar that has one, so one branch in a handler serves them all.
                    btn.Tag = (short)1401;
                    // The `as` cast gives null when the resource under this key is not a Style,
                    // and the button then falls back to its default look.
                    btn.Style = Application.Current.Resources["GarvilixRefreshAppBarButtonStyle"] as Style;
                    content.AddRightItem(btn);
                    #endregion

                    #region 搜索
                    btn = new Button();
                    btn.Content = "搜索";
                    // 1521 is also the tag of the add and delete buttons in the cases below. What
                    // it means to a handler depends on which bar was installed.
                    btn.Tag = (short)1521;
                    btn.Style = Application.Current.Resources["GarvilixSearchAppBarButtonStyle"] as Style;
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    content.AddLeftItem(btn, false);
                    #endregion

                    break;
                // The sort page gets refresh on the right and an order button, tagged 3813, on the
                // left.
                case GarvilixAppBarID.SortPageBottomBar:
                    #region 刷新
                    btn = new Button();
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    btn.Content = "刷新";
                    btn.Tag = (short)1401;
                    btn.Style = Application.Current.Resources["GarvilixRefreshAppBarButtonStyle"] as Style;
                    content.AddRightItem(btn);
                    #endregion

                    #region 买入
                    btn = new Button();
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    btn.Content = "下单";
                    btn.Tag = (short)3813;
                    btn.Style = Application.Current.Resources["GarvilixBuySellAppBarButtonStyle"] as Style;
                    content.AddLeftItem(btn, false);
                    #endregion
                    break;
                // The report bar has only the refresh button.
                case GarvilixAppBarID.ReportBottomBar:
                    btn = new Button();
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    btn.Content = "刷新";
                    btn.Tag = (short)1401;
                    btn.Style = Application.Current.Resources["GarvilixRefreshAppBarButtonStyle"] as Style;
                    content.AddRightItem(btn);
                    break;
                // The trend bar has the most buttons: F9, F10 and refresh on the right, then home,
                // search and order on the left. Their order among the right items and among the
                // left items follows the order of the AddRightItem and AddLeftItem calls below.
                case GarvilixAppBarID.TrendBottomBar:
                    #region F9热点
                    btn = new Button();
                    btn.Content = "F9资讯";
                    btn.Tag = (short)1406;
                    btn.Style = Application.Current.Resources["GarvilixF9AppBarButtonStyle"] as Style;
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    content.AddRightItem(btn);
                    #endregion
                    #region F10投资数据
                    btn = new Button();
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    btn.Content = "F10资讯";
                    btn.Tag = (short)1407;
                    btn.Style = Application.Current.Resources["GarvilixF10AppBarButtonStyle"] as Style;
                    content.AddRightItem(btn);
                    #endregion
                    #region 刷新
                    btn = new Button();
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    btn.Content = "刷新";
                    btn.Tag = (short)1401;
                    btn.Style = Application.Current.Resources["GarvilixRefreshAppBarButtonStyle"] as Style;
                    content.AddRightItem(btn);
                    #endregion
                    #region 首页
                    btn = new Button();
                    btn.Content = "首页";
                    btn.Tag = (short)1403;
                    btn.Style = Application.Current.Resources["GarvilixHomeAppBarButtonStyle"] as Style;
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    content.AddLeftItem(btn, false);
                    #endregion
                    #region 搜索
                    btn = new Button();
                    btn.Content = "搜索";
                    btn.Tag = (short)1521;
                    btn.Style = Application.Current.Resources["GarvilixSearchAppBarButtonStyle"] as Style;
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    content.AddLeftItem(btn, false);
                    #endregion
                    #region 买入
                    btn = new Button();
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    btn.Content = "下单";
                    btn.Tag = (short)3813;
                    btn.Style = Application.Current.Resources["GarvilixBuySellAppBarButtonStyle"] as Style;
                    content.AddLeftItem(btn, false);
                    #endregion
                    break;
                // These three IDs share one layout, refresh plus an add button. The caller's
                // callBack and the Tag are the same whichever of the three pages asked for it.
                case GarvilixAppBarID.SortPageAddBottomBar:
                case GarvilixAppBarID.TrendAddBottomBar:
                case GarvilixAppBarID.ReportAddBottomBar:
                    #region 刷新
                    btn = new Button();
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    btn.Content = "刷新";
                    btn.Tag = (short)1401;
                    btn.Style = Application.Current.Resources["GarvilixRefreshAppBarButtonStyle"] as Style;
                    content.AddRightItem(btn);
                    #endregion
                    #region 添加
                    btn = new Button();
                    btn.Content = "添加";
                    btn.Tag = (short)1521;
                    btn.Style = Application.Current.Resources["GarvilixAddAppBarButtonStyle"] as Style;
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    content.AddLeftItem(btn, false);
                    #endregion
                    break;
                // The delete variants mirror the add variants above. They differ only in the label
                // and style of the left button and keep the same 1521 tag.
                case GarvilixAppBarID.SortPageDelBottomBar:
                case GarvilixAppBarID.TrendDelBottomBar:
                case GarvilixAppBarID.ReportDelBottomBar:
                    #region 刷新
                    btn = new Button();
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    btn.Content = "刷新";
                    btn.Tag = (short)1401;
                    btn.Style = Application.Current.Resources["GarvilixRefreshAppBarButtonStyle"] as Style;
                    content.AddRightItem(btn);
                    #endregion
                    #region 删除
                    btn = new Button();
                    btn.Content = "删除";
                    btn.Tag = (short)1521;
                    btn.Style = Application.Current.Resources["GarvilixRemoveAppBarButtonStyle"] as Style;
                    btn.Click += OnBottomBarClick;
                    btn.Click += callBack;
                    content.AddLeftItem(btn, false);
                    #endregion
                    break;
            }

            // Replaces the bar's Content as a whole, which is what drops the buttons from any
            // earlier call.
            CurrectPage.BottomAppBar.Content = content;
        }

        /// <summary>
        /// One event serves every button built by AddBottomAppBar and AddTopAppBar. Subscribers get
        /// the clicked Button as sender and can read its Tag to learn which command was chosen.
        /// </summary>
        public event RoutedEventHandler ItemClick;
        /// <summary>
        /// Subscribed to Click on every clickable button in both bars. It only forwards to
        /// ItemClick and does nothing when there are no subscribers.
        /// </summary>
        public void OnBottomBarClick(object sender, RoutedEventArgs e)
        {
            ItemClick?.Invoke(sender, e);
        }

        /// <summary>
        /// Builds a separate AppBar that is not attached to CurrectPage, so the caller has to
        /// assign the returned bar. Its single button has no Tag and no Click handler, so clicking
        /// it reports nothing through ItemClick.
        /// </summary>
        public AppBar AddBottomAppBarEx()
        {
            AppBar appbar = new AppBar();
            // Unlike AddBottomAppBar, this uses the one-argument AddLeftItem overload.
            AppBottomBarContent content = new AppBottomBarContent();    // 自定义内容
            Button btn = new Button();
            btn.Style = Application.Current.Resources["AddAppBarButtonStyle"] as Style;
            content.AddLeftItem(btn);
            appbar.Content = content;
            return appbar;
        }

        /// <summary>
        /// Returns a new, unattached AppBar holding an add button and an edit button. Neither
        /// button has a Tag or a Click handler.
        /// </summary>
        public AppBar AddBottomAppBarEX()
        {
            AppBar appbar = new AppBar();
            Grid grid = new Grid();
            // Two star columns of equal weight, 50 and 50, would each take half the width, for
            // example 400 of an 800-pixel grid.
            ColumnDefinition leftCol = new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) };
            ColumnDefinition rightCol = new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) };
            grid.ColumnDefinitions.Add(leftCol);
            grid.ColumnDefinitions.Add(rightCol);

            // 添加左侧显示按钮
            StackPanel leftPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Left };
            Button addBtn = new Button();
            addBtn.Style = Application.Current.Resources["AddAppBarButtonStyle"] as Style;
            leftPanel.Children.Add(addBtn);
            Button editBtn = new Button();
            editBtn.Style = Application.Current.Resources["EditAppBarButtonStyle"] as Style;
            leftPanel.Children.Add(editBtn);
            // These attached properties only place leftPanel if its parent is this grid. leftPanel
            // is never added to grid's Children.
            Grid.SetColumn(leftPanel, 0);
            Grid.SetRow(leftPanel, 0);

            // 添加右侧显示按钮
            StackPanel rightPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Grid.SetColumn(rightPanel, 1);
            Grid.SetRow(rightPanel, 0);

            // The second assignment replaces the first, so the returned bar's content is leftPanel
            // alone. grid and rightPanel are not attached to the bar.
            appbar.Content = grid;
            appbar.Content = leftPanel;
            return appbar;
        }

        /// <summary>
        /// Empties the given bar but keeps it, so it can be refilled later. A null bar throws
        /// NullReferenceException.
        /// </summary>
        public void ClearBottomAppBar(AppBar bar)
        {
            bar.Content = null;
        }



        /// <summary>
        /// The top bar is a row of seven 100×100 image buttons in a fixed order: home, my stock,
        /// latest viewed, ranking, market index, info centre and trade. The switch below replaces
        /// the entry at the index that matches action with a highlighted, non-clickable tile.
        /// </summary>
        public void AddTopAppBar(GarvilixAppBarID action, RoutedEventHandler callBack = null, object lParam = null)
        {
            if (CurrectPage == null)
                return;
            // As with the bottom bar, an existing TopAppBar is reused and only its Content is
            // replaced at the end.
            if (CurrectPage.TopAppBar == null) CurrectPage.TopAppBar = new AppBar();

            // 新建内容
            Button btn;
            ScrollViewer scrollViewer= new ScrollViewer();
            // Hidden, not disabled, so the row can still be scrolled sideways when the seven
            // buttons are wider than the window. Only the scroll bar itself is not drawn.
            scrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
            scrollViewer.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;


            StackPanel stackPanel = new StackPanel();
            stackPanel.Orientation = Orientation.Horizontal;
            // 150 leaves room for the 100-pixel buttons and the 105-pixel highlight tile.
            stackPanel.Height = 150;

            // 首页
            btn = new Button();
            // The 20-pixel right margin spaces the items apart. Each of the seven buttons carries
            // it, so seven items take 7 × 120 = 840 pixels of row width.
            btn.Margin = new Thickness(0, 0, 20, 0);
            btn.Style = Application.Current.Resources["BoderButton"] as Style;
            btn.BorderThickness = new Thickness(0);
            ImageBrush brush = new ImageBrush();
            // ms-appx URIs load the image from the app's own package. The image is drawn through
            // the button Background, so the button has no text content.
            brush.ImageSource = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/Home.png", UriKind.Absolute));
            btn.Width = 100;
            btn.Height = 100;
            btn.Background = brush;
            // 1403 is the same code the bottom bar uses for its home button, so one ItemClick
            // handler can serve both bars.
            btn.Tag = (short)1403;
            btn.Click +=OnBottomBarClick;
            btn.Click +=callBack;
            stackPanel.Children.Add(btn);

            // 我的自选股
            btn = new Button();
            btn.Margin = new Thickness(0, 0, 20, 0);
            btn.Style = Application.Current.Resources["BoderButton"] as Style;
            btn.BorderThickness = new Thickness(0);
            brush = new ImageBrush();
            brush.ImageSource = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/MyStock.png", UriKind.Absolute));
            btn.Width = 100;
            btn.Height = 100;
            btn.Background = brush;
            btn.Tag = (short)1502;
            btn.Click += OnBottomBarClick;
            btn.Click += callBack;
            stackPanel.Children.Add(btn);

            // 自选股
            btn = new Button();
            btn.Margin = new Thickness(0, 0, 20, 0);
            btn.Style = Application.Current.Resources["BoderButton"] as Style;
            btn.BorderThickness = new Thickness(0);
            brush = new ImageBrush();
            brush.ImageSource = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/LatestViewed.png", UriKind.Absolute));
            btn.Width = 100;
            btn.Height = 100;
            btn.Background = brush;
            btn.Tag = (short)3406;
            // Both handlers are subscribed here too, just written on one line.
            btn.Click += OnBottomBarClick; btn.Click += callBack;
            stackPanel.Children.Add(btn);

            // 排名
            btn = new Button();
            btn.Margin = new Thickness(0, 0, 20, 0);
            btn.Style = Application.Current.Resources["BoderButton"] as Style;
            brush = new ImageBrush();
            brush.ImageSource = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/PaiMing.png", UriKind.Absolute));
            btn.Width = 100;
            btn.Height = 100;
            btn.Background = brush;
            btn.Tag = (short)1501;
            btn.Click += OnBottomBarClick;
            btn.Click += callBack;
            stackPanel.Children.Add(btn);

            // 大盘
            btn = new Button();
            btn.Margin = new Thickness(0, 0, 20, 0);
            btn.Style = Application.Current.Resources["BoderButton"] as Style;
            btn.BorderThickness = new Thickness(0);
            brush = new ImageBrush();
            brush.ImageSource = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/DapanIndex.png", UriKind.Absolute));
            btn.Width = 100;
            btn.Height = 100;
            btn.Background = brush;
            btn.Tag = (short)1503;
            btn.Click += OnBottomBarClick;
            btn.Click += callBack;
            stackPanel.Children.Add(btn);

            //资讯中心
            btn = new Button();
            btn.Margin = new Thickness(0, 0, 20, 0);
            btn.Style = Application.Current.Resources["BoderButton"] as Style;
            btn.BorderThickness = new Thickness(0);
            brush = new ImageBrush();
            brush.ImageSource = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/InfoCenter.png", UriKind.Absolute));
            btn.Width = 100;
            btn.Height = 100;
            btn.Background = brush;
            btn.Tag = (short)3701;
            btn.Click += OnBottomBarClick;
            btn.Click += callBack;
            stackPanel.Children.Add(btn);

            // 交易
            btn = new Button();
            btn.Margin = new Thickness(0, 0, 20, 0);
            btn.Style = Application.Current.Resources["BoderButton"] as Style;
            btn.BorderThickness = new Thickness(0);
            brush = new ImageBrush();
            brush.ImageSource = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/TradeJy.png", UriKind.Absolute));
            btn.Width = 100;
            btn.Height = 100;
            btn.Background = brush;
            btn.Tag = (short)3783;
            btn.Click += OnBottomBarClick; btn.Click += callBack;
            stackPanel.Children.Add(btn);

            // The indices used below depend on the order the seven buttons were added above. If a
            // button is added, removed or moved there, every RemoveAt and Insert index in this
            // switch has to change with it.
            Grid grid;
            Image image;
            // An action with no case here, such as a bottom-bar ID, leaves all seven buttons
            // clickable and highlights none.
            switch(action)
            {
                #region 排名页面
                case GarvilixAppBarID.SortPageTopBar:
                    // 替换原来的按键
                    stackPanel.Children.RemoveAt(3);
                    // The tile is a Grid holding an Image, not a Button, so it has no Tag and no
                    // Click handler. The page already on screen cannot be picked again from the
                    // bar.
                    grid = new Grid();
                    grid.Margin = new Thickness(0, 0, 20, 0);
                    // Opaque (alpha 255) dark grey. With the grid 105 wide and the image fixed at
                    // 100, the image is centred and about 2.5 pixels of this colour shows on each
                    // side as a frame.
                    grid.Background = new SolidColorBrush(Color.FromArgb(255, 24, 24, 24));
                    grid.Width = 105;
                    grid.Height = 105;
                    image = new Image();
                    image.Width = 100;
                    image.Height = 100;
                    // Fill stretches the picture to the full 100×100 even if its own aspect ratio
                    // differs.
                    image.Stretch = Stretch.Fill;
                    image.Source = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/PaiMing.png", UriKind.Absolute));
                    grid.Children.Add(image);
                    stackPanel.Children.Insert(3, grid);
                    break;
                #endregion
                #region 
                case GarvilixAppBarID.FirstPageTopBar:
                    // Index 0 is the home button, the first one added.
                    stackPanel.Children.RemoveAt(0);
                    grid = new Grid();
                    grid.Margin = new Thickness(0, 0, 20, 0);
                    grid.Background = new SolidColorBrush(Color.FromArgb(255, 24, 24, 24));
                    grid.Width = 105;
                    grid.Height = 105;
                    image = new Image();
                    image.Width = 100;
                    image.Height = 100;
                    image.Stretch = Stretch.Fill;
                    image.Source = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/Home.png", UriKind.Absolute));
                    grid.Children.Add(image);
                    stackPanel.Children.Insert(0, grid);
                    break;
                case GarvilixAppBarID.UserStockTopBar:
                    // Index 1 is the my-stock button.
                    stackPanel.Children.RemoveAt(1);
                    grid = new Grid();
                    grid.Margin = new Thickness(0, 0, 20, 0);
                    grid.Background =new SolidColorBrush(Color.FromArgb(255, 24, 24, 24));
                    grid.Width = 105;
                    grid.Height = 105;
                    image = new Image();
                    image.Width = 100;
                    image.Height = 100;
                    image.Stretch = Stretch.Fill;
                    image.Source = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/MyStock.png", UriKind.Absolute));
                    grid.Children.Add(image);
                    stackPanel.Children.Insert(1, grid);
                    break;
                case GarvilixAppBarID.LastViewTopBar:
                    // Index 2 is the latest-viewed button.
                    stackPanel.Children.RemoveAt(2);
                    grid = new Grid();
                    grid.Margin = new Thickness(0, 0, 20, 0);
                    grid.Background = new SolidColorBrush(Color.FromArgb(255, 24, 24, 24));
                    grid.Width = 105;
                    grid.Height = 105;
                    image = new Image();
                    image.Width = 100;
                    image.Height = 100;
                    image.Stretch = Stretch.Fill;
                    image.Source = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/LatestViewed.png", UriKind.Absolute));
                    grid.Children.Add(image);
                    stackPanel.Children.Insert(2, grid);
                    break;
                case GarvilixAppBarID.DaPanTopBar:
                    //替换
                    stackPanel.Children.RemoveAt(4);
                    grid = new Grid();
                    grid.Margin = new Thickness(0, 0, 20, 0);
                    grid.Background = new SolidColorBrush(Color.FromArgb(255, 24, 24, 24));
                    grid.Width = 105;
                    grid.Height = 105;
                    image = new Image();
                    image.Width = 100;
                    image.Height = 100;
                    image.Stretch = Stretch.Fill;
                    image.Source = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/DapanIndex.png", UriKind.Absolute));
                    grid.Children.Add(image);
                    stackPanel.Children.Insert(4, grid);
                    break;
                case GarvilixAppBarID.InfoCenterTopBar:
                    //替换
                    stackPanel.Children.RemoveAt(5);
                    grid = new Grid();
                    grid.Margin = new Thickness(0, 0, 20, 0);
                    grid.Background = new SolidColorBrush(Color.FromArgb(255, 24, 24, 24));
                    grid.Width = 105;
                    grid.Height = 105;
                    image = new Image();
                    image.Width = 100;
                    image.Height = 100;
                    image.Stretch = Stretch.Fill;
                    image.Source = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/InfoCenter.png", UriKind.Absolute));
                    grid.Children.Add(image);
                    stackPanel.Children.Insert(5, grid);
                    break;
                case GarvilixAppBarID.TradeTopBar:
                    //替换
                    stackPanel.Children.RemoveAt(6);
                    grid = new Grid();
                    grid.Margin = new Thickness(0, 0, 20, 0);
                    grid.Background = new SolidColorBrush(Color.FromArgb(255, 24, 24, 24));
                    grid.Width = 105;
                    grid.Height = 105;
                    image = new Image();
                    image.Width = 100;
                    image.Height = 100;
                    image.Stretch = Stretch.Fill;
                    image.Source = new BitmapImage(new Uri("ms-appx:///GarvilixData/Images/TopBar/TradeJy.png", UriKind.Absolute));
                    grid.Children.Add(image);
                    stackPanel.Children.Insert(6, grid);
                    break;
                    #endregion
            }

            // The stack panel goes inside the scroll viewer so the row can scroll sideways. Only
            // then is the whole tree handed to the page, replacing any earlier top bar content.
            scrollViewer.Content = stackPanel;
            CurrectPage.TopAppBar.Content = scrollViewer;
        }
    }
}
