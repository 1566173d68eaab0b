// Stand-in for Syncfusion.Maui.Core.Internals (SfInteractiveScrollView): a scroll view with offsets, zoom and their events.
using Microsoft.Maui.StandIn;

namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>Arguments of a scroll change.</summary>
    public class ScrollChangedEventArgs : EventArgs
    {
        internal ScrollChangedEventArgs(double scrollX, double horizontalChange, double verticalChange)
        {
            this.ScrollX = scrollX;
            this.HorizontalChange = horizontalChange;
            this.VerticalChange = verticalChange;
        }

        /// <summary>Gets the horizontal offset after the change.</summary>
        public double ScrollX { get; }

        /// <summary>Gets how far the horizontal offset moved.</summary>
        public double HorizontalChange { get; }

        /// <summary>Gets how far the vertical offset moved.</summary>
        public double VerticalChange { get; }
    }

    /// <summary>Arguments of a zoom step.</summary>
    public class ZoomEventArgs : EventArgs
    {
        internal ZoomEventArgs(double zoomFactor, Point zoomOrigin)
        {
            this.ZoomFactor = zoomFactor;
            this.ZoomOrigin = zoomOrigin;
        }

        /// <summary>Gets the zoom factor.</summary>
        public double ZoomFactor { get; }

        /// <summary>Gets the point, in scrolled content coordinates, about which the zoom happens.</summary>
        public Point ZoomOrigin { get; }
    }

    /// <summary>The platform view behind an interactive scroll view.</summary>
    public class PlatformScrollViewer
    {
        /// <summary>Gets or sets whether the next scroll was asked for by code.</summary>
        public bool ExplicitScrollRequest { get; set; }
    }

    /// <summary>The presenter of a scroll view's content; it reports taps on the content.</summary>
    public class ScrollContentPresenter
    {
        /// <summary>Raised when the content is tapped; the point is in scrolled content coordinates.</summary>
        public event EventHandler<TapEventArgs>? Tapped;

        internal void OnTapped(Point point)
        {
            this.Tapped?.Invoke(this, new TapEventArgs(point));
        }
    }

    /// <summary>
    /// A scroll view that can zoom: the host's drags scroll it, its offsets are clamped to the extent and
    /// each change raises ScrollChanged; ZoomTo raises ZoomStarted, ZoomChanged and ZoomEnded.
    /// </summary>
    public class SfInteractiveScrollView : SfView
    {
        /// <summary>Identifies the <see cref="ZoomFactor"/> property.</summary>
        public static readonly BindableProperty ZoomFactorProperty = BindableProperty.Create(nameof(ZoomFactor), typeof(double), typeof(SfInteractiveScrollView), 1d,
            coerceValue: (bindable, value) => ((SfInteractiveScrollView)bindable).Clamp((double)value));

        View? content;
        double scrollX, scrollY;
        Point? dragPoint;

        /// <summary>Initializes a new instance.</summary>
        public SfInteractiveScrollView()
        {
            this.PresentedContent = new ScrollContentPresenter();
        }

        /// <summary>Raised when an offset changes.</summary>
        public event EventHandler<ScrollChangedEventArgs>? ScrollChanged;

        /// <summary>Raised when a zoom begins.</summary>
        public event EventHandler<ZoomEventArgs>? ZoomStarted;

        /// <summary>Raised while the zoom changes.</summary>
        public event EventHandler<ZoomEventArgs>? ZoomChanged;

        /// <summary>Raised when a zoom ends.</summary>
        public event EventHandler<ZoomEventArgs>? ZoomEnded;

        /// <summary>Gets or sets the scrolled content.</summary>
        public View? Content
        {
            get => this.content;
            set
            {
                if (this.content == value)
                    return;
                if (this.content != null)
                {
                    this.content.PropertyChanged -= this.OnContentPropertyChanged;
                    this.Children.Remove(this.content);
                }

                this.content = value;
                if (value != null)
                {
                    value.PropertyChanged += this.OnContentPropertyChanged;
                    this.Children.Add(value);
                }

                this.OnPropertyChanged();
            }
        }

        /// <summary>Gets the presenter that reports taps on the content.</summary>
        public ScrollContentPresenter PresentedContent { get; }

        /// <summary>Gets the horizontal offset.</summary>
        public double ScrollX => this.scrollX;

        /// <summary>Gets the vertical offset.</summary>
        public double ScrollY => this.scrollY;

        /// <summary>Gets the width of the visible area.</summary>
        public double ViewportWidth => this.Width;

        /// <summary>Gets the height of the visible area.</summary>
        public double ViewportHeight => this.Height;

        /// <summary>Gets or sets the scrollable size; when null the content's size is used.</summary>
        public Size? ExtentSize { get; set; }

        /// <summary>Gets the size of the area the content is laid out in: its extent, at least the view's size (smaller content is centred).</summary>
        public Size ContentSize
        {
            get
            {
                var extent = this.ExtentSize ?? this.content?.Bounds.Size ?? Size.Zero;
                return new Size(Math.Max(extent.Width, this.Width), Math.Max(extent.Height, this.Height));
            }
        }

        /// <summary>Gets or sets whether zooming is allowed.</summary>
        public bool AllowZoom { get; set; }

        /// <summary>Gets or sets the directions the view scrolls in.</summary>
        public ScrollOrientation Orientation { get; set; } = ScrollOrientation.Vertical;

        /// <summary>Gets or sets when the vertical scroll bar shows.</summary>
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }

        /// <summary>Gets or sets whether a scroll is in progress.</summary>
        public bool IsScrolling { get; set; }

        /// <summary>Gets or sets the smallest zoom factor.</summary>
        public double MinZoomFactor { get; set; } = 1;

        /// <summary>Gets or sets the largest zoom factor.</summary>
        public double MaxZoomFactor { get; set; } = 4;

        /// <summary>Gets or sets the zoom factor, kept between MinZoomFactor and MaxZoomFactor.</summary>
        public double ZoomFactor
        {
            get => (double)this.GetValue(ZoomFactorProperty);
            set => this.SetValue(ZoomFactorProperty, value);
        }

        /// <summary>Gets or sets the horizontal offset as a part (0 to 1) of the scrollable width.</summary>
        public double ScrollXProportion
        {
            get => this.ScrollableWidth > 0 ? this.scrollX / this.ScrollableWidth : 0;
            set => this.ScrollTo(value * this.ScrollableWidth, this.scrollY, false);
        }

        /// <summary>Gets or sets the vertical offset as a part (0 to 1) of the content height, as the scroll head reads it.</summary>
        public double ScrollYProportion
        {
            get => this.ContentSize.Height > 0 ? this.scrollY / this.ContentSize.Height : 0;
            set => this.ScrollTo(this.scrollX, value * this.ContentSize.Height, false);
        }

        double ScrollableWidth => Math.Max(0, this.ContentSize.Width - this.ViewportWidth);

        double ScrollableHeight => Math.Max(0, this.ContentSize.Height - this.ViewportHeight);

        /// <summary>Scrolls to the offsets, kept inside the extent.</summary>
        public void ScrollTo(double scrollX, double scrollY, bool animated)
        {
            double x = Math.Max(0, Math.Min(scrollX, this.ScrollableWidth));
            double y = Math.Max(0, Math.Min(scrollY, this.ScrollableHeight));
            double dx = x - this.scrollX, dy = y - this.scrollY;
            if (dx == 0 && dy == 0)
                return;
            this.scrollX = x;
            this.scrollY = y;
            if (dx != 0)
                this.OnPropertyChanged(nameof(this.ScrollX));
            if (dy != 0)
                this.OnPropertyChanged(nameof(this.ScrollY));
            this.ScrollChanged?.Invoke(this, new ScrollChangedEventArgs(x, dx, dy));
        }

        /// <summary>Scrolls to the offsets, kept inside the extent.</summary>
        public Task ScrollToAsync(double scrollX, double scrollY, bool animated)
        {
            this.ScrollTo(scrollX, scrollY, animated);
            return Task.CompletedTask;
        }

        /// <summary>Scrolls by the given distances.</summary>
        public Task ScrollByAsync(double deltaX, double deltaY, bool animated)
        {
            return this.ScrollToAsync(this.scrollX + deltaX, this.scrollY + deltaY, animated);
        }

        /// <summary>Zooms to the factor (kept inside its bounds) about the origin, raising the zoom events.</summary>
        public void ZoomTo(double zoomFactor, Point zoomOrigin = default)
        {
            double factor = this.Clamp(zoomFactor);
            this.ZoomStarted?.Invoke(this, new ZoomEventArgs(factor, zoomOrigin));
            this.ZoomFactor = factor;
            this.ZoomChanged?.Invoke(this, new ZoomEventArgs(factor, zoomOrigin));
            this.ZoomEnded?.Invoke(this, new ZoomEventArgs(factor, zoomOrigin));
        }

        internal override bool OnInput(HostInput input, Point point)
        {
            bool handled = base.OnInput(input, point);
            switch (input.Kind)
            {
                case HostInputKind.Tap:
                    this.PresentedContent.OnTapped(new Point(point.X + this.scrollX, point.Y + this.scrollY));
                    return true;
                case HostInputKind.Pressed:
                    this.dragPoint = point;
                    return true;
                case HostInputKind.Moved when this.dragPoint.HasValue && this.Orientation != ScrollOrientation.Neither:
                    double dx = this.Orientation == ScrollOrientation.Vertical ? 0 : this.dragPoint.Value.X - point.X;
                    double dy = this.Orientation == ScrollOrientation.Horizontal ? 0 : this.dragPoint.Value.Y - point.Y;
                    this.dragPoint = point;
                    this.IsScrolling = true;
                    this.ScrollTo(this.scrollX + dx, this.scrollY + dy, false);
                    return true;
                case HostInputKind.Released:
                case HostInputKind.Cancelled:
                    this.dragPoint = null;
                    this.IsScrolling = false;
                    return true;
            }

            return handled;
        }

        void OnContentPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(View.Scale))
                this.InvalidateMeasure();
        }

        double Clamp(double value)
        {
            return Math.Max(this.MinZoomFactor, Math.Min(this.MaxZoomFactor, value));
        }

        /// <summary>Measures the content unbounded in the scroll directions; a paused view (Neither) keeps the layout it has when scrolling both ways.</summary>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            var content = this.content as IView;
            if (content != null)
            {
                bool horizontal = this.Orientation is not ScrollOrientation.Vertical;
                bool vertical = this.Orientation is not ScrollOrientation.Horizontal;
                content.Measure(horizontal ? double.PositiveInfinity : widthConstraint, vertical ? double.PositiveInfinity : heightConstraint);
            }

            return new Size(double.IsInfinity(widthConstraint) ? content?.DesiredSize.Width ?? 0 : widthConstraint,
                double.IsInfinity(heightConstraint) ? content?.DesiredSize.Height ?? 0 : heightConstraint);
        }

        /// <summary>
        /// Places the content so that, scaled about its anchor and translated as set, it starts at the top left
        /// of the extent (centred when smaller than the view).
        /// </summary>
        protected override Size ArrangeContent(Rect bounds)
        {
            if (this.content is IView content)
            {
                var size = content.DesiredSize;
                double scale = this.content.Scale;
                double x = ((scale - 1) * size.Width / 2) + Math.Max(0, (bounds.Width - (size.Width * scale)) / 2);
                double y = ((scale - 1) * size.Height / 2) + Math.Max(0, (bounds.Height - (size.Height * scale)) / 2);
                content.Arrange(new Rect(bounds.X + x, bounds.Y + y, size.Width, size.Height));
            }

            return bounds.Size;
        }
    }
}
