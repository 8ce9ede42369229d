/*
 * Wraps an inner element named button and exposes its text, font size, colours, size and a
 * background image as dependency properties. Each property is registered in the constructor with a
 * change callback. The two-argument callback casts the sender to TextButton and forwards to a
 * one-argument overload, which copies the new value onto the inner button inside a try block that
 * discards any exception. Because change callbacks run only when a value changes, defaults are
 * never pushed to the button, which keeps what its XAML gives it until a property is set.
 */
using System;
using ALNOVIK.Garvilix.Common.AppData;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;
using Windows.UI.Xaml.Navigation;

namespace ALNOVIK.Garvilix.Common.UserControls
{
    public partial class TextButton : UserControl
    {
        /// <summary>
        /// These identifiers are instance fields assigned in the constructor, so the wrapper
        /// properties below rely on the constructor having run before GetValue or SetValue is
        /// called.
        /// </summary>
        public DependencyProperty TextProperty;
        public DependencyProperty FontSizeProperty;
        public DependencyProperty ForegroundProperty;
        public DependencyProperty ButtonWidthProperty;
        public DependencyProperty ButtonHeightProperty;
        public DependencyProperty ButtonBackgroundProperty;
        public DependencyProperty ImageSourceProperty;

        public TextButton()
        {
            this.InitializeComponent();
            TextProperty = DependencyProperty.Register("MyText", typeof(String), typeof(TextButton), new PropertyMetadata(@"", OnTextPropertyChanged));
            // Double.NaN is the default for font size, width and height. For Width and Height, NaN
            // means automatic size in XAML layout, and since it is the default it never reaches
            // the button through the callback.
            FontSizeProperty = DependencyProperty.Register("MyFontSize", typeof(Double), typeof(TextButton), new PropertyMetadata(Double.NaN, OnFontSizePropertyChanged));
            ForegroundProperty = DependencyProperty.Register("MyForeground", typeof(Color), typeof(TextButton), new PropertyMetadata(Color.FromArgb(255, 255, 255, 254), OnForegroundPropertyChanged));
            ButtonWidthProperty = DependencyProperty.Register("MyButtonWidth", typeof(Double), typeof(TextButton), new PropertyMetadata(Double.NaN, OnButtonWidthPropertyChanged));
            ButtonHeightProperty = DependencyProperty.Register("MyButtonHeight", typeof(Double), typeof(TextButton), new PropertyMetadata(Double.NaN, OnButtonHeightPropertyChanged));
            ButtonBackgroundProperty = DependencyProperty.Register("MyBackground", typeof(Color), typeof(TextButton), new PropertyMetadata(Colors.Transparent, OnBackgroundPropertyChanged));

            ImageSourceProperty = DependencyProperty.Register("MyImageSource", typeof(String), typeof(TextButton), new PropertyMetadata(String.Empty, OnImageSourcePropertyChanged));
        }

        //Text的get,set,和依赖项属性
        private void OnTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TextButton).OnTextPropertyChanged(e);
        }
        private void OnTextPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            try
            {
                    // Content is taken from NewValue with an as-cast, so setting null clears the
                    // button's content instead of throwing.
                    button.Content = e.NewValue as String;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

        }
        public String MyText
        {
            get { return (String)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        //FontSize的get,set,和依赖项属性
        private void OnFontSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TextButton).OnFontSizePropertyChanged(e);
        }
        private void OnFontSizePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            try
            {
                    button.FontSize = (double)e.NewValue;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        public Double MyFontSize
        {
            get { return (Double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }

        }

        //Foreground的Get,set,和依赖项属性
        private void OnForegroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TextButton).OnForegroundPropertyChanged(e);
        }
        private void OnForegroundPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            try
            {
                    // The colour properties hold a Color, not a brush, so each change builds a new
                    // SolidColorBrush around the new value.
                    button.Foreground = new SolidColorBrush((Color)e.NewValue);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        public Color MyForeground
        {
            get { return (Color)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        //按钮的宽度和高度
        private void OnButtonWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TextButton).OnButtonWidthPropertyChanged(e);
        }
        private void OnButtonWidthPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            try
            {
                    // Width and height changes go to the inner button, not to this UserControl
                    // itself.
                    button.Width = (double)e.NewValue;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        public Double MyButtonWidth
        {
            get { return (Double)GetValue(ButtonWidthProperty); }
            set { SetValue(ButtonWidthProperty, value); }

        }

        private void OnButtonHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TextButton).OnButtonHeightPropertyChanged(e);
        }
        private void OnButtonHeightPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            try
            {
                    button.Height = (double)e.NewValue;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }
        public Double MyButtonHeight
        {
            get { return (Double)GetValue(ButtonHeightProperty); }
            set { SetValue(ButtonHeightProperty, value); }

        }

        //按钮的背景图片或者颜色
        private void OnBackgroundPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TextButton).OnBackgroundPropertyChanged(e);
        }
        private void OnBackgroundPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            try
            {
                    // Background and image source both write button.Background, so whichever of
                    // MyBackground or MyImageSource changed last decides what is shown.
                    button.Background = new SolidColorBrush((Color)e.NewValue);
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

        }
        public Color MyBackground
        {
            get { return (Color)GetValue(ButtonBackgroundProperty); }
            set { SetValue(ButtonBackgroundProperty, value); }

        }

        private void OnImageSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as TextButton).OnImageSourcePropertyChanged(e);
        }
        private void OnImageSourcePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            try
            {
                    ImageBrush imageBrush = new ImageBrush();
                    // The string is read as a relative or absolute URI. A null or malformed string
                    // makes the Uri constructor throw, the catch discards the exception and the
                    // previous background stays.
                    imageBrush.ImageSource = new BitmapImage(new Uri((e.NewValue as string), UriKind.RelativeOrAbsolute));
                    // Uniform scales the image to fit inside the button while keeping its aspect
                    // ratio, so it may leave part of the surface uncovered.
                    imageBrush.Stretch = Stretch.Uniform;
                    button.Background = imageBrush;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

        }
        /// <summary>
        /// Because the default is String.Empty, the image callback first runs only when a different
        /// string is assigned.
        /// </summary>
        public string MyImageSource
        {
            get { return (string)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }
        
    }
}
