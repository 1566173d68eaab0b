// Stand-in for Syncfusion.Maui.Toolbar (SfToolbar, SfOverlayToolbar, SfToolbarItem, SfToolbarLayout and their events).
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Maui.StandIn;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.Toolbar
{
    /// <summary>Where an item sits in the toolbar.</summary>
    public enum ToolbarItemAlignment
    {
        /// <summary>At the start.</summary>
        Start,

        /// <summary>In the middle.</summary>
        Center,

        /// <summary>At the end.</summary>
        End,

        /// <summary>At the start, in a part that does not scroll.</summary>
        Fixed,
    }

    /// <summary>The direction of the toolbar.</summary>
    public enum ToolbarOrientation
    {
        /// <summary>Items in a row.</summary>
        Horizontal,

        /// <summary>Items in a column.</summary>
        Vertical,
    }

    /// <summary>What a pointer did on an item.</summary>
    public enum ToolbarItemPointerActions
    {
        /// <summary>The pointer went down on the item.</summary>
        Pressed,

        /// <summary>The pointer went up on the item.</summary>
        Released,

        /// <summary>Same as <see cref="Pressed"/>.</summary>
        Down = Pressed,

        /// <summary>Same as <see cref="Pressed"/>.</summary>
        PointerPressed = Pressed,
    }

    /// <summary>An item of a toolbar: a named view.</summary>
    public class SfToolbarItem : BindableObject
    {
        View? view;

        /// <summary>Gets or sets the view of the item.</summary>
        public View? View
        {
            get => this.view;
            set
            {
                this.view = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>Gets or sets the name of the item.</summary>
        public string? Name { get; set; }

        /// <summary>Gets the key of the item: its name.</summary>
        public string? Key => this.Name;

        /// <summary>Gets the id of the item: its name.</summary>
        public string? ID => this.Name;

        /// <summary>Gets or sets where the item sits.</summary>
        public ToolbarItemAlignment Alignment { get; set; }
    }

    /// <summary>Arguments of an item tap.</summary>
    public class ToolbarTappedEventArgs : EventArgs
    {
        internal ToolbarTappedEventArgs(SfToolbarItem newToolbarItem)
        {
            this.NewToolbarItem = newToolbarItem;
        }

        /// <summary>Gets the tapped item.</summary>
        public SfToolbarItem NewToolbarItem { get; }
    }

    /// <summary>Arguments of a pointer action on an item.</summary>
    public class ToolbarItemTouchInteractionEventArgs : EventArgs
    {
        internal ToolbarItemTouchInteractionEventArgs(SfToolbarItem toolbarItem, ToolbarItemPointerActions pointerActions)
        {
            this.ToolbarItem = toolbarItem;
            this.PointerActions = pointerActions;
        }

        /// <summary>Gets the item.</summary>
        public SfToolbarItem ToolbarItem { get; }

        /// <summary>Gets what the pointer did.</summary>
        public ToolbarItemPointerActions PointerActions { get; }
    }

    /// <summary>Arguments of a long press on an item.</summary>
    public class ToolbarItemLongPressedEventArgs : EventArgs
    {
        internal ToolbarItemLongPressedEventArgs(SfToolbarItem toolbarItem)
        {
            this.ToolbarItem = toolbarItem;
        }

        /// <summary>Gets the item.</summary>
        public SfToolbarItem ToolbarItem { get; }
    }

    /// <summary>
    /// Lays the item views out in a row or column (start items first, then centred ones, end ones last),
    /// shifted by the toolbar's scroll offset.
    /// </summary>
    public class SfToolbarLayout : SfView
    {
        readonly SfToolbar toolbar;
        Size contentSize;

        internal SfToolbarLayout(SfToolbar toolbar)
        {
            this.toolbar = toolbar;
        }

        /// <summary>Gets the size all items need.</summary>
        public Size GetContentSize()
        {
            return this.contentSize;
        }

        bool Horizontal => this.toolbar.Orientation == ToolbarOrientation.Horizontal;

        /// <summary>Measures the items along the toolbar.</summary>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            var toolbar = this.toolbar;
            double along = 2 * toolbar.DefaultPadding, across = 0;
            int count = 0;
            foreach (var child in this.Children)
            {
                if (child is VisualElement { IsVisible: false })
                    continue;
                var size = child.Measure(this.Horizontal ? double.PositiveInfinity : widthConstraint, this.Horizontal ? heightConstraint : double.PositiveInfinity);
                along += this.Horizontal ? size.Width : size.Height;
                across = Math.Max(across, this.Horizontal ? size.Height : size.Width);
                count++;
            }

            along += Math.Max(0, count - 1) * toolbar.ItemSpacing;
            this.contentSize = this.Horizontal ? new Size(along, across) : new Size(across, along);
            return new Size(Math.Min(this.contentSize.Width, widthConstraint), Math.Min(this.contentSize.Height, heightConstraint));
        }

        /// <summary>Places the items one after another, shifted by the scroll offset.</summary>
        protected override Size ArrangeContent(Rect bounds)
        {
            var toolbar = this.toolbar;
            var children = this.Children.Where(c => c is not VisualElement { IsVisible: false }).ToList();
            double length = this.Horizontal ? bounds.Width : bounds.Height;
            double content = this.Horizontal ? this.contentSize.Width : this.contentSize.Height;
            double position = toolbar.DefaultPadding - toolbar.ScrollOffset;
            double centerStart = content < length ? (length - content) / 2 : 0;
            double endStart = content < length ? length - content : 0;
            bool centered = false, ended = false;
            foreach (var child in children)
            {
                var alignment = toolbar.AlignmentOf(child);
                if (alignment == ToolbarItemAlignment.Center && !centered)
                {
                    position += centerStart;
                    centered = true;
                }
                else if (alignment == ToolbarItemAlignment.End && !ended)
                {
                    position += centered ? endStart - centerStart : endStart;
                    ended = true;
                }

                var size = child.DesiredSize;
                var rect = this.Horizontal
                    ? new Rect(bounds.X + position, bounds.Y, size.Width, bounds.Height)
                    : new Rect(bounds.X, bounds.Y + position, bounds.Width, size.Height);
                child.Arrange(rect);
                position += (this.Horizontal ? size.Width : size.Height) + toolbar.ItemSpacing;
            }

            return bounds.Size;
        }
    }

    /// <summary>
    /// A toolbar of items. A tap on an item raises ItemTouchInteraction (pressed, released) and Tapped; a long
    /// press raises ItemLongPressed; a drag scrolls the items when they do not fit and raises ScrollChanged.
    /// The host can tap the toolbar at an item's position or tap the item's view itself.
    /// </summary>
    public class SfToolbar : SfView
    {
        readonly TapGestureRecognizer itemTap = new();
        readonly List<View> tappableViews = new();
        double scrollOffset;
        Point? dragPoint;
        ToolbarOrientation orientation;

        /// <summary>Initializes a new instance.</summary>
        public SfToolbar()
        {
            this.ToolbarLayout = new SfToolbarLayout(this);
            this.Children.Add(this.ToolbarLayout);
            this.Items.CollectionChanged += this.OnItemsChanged;
            this.itemTap.Tapped += this.OnItemViewTapped;
        }

        /// <summary>Raised when an item is tapped.</summary>
        public event EventHandler<ToolbarTappedEventArgs>? Tapped;

        /// <summary>Raised when a pointer goes down or up on an item.</summary>
        public event EventHandler<ToolbarItemTouchInteractionEventArgs>? ItemTouchInteraction;

        /// <summary>Raised when an item is long pressed.</summary>
        public event EventHandler<ToolbarItemLongPressedEventArgs>? ItemLongPressed;

        /// <summary>Raised when the items scroll.</summary>
        public event EventHandler<ScrollChangedEventArgs>? ScrollChanged;

        /// <summary>Gets the items.</summary>
        public ObservableCollection<SfToolbarItem> Items { get; } = new();

        /// <summary>Gets the layout holding the item views.</summary>
        public SfToolbarLayout ToolbarLayout { get; }

        /// <summary>Gets or sets the direction of the toolbar.</summary>
        public ToolbarOrientation Orientation
        {
            get => this.orientation;
            set
            {
                this.orientation = value;
                this.ToolbarLayout.InvalidateMeasure();
            }
        }

        /// <summary>Gets or sets the space before the first and after the last item.</summary>
        public double DefaultPadding { get; set; } = 4;

        /// <summary>Gets or sets the space between items.</summary>
        public double ItemSpacing { get; set; } = 4;

        internal double ScrollOffset => this.scrollOffset;

        /// <summary>Unhooks the items and removes their views.</summary>
        public void Dispose()
        {
            this.Items.CollectionChanged -= this.OnItemsChanged;
            this.itemTap.Tapped -= this.OnItemViewTapped;
            this.UnhookViews();
            this.ToolbarLayout.Clear();
        }

        internal ToolbarItemAlignment AlignmentOf(IView view)
        {
            return this.Items.FirstOrDefault(item => item.View == view)?.Alignment ?? ToolbarItemAlignment.Start;
        }

        /// <summary>Gives the views shown before the items.</summary>
        internal virtual IEnumerable<View> LeadingViews()
        {
            return Enumerable.Empty<View>();
        }

        internal void RebuildLayout()
        {
            this.UnhookViews();
            this.ToolbarLayout.Clear();
            foreach (var view in this.LeadingViews())
                this.ToolbarLayout.Add(view);
            foreach (var item in this.Items)
            {
                if (item.View == null)
                    continue;
                this.ToolbarLayout.Add(item.View);
                item.View.GestureRecognizers.Add(this.itemTap);
                this.tappableViews.Add(item.View);
            }
        }

        internal override bool OnInput(HostInput input, Point point)
        {
            bool handled = base.OnInput(input, point);
            var item = this.ItemAt(point);
            switch (input.Kind)
            {
                case HostInputKind.Tap when item != null:
                    this.RaiseTap(item);
                    return true;
                case HostInputKind.LongPress when item != null:
                    this.ItemLongPressed?.Invoke(this, new ToolbarItemLongPressedEventArgs(item));
                    return true;
                case HostInputKind.Pressed:
                    this.dragPoint = point;
                    if (item != null)
                        this.ItemTouchInteraction?.Invoke(this, new ToolbarItemTouchInteractionEventArgs(item, ToolbarItemPointerActions.Pressed));
                    return true;
                case HostInputKind.Moved when this.dragPoint.HasValue:
                    double delta = this.orientation == ToolbarOrientation.Horizontal ? this.dragPoint.Value.X - point.X : this.dragPoint.Value.Y - point.Y;
                    this.dragPoint = point;
                    this.Scroll(delta);
                    return true;
                case HostInputKind.Released:
                case HostInputKind.Cancelled:
                    this.dragPoint = null;
                    if (item != null)
                        this.ItemTouchInteraction?.Invoke(this, new ToolbarItemTouchInteractionEventArgs(item, ToolbarItemPointerActions.Released));
                    return true;
            }

            return handled;
        }

        SfToolbarItem? ItemAt(Point point)
        {
            var local = new Point(point.X - this.ToolbarLayout.X, point.Y - this.ToolbarLayout.Y);
            return this.Items.LastOrDefault(item => item.View != null && item.View.IsVisible && item.View.IsEnabled && item.View.Bounds.Contains(local));
        }

        void RaiseTap(SfToolbarItem item)
        {
            this.ItemTouchInteraction?.Invoke(this, new ToolbarItemTouchInteractionEventArgs(item, ToolbarItemPointerActions.Pressed));
            this.ItemTouchInteraction?.Invoke(this, new ToolbarItemTouchInteractionEventArgs(item, ToolbarItemPointerActions.Released));
            this.Tapped?.Invoke(this, new ToolbarTappedEventArgs(item));
        }

        void Scroll(double delta)
        {
            var content = this.ToolbarLayout.GetContentSize();
            double overflow = this.orientation == ToolbarOrientation.Horizontal ? content.Width - this.Width : content.Height - this.Height;
            double offset = Math.Max(0, Math.Min(this.scrollOffset + delta, Math.Max(0, overflow)));
            if (offset == this.scrollOffset)
                return;
            double change = offset - this.scrollOffset;
            this.scrollOffset = offset;
            this.ToolbarLayout.InvalidateMeasure();
            this.ScrollChanged?.Invoke(this, this.orientation == ToolbarOrientation.Horizontal
                ? new ScrollChangedEventArgs(offset, change, 0)
                : new ScrollChangedEventArgs(0, 0, change));
        }

        void OnItemViewTapped(object? sender, TappedEventArgs e)
        {
            var item = this.Items.FirstOrDefault(i => i.View == sender);
            if (item != null && item.View!.IsEnabled)
                this.RaiseTap(item);
        }

        void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in e.OldItems?.OfType<SfToolbarItem>() ?? Enumerable.Empty<SfToolbarItem>())
                item.PropertyChanged -= this.OnItemPropertyChanged;
            foreach (var item in e.NewItems?.OfType<SfToolbarItem>() ?? Enumerable.Empty<SfToolbarItem>())
                item.PropertyChanged += this.OnItemPropertyChanged;
            this.RebuildLayout();
        }

        void OnItemPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SfToolbarItem.View))
                this.RebuildLayout();
        }

        void UnhookViews()
        {
            foreach (var view in this.tappableViews)
                view.GestureRecognizers.Remove(this.itemTap);
            this.tappableViews.Clear();
        }
    }

    /// <summary>
    /// A toolbar shown over other content, with a back icon before its items.
    /// </summary>
    public class SfOverlayToolbar : SfToolbar
    {
        View? backIcon;

        /// <summary>Gets or sets the back icon shown before the items.</summary>
        public View? BackIcon
        {
            get => this.backIcon;
            set
            {
                this.backIcon = value;
                this.RebuildLayout();
            }
        }

        internal override IEnumerable<View> LeadingViews()
        {
            return this.backIcon == null ? Enumerable.Empty<View>() : new[] { this.backIcon };
        }
    }
}
