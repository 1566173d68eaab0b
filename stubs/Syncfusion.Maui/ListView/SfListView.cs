// Stand-in for Syncfusion.Maui.ListView (SfListView, its layouts, items, visual container, event args, SfListViewHelper) and Syncfusion.Maui.GridCommon.ScrollAxis (its scroll axis).
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Maui.StandIn;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.GridCommon.ScrollAxis;

namespace Syncfusion.Maui.ListView
{
    /// <summary>How the height of an item is found.</summary>
    public enum AutoFitMode
    {
        /// <summary>Every item is ItemSize high.</summary>
        None,

        /// <summary>Each item is as high as its view needs.</summary>
        DynamicHeight,
    }

    /// <summary>The base of the item arrangements.</summary>
    public abstract class ListViewLayoutBase
    {
    }

    /// <summary>Arranges the items in rows of SpanCount columns.</summary>
    public class GridLayout : ListViewLayoutBase
    {
        /// <summary>Gets or sets the number of columns.</summary>
        public int SpanCount { get; set; } = 2;
    }

    /// <summary>The container of one item's view.</summary>
    public class ListViewItem : Grid
    {
        internal ListViewItem(object? dataItem, View view)
        {
            this.DataItem = dataItem;
            this.BindingContext = dataItem;
            this.Children.Add(view);
        }

        internal object? DataItem { get; }
    }

    /// <summary>Arguments of an item tap.</summary>
    public class ItemTappedEventArgs : EventArgs
    {
        internal ItemTappedEventArgs(object? dataItem)
        {
            this.DataItem = dataItem;
        }

        /// <summary>Gets the tapped data item.</summary>
        public object? DataItem { get; }
    }

    /// <summary>Arguments of an item long press.</summary>
    public class ItemLongPressEventArgs : EventArgs
    {
        internal ItemLongPressEventArgs(object? dataItem)
        {
            this.DataItem = dataItem;
        }

        /// <summary>Gets the pressed data item.</summary>
        public object? DataItem { get; }
    }

    /// <summary>Arguments of an item leaving the list.</summary>
    public class ItemDisappearingEventArgs : EventArgs
    {
        internal ItemDisappearingEventArgs(object? dataItem)
        {
            this.DataItem = dataItem;
        }

        /// <summary>Gets the data item.</summary>
        public object? DataItem { get; }
    }

    /// <summary>Arguments of a change of the scroll state.</summary>
    public class ScrollStateChangedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Holds the item containers, stacked (or in grid rows) and shifted by the vertical scroll offset.
    /// </summary>
    public class VisualContainer : SfView
    {
        readonly SfListView listView;

        internal VisualContainer(SfListView listView)
        {
            this.listView = listView;
        }

        /// <summary>Gets the vertical scroll axis of the rows.</summary>
        public ScrollAxisBase ScrollRows { get; } = new ScrollAxisBase();

        internal double ExtentHeight { get; private set; }

        int Columns => Math.Max(1, (this.listView.ItemsLayout as GridLayout)?.SpanCount ?? 1);

        /// <summary>Measures the items in rows of the column count.</summary>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            double columnWidth = double.IsInfinity(widthConstraint) ? widthConstraint : widthConstraint / this.Columns;
            double height = 0, rowHeight = 0, width = 0;
            int column = 0;
            foreach (var child in this.Children)
            {
                var size = child.Measure(columnWidth, double.PositiveInfinity);
                width = Math.Max(width, size.Width * this.Columns);
                rowHeight = Math.Max(rowHeight, this.ItemHeight(size));
                if (++column == this.Columns)
                {
                    height += rowHeight;
                    rowHeight = 0;
                    column = 0;
                }
            }

            this.ExtentHeight = height + rowHeight;
            return new Size(double.IsInfinity(widthConstraint) ? width : widthConstraint, Math.Min(this.ExtentHeight, heightConstraint));
        }

        /// <summary>Places the items in rows, shifted up by the scroll offset.</summary>
        protected override Size ArrangeContent(Rect bounds)
        {
            double columnWidth = bounds.Width / this.Columns;
            double y = bounds.Y - this.ScrollRows.ScrollBar.Value, rowHeight = 0;
            int column = 0;
            foreach (var child in this.Children)
            {
                double height = this.ItemHeight(child.DesiredSize);
                child.Arrange(new Rect(bounds.X + (column * columnWidth), y, columnWidth, height));
                rowHeight = Math.Max(rowHeight, height);
                if (++column == this.Columns)
                {
                    y += rowHeight;
                    rowHeight = 0;
                    column = 0;
                }
            }

            return bounds.Size;
        }

