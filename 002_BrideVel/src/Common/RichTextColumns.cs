/*
 * Panel that hosts a single RichTextBlock, set through RichTextContent, which is also the XAML
 * content property. Changing the property swaps the panel's only child, and measure and arrange
 * pass the block's own size through.
 */
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

namespace ALNOVIK.Garvilix.UI.Common
{
    /// <summary>
    /// Windows 应用商店模板的多栏文本面板，只留页面用到的第一栏 RichTextContent
    /// （页面放在纵向 ScrollViewer 中，正文不会溢出到续栏）。
    /// </summary>
    [ContentProperty(Name = "RichTextContent")]
    public sealed class RichTextColumns : Panel
    {
        public static readonly DependencyProperty RichTextContentProperty =
            DependencyProperty.Register("RichTextContent", typeof(RichTextBlock),
            typeof(RichTextColumns), new PropertyMetadata(null, ResetLayout));

        public RichTextColumns()
        {
            // Left alignment keeps the panel from stretching past the block's measured width.
            this.HorizontalAlignment = HorizontalAlignment.Left;
        }

        public RichTextBlock RichTextContent
        {
            get { return (RichTextBlock)GetValue(RichTextContentProperty); }
            set { SetValue(RichTextContentProperty, value); }
        }

        private static void ResetLayout(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // 内容改变后换掉子元素
            var target = (RichTextColumns)d;
            // Clearing first keeps the panel to at most one child, and setting the property to
            // null leaves it empty.
            target.Children.Clear();
            if (target.RichTextContent != null)
            {
                target.Children.Add(target.RichTextContent);
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // With no content the panel asks for no space.
            if (this.RichTextContent == null) return new Size(0, 0);

            this.RichTextContent.Measure(availableSize);
            return this.RichTextContent.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (this.RichTextContent != null)
            {
                // The block keeps its measured width but takes the full height it is offered.
                this.RichTextContent.Arrange(new Rect(0, 0, this.RichTextContent.DesiredSize.Width, finalSize.Height));
            }
            return finalSize;
        }
    }
}
