/*
 * Wraps a Windows.Foundation.Rect in a class with settable X, Y, Width and Height, and converts
 * between rectangles and XAML layout values. Positions travel as the Left and Top of a Thickness
 * margin, while sizes come from an element's Width and Height or from its RenderSize.
 */
namespace ALNOVIK.Garvilix.Common.Draw
{
    using Windows.Foundation;
    using Windows.UI.Xaml;

    public class CRect
    {
        public double Height
        {
            get
            {
                return this._rect.Height;
            }
            set
            {
                this._rect.Height = value;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return this._rect.IsEmpty;
            }
        }

        public double Width
        {
            get
            {
                return this._rect.Width;
            }
            set
            {
                this._rect.Width = value;
            }
        }

        public double X
        {
            get
            {
                return this._rect.X;
            }
            set
            {
                this._rect.X = value;
            }
        }

        public double Y
        {
            get
            {
                return this._rect.Y;
            }
            set
            {
                this._rect.Y = value;
            }
        }

        /// <summary>
        /// Every constructor starts from this zero rectangle. The parameterless one replaces it
        /// with Rect.Empty, so a new CRect() reports IsEmpty, while the other constructors fill
        /// position and size through the setters.
        /// </summary>
        private Rect _rect = new Rect();

        public CRect()
        {
            this._rect = Rect.Empty;
        }

        public CRect(Rect rect)
        {
            this._rect = rect;
        }

        public CRect(CRect rect)
        {
            this.X = rect.X;
            this.Y = rect.Y;
            this.Height = rect.Height;
            this.Width = rect.Width;
        }

        public CRect(Thickness margin, Windows.Foundation.Size size)
        {
            this.X = margin.Left;
            this.Y = margin.Top;
            this.Height = size.Height;
            this.Width = size.Width;
        }

        /// <summary>
        /// Uses RenderSize, which reflects the last layout pass, at origin 0,0 rather than at the
        /// element's margin.
        /// </summary>
        public CRect(UIElement childElement)
        {
            this.X = 0.0;
            this.Y = 0.0;
            this.Height = childElement.RenderSize.Height;
            this.Width = childElement.RenderSize.Width;
        }

        /// <summary>
        /// Only Left and Top carry the position; Right and Bottom are zero and the size is dropped,
        /// so callers must set the element's Width and Height separately.
        /// </summary>
        public static Thickness RectToMargin(Rect rect)
        {
            return new Thickness {
                Left = rect.X,
                Top = rect.Y,
                Bottom = 0.0,
                Right = 0.0
            };
        }

        public static Thickness RectToMargin(CRect rect)
        {
            return new Thickness {
                Left = rect.X,
                Top = rect.Y,
                Bottom = 0.0,
                Right = 0.0
            };
        }

        /// <summary>
        /// Reads the requested Width and Height, which are NaN when not set on the element, not the
        /// rendered size.
        /// </summary>
        public static CRect FrameViewToCRect(FrameworkElement childElement)
        {
            return new CRect { X = childElement.Margin.Left, Y = childElement.Margin.Top, Height = childElement.Height, Width = childElement.Width };
        }

        public static Rect FrameViewToRect(FrameworkElement childElement)
        {
            Rect rect = new Rect();
            rect.X = childElement.Margin.Left;
            rect.Y = childElement.Margin.Top;
            rect.Height = childElement.Height;
            rect.Width = childElement.Width;
            return rect;
        }
    }
}
