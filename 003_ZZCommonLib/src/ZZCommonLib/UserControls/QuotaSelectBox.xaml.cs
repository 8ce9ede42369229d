/*
 * Shows one full-window button per index item, labelled with its period name and tagged with its
 * period index, and hands every button tap to the owner's OnTapped handler, which can read the
 * choice from the sender's Tag.
 */
using System.Collections.ObjectModel;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using ALNOVIK.Garvilix.Common;
using ALNOVIK.Garvilix.Common.AppData;

namespace ALNOVIK.Garvilix.Common.UserControls
{
    public sealed partial class QuotaSelectBox : Page
    {
        /// <summary>
        /// Set by the owner; while it is null, taps do nothing.
        /// </summary>
        public TappedEventHandler OnTapped;
        ObservableCollection<GarvilixTechIndexItem> IndexItems;

        public QuotaSelectBox()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Only this constructor builds buttons; the parameterless one leaves the panel empty.
        /// </summary>
        public QuotaSelectBox(ObservableCollection<GarvilixTechIndexItem> pIndexItems)
        {
            this.InitializeComponent();

            this.IndexItems = pIndexItems;

            Windows.Foundation.Rect _Bounds = Window.Current.Bounds;

            // Sizing to the window bounds makes the page cover the whole window.
            RootPanel.Width = _Bounds.Width;
            RootPanel.Height = _Bounds.Height;

            SetData();
        }


        private void SetData()
        {
            // A null list leaves the panel empty.
            if (this.IndexItems == null) return;

            for (int i = 0; i < this.IndexItems.Count; i++)
            {
                Button _Btn = new Button();
                _Btn.Width = 400;
                _Btn.Height = 50;
                _Btn.FontSize = 20;
                _Btn.Content = this.IndexItems[i].PeriodName;
                // The handler uses this Tag on the sender to tell which period was picked.
                _Btn.Tag = this.IndexItems[i].PeriodIndex;
                _Btn.BorderThickness = new Thickness(0);
                _Btn.Tapped += OnButtonTapped;

                this.ConrentStackPanel.Children.Add(_Btn);
            }
        }

        private void OnButtonTapped(object sender, TappedRoutedEventArgs e)
        {
            if (this.OnTapped != null)
            {
                this.OnTapped(sender, e);
            }
        }
    }
}