        double ItemHeight(Size desired)
        {
            return this.listView.AutoFitMode == AutoFitMode.DynamicHeight ? desired.Height : this.listView.ItemSize;
        }
    }

    /// <summary>
    /// A list of items made from ItemTemplate for each entry of ItemsSource. A tap on an item selects it and
    /// raises ItemTapped; a long press raises ItemLongPress; a drag scrolls it (raising ScrollStateChanged);
    /// removed entries raise ItemDisappearing.
    /// </summary>
    public class SfListView : SfView
    {
        /// <summary>Identifies the <see cref="ItemsSource"/> property.</summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((SfListView)bindable).OnItemsSourceChanged(oldValue as IEnumerable, newValue as IEnumerable));

        readonly VisualContainer container;
        DataTemplate? itemTemplate;
        Point? dragPoint;

        /// <summary>Initializes a new instance.</summary>
        public SfListView()
        {
            this.container = new VisualContainer(this);
            this.Children.Add(this.container);
        }

        /// <summary>Raised when an item is tapped.</summary>
        public event EventHandler<ItemTappedEventArgs>? ItemTapped;

        /// <summary>Raised when an item is long pressed.</summary>
        public event EventHandler<ItemLongPressEventArgs>? ItemLongPress;

        /// <summary>Raised when an entry leaves the list.</summary>
        public event EventHandler<ItemDisappearingEventArgs>? ItemDisappearing;

        /// <summary>Raised when scrolling starts or stops.</summary>
        public event EventHandler<ScrollStateChangedEventArgs>? ScrollStateChanged;

        /// <summary>Gets or sets the entries.</summary>
        public IEnumerable? ItemsSource
        {
            get => (IEnumerable?)this.GetValue(ItemsSourceProperty);
            set => this.SetValue(ItemsSourceProperty, value);
        }

        /// <summary>Gets or sets the template of an item's view (a View or a ViewCell).</summary>
        public DataTemplate? ItemTemplate
        {
            get => this.itemTemplate;
            set
            {
                this.itemTemplate = value;
                this.RefreshItem(-1, -1, true);
            }
        }

        /// <summary>Gets or sets the height of an item (or its width in a grid).</summary>
        public double ItemSize { get; set; } = 40;

        /// <summary>Gets or sets how the item height is found.</summary>
        public AutoFitMode AutoFitMode { get; set; }

        /// <summary>Gets or sets the arrangement of the items.</summary>
        public ListViewLayoutBase? ItemsLayout { get; set; }

        /// <summary>Gets or sets the background of the selected item.</summary>
        public Brush? SelectionBackground { get; set; }

        /// <summary>Gets or sets the selected entry.</summary>
        public object? SelectedItem { get; set; }

        /// <summary>Gets the selected entries.</summary>
        public ObservableCollection<object> SelectedItems { get; } = new();

        /// <summary>Gets or sets the current entry.</summary>
        public object? CurrentItem { get; set; }

        internal VisualContainer VisualContainer => this.container;

        /// <summary>Makes the item views again (all of them when the indexes are negative).</summary>
        public void RefreshItem(int startIndex, int endIndex, bool canReload)
        {
            var entries = this.ItemsSource?.Cast<object?>().ToList() ?? new List<object?>();
            if (startIndex < 0 || endIndex < 0 || this.container.Children.Count != entries.Count)
            {
                startIndex = 0;
                endIndex = entries.Count - 1;
                this.container.Clear();
                foreach (var entry in entries)
                    this.container.Add(this.CreateItem(entry));
                return;
            }

            for (int i = Math.Max(0, startIndex); i <= Math.Min(endIndex, entries.Count - 1); i++)
            {
                this.container.RemoveAt(i);
                this.container.Insert(i, this.CreateItem(entries[i]));
            }
        }

        /// <summary>Unhooks the entries and removes the item views.</summary>
        public void Dispose()
        {
            if (this.ItemsSource is INotifyCollectionChanged observable)
                observable.CollectionChanged -= this.OnCollectionChanged;
            this.container.Clear();
        }

        internal override bool OnInput(HostInput input, Point point)
        {
            bool handled = base.OnInput(input, point);
            var item = this.container.Children.OfType<ListViewItem>().LastOrDefault(i => i.Bounds.Contains(new Point(point.X - this.container.X, point.Y - this.container.Y)));
            switch (input.Kind)
            {
                case HostInputKind.Tap when item != null:
                    this.Select(item);
                    this.ItemTapped?.Invoke(this, new ItemTappedEventArgs(item.DataItem));
                    return true;
                case HostInputKind.LongPress when item != null:
                    this.ItemLongPress?.Invoke(this, new ItemLongPressEventArgs(item.DataItem));
                    return true;
                case HostInputKind.Pressed:
                    this.dragPoint = point;
                    return true;
                case HostInputKind.Moved when this.dragPoint.HasValue:
                    var bar = this.container.ScrollRows.ScrollBar;
                    double value = Math.Max(0, Math.Min(bar.Value + this.dragPoint.Value.Y - point.Y, Math.Max(0, this.container.ExtentHeight - this.Height)));
                    this.dragPoint = point;
                    if (value != bar.Value)
                    {
                        if (!bar.IsScrolling)
                            this.ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs());
                        bar.IsScrolling = true;
                        bar.Value = value;
                        this.container.InvalidateMeasure();
                    }

                    return true;
                case HostInputKind.Released:
                case HostInputKind.Cancelled:
                    this.dragPoint = null;
                    if (this.container.ScrollRows.ScrollBar.IsScrolling)
                    {
                        this.container.ScrollRows.ScrollBar.IsScrolling = false;
                        this.ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs());
                    }

                    return true;
            }

            return handled;
        }

        void Select(ListViewItem item)
        {
            foreach (var other in this.container.Children.OfType<ListViewItem>())
                other.Background = other == item ? this.SelectionBackground : null;
            this.SelectedItem = item.DataItem;
            this.CurrentItem = item.DataItem;
            this.SelectedItems.Clear();
            if (item.DataItem != null)
                this.SelectedItems.Add(item.DataItem);
        }

        ListViewItem CreateItem(object? entry)
        {
            var content = this.itemTemplate?.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View ?? new Label { Text = entry?.ToString() };
            return new ListViewItem(entry, view);
        }

        void OnItemsSourceChanged(IEnumerable? oldValue, IEnumerable? newValue)
        {
            if (oldValue is INotifyCollectionChanged oldObservable)
                oldObservable.CollectionChanged -= this.OnCollectionChanged;
            if (newValue is INotifyCollectionChanged newObservable)
                newObservable.CollectionChanged += this.OnCollectionChanged;
            this.RefreshItem(-1, -1, true);
        }

        void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            var removed = e.Action == NotifyCollectionChangedAction.Reset
                ? this.container.Children.OfType<ListViewItem>().Select(i => i.DataItem).ToList()
                : e.OldItems?.Cast<object?>().ToList() ?? new List<object?>();
            this.RefreshItem(-1, -1, true);
            foreach (var entry in removed)
                this.ItemDisappearing?.Invoke(this, new ItemDisappearingEventArgs(entry));
        }
    }
}

namespace Syncfusion.Maui.ListView.Helpers
{
    /// <summary>
    /// Gives access to the inner parts of a list view.
    /// </summary>
    public static class SfListViewHelper
    {
        /// <summary>Gets the container of the list's item views.</summary>
        public static VisualContainer GetVisualContainer(this SfListView listView)
        {
            return listView.VisualContainer;
        }
    }
}

namespace Syncfusion.Maui.GridCommon.ScrollAxis
{
    /// <summary>A scroll axis of a list: its scroll bar.</summary>
    public class ScrollAxisBase
    {
        /// <summary>Gets the scroll bar of the axis.</summary>
        public ScrollInfo ScrollBar { get; } = new ScrollInfo();
    }

    /// <summary>The state of a scroll bar.</summary>
    public class ScrollInfo
    {
        /// <summary>Gets the scroll offset.</summary>
        public double Value { get; internal set; }

        internal bool IsScrolling { get; set; }
    }
}
