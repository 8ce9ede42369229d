/*
 * Edits the Hq and Jy server IP and port settings held on the shared CZZSystem singleton and
 * writes them to GarvilixCfg.xml. Each list is kept as one '|'-separated string. The loaders split
 * that string to fill the four selection combo boxes and the two panels of deletable rows. The add
 * and delete handlers rewrite the Hq and Jy strings together, then reload the views and save. The
 * constructor snapshots the current Hq endpoint and the forced flag, so that on unload those are
 * written only if they differ from the snapshot, and a changed Hq endpoint rebuilds the socket
 * session and reconnects.
 */
using System;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using ALNOVIK.Garvilix.Common.Storage;
using ALNOVIK.Garvilix.Common.StockData;
using ALNOVIK.Garvilix.Common.Net;
using ALNOVIK.Garvilix.Common.AppData;

// The User Control item template is documented at http://go.microsoft.com/fwlink/?LinkId=234236
namespace ALNOVIK.Garvilix.Common.UserControls
{
    public sealed partial class SetSystermServer : UserControl
    {
        /// <summary>
        /// Hq endpoint captured at construction; OnSaveHQ compares the live values against these to
        /// skip an unchanged save.
        /// </summary>
        string m_PreHqIp;
        string m_PreHqPort;
        string m_PreJyIp;
        string m_PreJyPort;
        /// <summary>
        /// Forced flag captured at construction; OnSaveForcedUseServer compares against it, so the
        /// flag is only rewritten after the check box changed it.
        /// </summary>
        bool m_bForcedUseServer;

        public SetSystermServer()
        {
            this.InitializeComponent();
            // The snapshot is taken before the loaders run, so it reflects the state when the
            // control opened.
            m_PreHqIp = CZZSystem.Instance.m_CurHqIp;
            m_PreHqPort = CZZSystem.Instance.m_CurHqPort;
            m_PreJyIp = CZZSystem.Instance.m_CurJyIp;
            m_PreJyPort = CZZSystem.Instance.m_CurJyPort;
            m_bForcedUseServer = CZZSystem.Instance.m_bForcedUseServer;
            ForcedCheckBox.IsChecked = CZZSystem.Instance.m_bForcedUseServer;
            // The combo boxes are editable only while the forced flag is set.
            SetComBoxEnabled(CZZSystem.Instance.m_bForcedUseServer);
            LoadIpDate();   //加载IP下拉框数据
            LoadPortData(); //加载端口下拉框数据
            LoadIpListData();   //加载IP列表数据
            LoadPortListData(); //加载端口列表数据
        }

