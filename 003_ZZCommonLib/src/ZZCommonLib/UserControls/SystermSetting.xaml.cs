/*
 * Lets the user pick a page refresh interval from a drop-down and saves the choice when the
 * control unloads. The constructor builds a table of label/seconds pairs, fills the combo box with
 * the labels and preselects the row whose seconds equal CZZSystem.Instance.m_HQPageRefresh. The
 * unload handler maps the selected label back to seconds through the same table. Only when that
 * differs from the shared setting does it update the setting and write it to GarvilixCfg.xml.
 */
using System;
using System.Collections.Generic;
using ALNOVIK.Garvilix.Common.AppData;
using ALNOVIK.Garvilix.Common.Help;
using ALNOVIK.Garvilix.Common.Storage;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace ALNOVIK.Garvilix.Common.UserControls
{
    public sealed partial class SystermSetting : UserControl
    {
        private int nPreRefreshTime;
        //刷新时间列表，包含显示名称及刷新秒数

        List<string[]> pList = new List<string[]>();
        public SystermSetting()
        {
            this.InitializeComponent();
            
            nPreRefreshTime = CZZSystem.Instance.m_HQPageRefresh;
            pList = new List<string[]>();
            pList.Add(new string[] { "关闭", 0.ToString() });
            pList.Add(new string[] { "6秒刷新", "6" });
            pList.Add(new string[] { "10秒刷新", "10" });
            pList.Add(new string[] { "15秒刷新", "15" });
            pList.Add(new string[] { "30秒刷新", "30" });
            pList.Add(new string[] { "60秒刷新", "60" });


            for (int i = 0; i < pList.Count; i++)
            {
                string[] a = pList[i];
                ReFreshComboBox.Items.Add(a[0]);
                // If the current setting matches no entry, for example 20, no row is selected,
                // SelectedItem stays null and the unload handler then saves nothing.
                if (GarvilixConverter.StringToInt32(a[1], 0) == CZZSystem.Instance.m_HQPageRefresh)
                {
                    ReFreshComboBox.SelectedIndex = i;

                }
            }
        }

        private async void OnUserControlUnloaded(object sender, RoutedEventArgs e)
        {
            if (ReFreshComboBox.SelectedItem != null)
            {
                int nRefreshTime = 0;
                // The loop does not stop at a match, so if two rows shared a label the later row's
                // seconds would win.
                for (int i = 0; i < pList.Count; i++)
                {
                    string[] a = pList[i];
                    if (a[0] == ReFreshComboBox.SelectedItem.ToString())
                    {
                        nRefreshTime = GarvilixConverter.StringToInt32(a[1], 0);

                    }
                }
                // The shared value is changed before the file is opened, so if opening reports
                // failure the in-memory interval and the saved file disagree.
                if (nRefreshTime != CZZSystem.Instance.m_HQPageRefresh)
                {
                    
                    CZZSystem.Instance.m_HQPageRefresh = nRefreshTime;
                    TelbeDorXmlFile filetalk = new TelbeDorXmlFile();

                    filetalk.SetBaseStorageFolder(StorageLocationType.GarvilixStorage);
                    filetalk.SetFileName("GarvilixCfg.xml");
                    if (await filetalk.OpenStorageFileAsync(true))
                    {
                        // The file is read before RefreshSet/RefreshTime is set and saved, in that
                        // order, with each step awaited before the next starts.
                        await filetalk.ReadAllFileAsync();
                        await filetalk.SetString("RefreshSet", "RefreshTime", nRefreshTime.ToString(), false);
                        await filetalk.SaveFileAsync(true);
                    }


                }
            }

        }
    }
}
