// Stand-in for MAUI (Microsoft.Maui.Controls): ScrollView, with scroll offsets set by ScrollToAsync and by drags the host delivers.
using Microsoft.Maui.Graphics;
using Microsoft.Maui.StandIn;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// Shows a part of a larger content and scrolls it.
    /// </summary>
    public class ScrollView : View, ICrossPlatformLayout
    {
        static readonly BindablePropertyKey ScrollXPropertyKey = BindableProperty.CreateReadOnly(nameof(ScrollX), typeof(double), typeof(ScrollView), 0.0);
        static readonly BindablePropertyKey ScrollYPropertyKey = BindableProperty.CreateReadOnly(nameof(ScrollY), typeof(double), typeof(ScrollView), 0.0);
        static readonly BindablePropertyKey ContentSizePropertyKey = BindableProperty.CreateReadOnly(nameof(ContentSize), typeof(Size), typeof(ScrollView), Size.Zero);

        /// <summary>Bindable property for <see cref="ScrollX"/>.</summary>
        public static readonly BindableProperty ScrollXProperty = ScrollXPropertyKey.BindableProperty;

        /// <summary>Bindable property for <see cref="ScrollY"/>.</summary>
        public static readonly BindableProperty ScrollYProperty = ScrollYPropertyKey.BindableProperty;

        /// <summary>Bindable property for <see cref="ContentSize"/>.</summary>
        public static readonly BindableProperty ContentSizeProperty = ContentSizePropertyKey.BindableProperty;

        /// <summary>Bindable property for <see cref="Content"/>.</summary>
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ScrollView), null,
            propertyChanged: (b, o, n) => ((ScrollView)b).OnContentChanged((View?)o, (View?)n));

        ScrollOrientation m_orientation = ScrollOrientation.Vertical;
        Point? m_dragStart;
        Point m_dragStartOffset;

        /// <summary>Raised when the scroll offsets changed.</summary>
        public event EventHandler<ScrolledEventArgs>? Scrolled;

        /// <summary>Gets or sets the content.</summary>
        public View? Content
        {
            get => (View?)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        /// <summary>Gets or sets the directions it scrolls in.</summary>
        public ScrollOrientation Orientation
        {
            get => m_orientation;
            set
            {
                m_orientation = value;
                InvalidateMeasure();
            }
        }

        /// <summary>Gets the horizontal scroll offset.</summary>
        public double ScrollX => (double)GetValue(ScrollXProperty)!;

        /// <summary>Gets the vertical scroll offset.</summary>
        public double ScrollY => (double)GetValue(ScrollYProperty)!;

        /// <summary>Gets the size of the scrolled content.</summary>
        public Size ContentSize => (Size)GetValue(ContentSizeProperty)!;

        /// <summary>Gets or sets when the horizontal scroll bar shows.</summary>
        public ScrollBarVisibility HorizontalScrollBarVisibility { get; set; }

        /// <summary>Gets or sets when the vertical scroll bar shows.</summary>
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }

        bool CanScrollX => m_orientation is ScrollOrientation.Horizontal or ScrollOrientation.Both;

        bool CanScrollY => m_orientation is ScrollOrientation.Vertical or ScrollOrientation.Both;

        /// <summary>Scrolls to the offsets (kept within the content) and raises <see cref="Scrolled"/>.</summary>
        public Task ScrollToAsync(double x, double y, bool animated)
        {
            SetScrolledPosition(x, y, true);
            return Task.CompletedTask;
        }

        void SetScrolledPosition(double x, double y, bool raise)
        {
            Size content = ContentSize;
            if (content.Width > 0 || content.Height > 0)
            {
                x = Math.Min(x, Math.Max(0, content.Width - Width));
                y = Math.Min(y, Math.Max(0, content.Height - Height));
            }

            x = Math.Max(0, x);
            y = Math.Max(0, y);
            bool changed = x != ScrollX || y != ScrollY;
            SetValue(ScrollXPropertyKey, x);
            SetValue(ScrollYPropertyKey, y);
            if (raise || changed)
                Scrolled?.Invoke(this, new ScrolledEventArgs(x, y));
        }

        void OnContentChanged(View? oldContent, View? newContent)
        {
            if (oldContent != null)
                RemoveLogicalChild(oldContent);
            if (newContent != null)
                AddLogicalChild(newContent);
            InvalidateMeasure();
        }

        /// <summary>A drag in a scrolling direction moves the offsets the other way.</summary>
        protected internal override bool OnHostInput(HostInput input)
        {
            switch (input.Kind)
            {
                case HostInputKind.Pressed when m_orientation != ScrollOrientation.Neither:
                    m_dragStart = input.Position;
                    m_dragStartOffset = new Point(ScrollX, ScrollY);
                    return true;
                case HostInputKind.Moved when m_dragStart is Point start:
                    SetScrolledPosition(CanScrollX ? m_dragStartOffset.X - (input.Position.X - start.X) : ScrollX,
                        CanScrollY ? m_dragStartOffset.Y - (input.Position.Y - start.Y) : ScrollY, false);
                    return true;
                case HostInputKind.Released or HostInputKind.Cancelled when m_dragStart != null:
                    m_dragStart = null;
                    return true;
            }

            return base.OnHostInput(input);
        }

        /// <inheritdoc/>
        public Size CrossPlatformMeasure(double widthConstraint, double heightConstraint)
        {
            if (Content == null)
                return Size.Zero;
            Size size = Content.Measure(CanScrollX ? double.PositiveInfinity : widthConstraint, CanScrollY ? double.PositiveInfinity : heightConstraint);
            return new Size(Math.Min(size.Width, widthConstraint), Math.Min(size.Height, heightConstraint));
        }

        /// <inheritdoc/>
        public Size CrossPlatformArrange(Rect bounds)
        {
            if (Content != null)
            {
                Size desired = Content.DesiredSize;
                double width = CanScrollX ? Math.Max(desired.Width, bounds.Width) : bounds.Width;
                double height = CanScrollY ? Math.Max(desired.Height, bounds.Height) : bounds.Height;
                Content.Arrange(new Rect(bounds.X, bounds.Y, width, height));
                SetValue(ContentSizePropertyKey, new Size(width, height));
            }
            else
            {
                SetValue(ContentSizePropertyKey, Size.Zero);
            }

            SetScrolledPosition(ScrollX, ScrollY, false);
            return bounds.Size;
        }
    }
}