        private void LoadIpDate()
        {
            HqIpComboBox.Items.Clear();
            string[] StrList;
            // Split drops empty entries, so the trailing '|' left by each add does not create a
            // blank item. For example, "a|b|" with m_CurHqIp "b" gives items a and b with index 1
            // selected. If no entry matches, this loop sets no selection.
            StrList = CZZSystem.Instance.m_HqIpList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < StrList.Length; i++)
            {
                HqIpComboBox.Items.Add(StrList[i]);
                if (CZZSystem.Instance.m_CurHqIp == StrList[i])
                {
                    HqIpComboBox.SelectedIndex = i;
                }
            }
            JyIpComboBox.Items.Clear();
            // The Jy combo is filled from its own string, though add and delete keep it equal to
            // the Hq list.
            StrList = CZZSystem.Instance.m_JyIpList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < StrList.Length; i++)
            {
                JyIpComboBox.Items.Add(StrList[i]);
                if (CZZSystem.Instance.m_CurJyIp == StrList[i])
                {
                    JyIpComboBox.SelectedIndex = i;
                }
            }
        }

        private void LoadPortData()
        {
            HqPortComBox.Items.Clear();
            string[] PortStrList;
            // Same parsing and selection rule as the IP combos, applied to the port lists.
            PortStrList = CZZSystem.Instance.m_HqPortList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < PortStrList.Length; i++)
            {
                HqPortComBox.Items.Add(PortStrList[i]);
                if (CZZSystem.Instance.m_CurHqPort == PortStrList[i])
                {
                    HqPortComBox.SelectedIndex = i;
                }
            }
            JyPortComBox.Items.Clear();
            PortStrList = CZZSystem.Instance.m_JyPortList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < PortStrList.Length; i++)
            {
                JyPortComBox.Items.Add(PortStrList[i]);
                if (CZZSystem.Instance.m_CurJyPort == PortStrList[i])
                {
                    JyPortComBox.SelectedIndex = i;
                }
            }
        }

        private void LoadIpListData()
        {
            // Rows are rebuilt from the Hq IP string only; each row's index is its position in the
            // split list, which the delete handler relies on.
            IPStackPanel.Children.Clear();
            string[] StrList;
            StrList = CZZSystem.Instance.m_HqIpList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < StrList.Length; i++)
            {
                IPStackPanel.Children.Add(CreatInfoGrid(StrList[i], i, 0));
            }
        }

        private void LoadPortListData()
        {
            PortStackPanel.Children.Clear();
            string[] PortStrList;
            // Port rows likewise come only from the Hq port string, indexed by split position.
            PortStrList = CZZSystem.Instance.m_HqPortList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < PortStrList.Length; i++)
            {
                PortStackPanel.Children.Add(CreatInfoGrid(PortStrList[i], i, 1));
            }
        }
        /// <summary>
        /// 生成一行列表信息：内容和删除按钮
        /// </summary>
        /// <param name="text">IP或端口</param>
        /// <param name="index">在列表中的位置</param>
        /// <param name="kind">0：IP，1：端口</param>
        private UIElement CreatInfoGrid(string text, int index, int kind)
        {
            // The text fills a star-sized first column and the delete button sits in an auto-sized
            // second column.
            Grid grid = new Grid();
            grid.Margin = new Thickness(0, 0, 0, 5);
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            TextBlock tb = new TextBlock();
            tb.Text = text;
            tb.FontSize = 18;
            tb.VerticalAlignment = VerticalAlignment.Center;
            grid.Children.Add(tb);
            TextButton btn = new TextButton();
            btn.MyText = "删除";
            // The Tag carries the list position, so the shared delete handler knows which entry to
            // remove. It stays correct only until the list changes, and a successful delete
            // rebuilds the rows.
            btn.Tag = index;
            // Any kind other than 0 is treated as a port row.
            if (kind == 0)
            {
                btn.Tapped += OnDelIPTapped;
            }
            else
            {
                btn.Tapped += OnDelPortTapped;
            }
            Grid.SetColumn(btn, 1);
            grid.Children.Add(btn);
            return grid;
        }
        /// <summary>
        /// SetIPorPort
        /// </summary>
        private void OnSetIPorPortButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            // Each tap flips the edit panel between shown and collapsed.
            if (SetIPorPortGrid.Visibility == Visibility.Visible)
            {
                SetIPorPortGrid.Visibility = Visibility.Collapsed;
            }
            else
            {
                SetIPorPortGrid.Visibility = Visibility.Visible;
            }
        }

        private async void OnDelIPTapped(object sender, TappedRoutedEventArgs e)
        {
            // The is-test is false when the cast yields null, so taps from any other sender are
            // ignored.
            if (!((sender as TextButton) is TextButton))
                return;

            int iIndex = (int)(sender as TextButton).Tag;
            string[] StrList;
            StrList = CZZSystem.Instance.m_HqIpList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // An entry in use as the current Hq or Jy IP cannot be removed; the tap is then
            // ignored without feedback.
            if (StrList[iIndex] == CZZSystem.Instance.m_CurHqIp ||
                StrList[iIndex] == CZZSystem.Instance.m_CurJyIp)
                return;

            // Rebuild the string without the tapped entry, keeping the trailing-separator format;
            // e.g. "a|b|c|" with index 1 becomes "a|c|".
            string strTmp = "";
            for (int i = 0; i < StrList.Length; i++)
            {
                if (iIndex != i)
                {
                    strTmp += (StrList[i] + '|');
                }
            }
            // Both lists receive the Hq-derived result, which keeps them identical.
            CZZSystem.Instance.m_HqIpList = strTmp;
            CZZSystem.Instance.m_JyIpList = strTmp;
            // Rows are rebuilt so the remaining buttons get renumbered Tags, then the combos are
            // refilled before the file is written.
            LoadIpListData();
            LoadIpDate();
            await SaveIpList();
            return;
        }

        private async void OnAddIPButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            // Empty input is ignored, and so is text that, once trimmed, equals an existing Hq
            // entry.
            if (IPTextBox.Text.Length < 1)
                return;
            string[] StrList;
            StrList = CZZSystem.Instance.m_HqIpList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < StrList.Length; i++)
            {
                if (IPTextBox.Text.Trim() == StrList[i]) //有重复
                    return;
            }
            // Append with a trailing '|' to both lists so they stay in the split format the
            // loaders expect.
            CZZSystem.Instance.m_HqIpList = CZZSystem.Instance.m_HqIpList + IPTextBox.Text.Trim() + '|';
            CZZSystem.Instance.m_JyIpList = CZZSystem.Instance.m_JyIpList + IPTextBox.Text.Trim() + '|';
            // Only the new row is appended instead of a rebuild. Its index StrList.Length is the
            // position the entry now holds, e.g. 2 when two entries existed before.
            IPStackPanel.Children.Add(CreatInfoGrid(IPTextBox.Text.Trim(), StrList.Length, 0));
            LoadIpDate();
            await SaveIpList();
            // The box is cleared only after the save completes.
            IPTextBox.Text = "";
        }

        private async void OnDelPortTapped(object sender, TappedRoutedEventArgs e)
        {
            if (!((sender as TextButton) is TextButton))
                return;
            int iIndex = (int)(sender as TextButton).Tag;
            string[] StrList;
            StrList = CZZSystem.Instance.m_HqPortList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            // Ports in use by the current Hq or Jy endpoint are protected from deletion, as with
            // IPs.
            if (StrList[iIndex] == CZZSystem.Instance.m_CurHqPort ||
                StrList[iIndex] == CZZSystem.Instance.m_CurJyPort)
                return;
            string strTmp = "";
            for (int i = 0; i < StrList.Length; i++)
            {
                if (iIndex != i)
                {
                    strTmp += (StrList[i] + '|');
                }
            }
            // Both port lists take the Hq-derived string, mirroring the IP delete.
            CZZSystem.Instance.m_HqPortList = strTmp;
            CZZSystem.Instance.m_JyPortList = strTmp;
            LoadPortListData();
            LoadPortData();
            await SavePortList();
            return;
        }

        private async void OnAddPortButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            if (PortTextBox.Text.Length < 1)
                return;
            string[] StrList;
            StrList = CZZSystem.Instance.m_HqPortList.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < StrList.Length; i++)
            {
                if (PortTextBox.Text.Trim() == StrList[i]) //有重复
                    return;
            }
            CZZSystem.Instance.m_HqPortList = CZZSystem.Instance.m_HqPortList + PortTextBox.Text.Trim() + '|';
            CZZSystem.Instance.m_JyPortList = CZZSystem.Instance.m_JyPortList + PortTextBox.Text.Trim() + '|';
            // As with IPs, the new row's index equals the count before the add, which is its
            // position in the updated list.
            PortStackPanel.Children.Add(CreatInfoGrid(PortTextBox.Text.Trim(), StrList.Length, 1));
            LoadPortData();
            await SavePortList();
            PortTextBox.Text = "";
        }

        private async Task SavePortList()
        {
            // Opens GarvilixCfg.xml in storage folder 0, reads it in full, sets both port-list
            // keys under ServerSet, then saves. The read comes before SetString so the updates are
            // applied to the loaded contents.
            TelbeDorXmlFile _File = new TelbeDorXmlFile();
            _File.SetBaseStorageFolder(0);
            _File.SetFileName("GarvilixCfg.xml");
            await _File.OpenStorageFileAsync(true);
            await _File.ReadAllFileAsync();
            await _File.SetString("ServerSet", "HqPortList", CZZSystem.Instance.m_HqPortList);
            await _File.SetString("ServerSet", "JyPortList", CZZSystem.Instance.m_JyPortList);
            await _File.SaveFileAsync(true);
        }

        private async Task SaveIpList()
        {
            // Same sequence as SavePortList, for the two IP-list keys.
            TelbeDorXmlFile _File = new TelbeDorXmlFile();
            _File.SetBaseStorageFolder(0);
            _File.SetFileName("GarvilixCfg.xml");
            await _File.OpenStorageFileAsync(true);
            await _File.ReadAllFileAsync();
            await _File.SetString("ServerSet", "HqIpList", CZZSystem.Instance.m_HqIpList);
            await _File.SetString("ServerSet", "JyIpList", CZZSystem.Instance.m_JyIpList);
            await _File.SaveFileAsync(true);
        }

        private async Task<bool> OnSaveHQ()
        {
            // Nothing is saved unless both Hq combos have a selection.
            if (HqIpComboBox.SelectedItem == null || HqPortComBox.SelectedItem == null)
                return false;
            string strSel = HqIpComboBox.SelectedItem.ToString();
            // The selection is copied into CZZSystem before the change test, so the live values
            // update even when the method then returns false.
            CZZSystem.Instance.m_CurHqIp = strSel;
            strSel = HqPortComBox.SelectedItem.ToString();
            CZZSystem.Instance.m_CurHqPort = strSel;
            // Returns false when the endpoint equals the constructor snapshot; the caller treats
            // true as the signal to reconnect.
            if (m_PreHqIp == CZZSystem.Instance.m_CurHqIp && m_PreHqPort == CZZSystem.Instance.m_CurHqPort)
            {
                return false;
            }
            TelbeDorXmlFile _File = new TelbeDorXmlFile();
            _File.SetBaseStorageFolder(0);
            _File.SetFileName("GarvilixCfg.xml");
            await _File.OpenStorageFileAsync(true);
            await _File.ReadAllFileAsync();
            await _File.SetString("ServerSet", "CurHqIp", CZZSystem.Instance.m_CurHqIp);
            await _File.SetString("ServerSet", "CurHqPort", CZZSystem.Instance.m_CurHqPort);
            await _File.SaveFileAsync(true);
            return true;
        }

        private async Task<bool> OnSaveJY()
        {
            // Unlike OnSaveHQ, there is no comparison with the snapshot, so when both selections
            // are present the Jy values are written on every call.
            if (JyIpComboBox.SelectedItem == null || JyPortComBox.SelectedItem == null)
                return false;
            string strSel = JyIpComboBox.SelectedItem.ToString();
            CZZSystem.Instance.m_CurJyIp = strSel;
            strSel = JyPortComBox.SelectedItem.ToString();
            CZZSystem.Instance.m_CurJyPort = strSel;
            TelbeDorXmlFile _File = new TelbeDorXmlFile();
            _File.SetBaseStorageFolder(0);
            _File.SetFileName("GarvilixCfg.xml");
            await _File.OpenStorageFileAsync(true);
            await _File.ReadAllFileAsync();
            await _File.SetString("ServerSet", "CurJyIp", CZZSystem.Instance.m_CurJyIp);
            await _File.SetString("ServerSet", "CurJyPort", CZZSystem.Instance.m_CurJyPort);
            await _File.SaveFileAsync(true);
            return true;
        }

        private async Task<bool> OnSaveForcedUseServer()
        {
            // Compares the live flag, changed by the check box handlers, with the constructor
            // snapshot.
            if (m_bForcedUseServer == CZZSystem.Instance.m_bForcedUseServer)
                return false;
            TelbeDorXmlFile _File = new TelbeDorXmlFile();
            _File.SetBaseStorageFolder(0);
            _File.SetFileName("GarvilixCfg.xml");
            await _File.OpenStorageFileAsync(true);
            await _File.ReadAllFileAsync();
            // Stored as the bool's ToString text.
            await _File.SetString("ServerSet", "ForcedUseServer", CZZSystem.Instance.m_bForcedUseServer.ToString());
            await _File.SaveFileAsync(true);
            return true;
        }

        private async void OnUserControlUnloaded(object sender, RoutedEventArgs e)
        {
            // With the flag off, only the flag is saved and the combo selections are not applied.
            if (!CZZSystem.Instance.m_bForcedUseServer)
            {
                bool bSaveOk = await OnSaveForcedUseServer();
            }
            else
            {
                // bSaveOk is overwritten by each call, so only the Hq result decides whether to
                // reconnect.
                bool bSaveOk = await OnSaveForcedUseServer();
                bSaveOk = await OnSaveJY();
                bSaveOk = await OnSaveHQ();
                if (bSaveOk)
                {
                    // A fresh socket session manager replaces the shared instance. It is attached
                    // to the Hq session manager and given the Hq receive handler, and then the Hq
                    // session connects.
                    GarvilixSockSessionMgt.Instance = new GarvilixSockSessionMgt();
                    GarvilixHqSessionMgt.Instance.SockSessionMgt = GarvilixSockSessionMgt.Instance;
                    GarvilixHqSessionMgt.Instance.SockSessionMgt.SetHqRecvHandle(new AsyncNetEventHandler(GarvilixHqSessionMgt.Instance.OnDataRecHandle));
                    await GarvilixHqSessionMgt.Instance.ConnectAsync();
                }
            }
        }

        private void OnCheckBoxChecked(object sender, RoutedEventArgs e)
        {
            SetComBoxEnabled(true);
            // The flag changes at once on the shared singleton but is persisted only when the
            // control unloads.
            CZZSystem.Instance.m_bForcedUseServer = true;
        }

        private void OnCheckBoxUnchecked(object sender, RoutedEventArgs e)
        {
            SetComBoxEnabled(false);
            CZZSystem.Instance.m_bForcedUseServer = false;
        }

        private void SetComBoxEnabled(Boolean bValue)
        {
            // Applies the same enabled state to all four selection combos.
            JyIpComboBox.IsEnabled = bValue;
            JyPortComBox.IsEnabled = bValue;
            HqIpComboBox.IsEnabled = bValue;
            HqPortComBox.IsEnabled = bValue;
        }
    }
}
