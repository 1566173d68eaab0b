// Stand-in for Syncfusion.Maui.TabView (SfTabView, SfTabItem, TabItemCollection and their event args).
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Maui.StandIn;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.TabView
{
    /// <summary>How wide the selection indicator is.</summary>
    public enum IndicatorWidthMode
    {
        /// <summary>As wide as the header text.</summary>
        Fit,

        /// <summary>As wide as the tab.</summary>
        Stretch,
    }

    /// <summary>Arguments of a tab selection change.</summary>
    public class TabSelectionChangedEventArgs : EventArgs
    {
        internal TabSelectionChangedEventArgs(int newIndex)
        {
            this.NewIndex = newIndex;
        }

        /// <summary>Gets the selected index.</summary>
        public int NewIndex { get; }
    }

    /// <summary>The tabs of a tab view.</summary>
    public class TabItemCollection : ObservableCollection<SfTabItem>
    {
    }

    /// <summary>
    /// A tab: its header (this view, in the tab bar) and its content. It goes to the visual state "Selected"
    /// or "Normal"; a tap on it selects it.
    /// </summary>
    public class SfTabItem : View, IHostInputTarget
    {
        /// <summary>Identifies the <see cref="TextColor"/> property.</summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SfTabItem), Colors.Black);

        View? content;

        /// <summary>Gets or sets the content shown while the tab is selected.</summary>
        public View? Content
        {
            get => this.content;
            set
            {
                this.content = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>Gets or sets the header text.</summary>
        public string? Header { get; set; }

        /// <summary>Gets or sets the header font family.</summary>
        public string? FontFamily { get; set; }

        /// <summary>Gets or sets the header font size.</summary>
        public double FontSize { get; set; } = 14;

        /// <summary>Gets or sets the header text colour.</summary>
        public Color TextColor
        {
            get => (Color)this.GetValue(TextColorProperty);
            set => this.SetValue(TextColorProperty, value);
        }

        internal bool IsSelected { get; set; }

        bool IHostInputTarget.OnHostInput(HostInput input)
        {
            if (input.Kind != HostInputKind.Tap || this.Parent is not SfTabView tabView)
                return false;
            tabView.SelectedIndex = tabView.Items.IndexOf(this);
            return true;
        }
    }

    /// <summary>
    /// Shows a tab bar (TabBarHeight high, the tabs side by side) and the selected tab's content below it.
    /// Tapping a tab selects it and raises SelectionChanged.
    /// </summary>
    public class SfTabView : SfView
    {
        /// <summary>Identifies the <see cref="SelectedIndex"/> property.</summary>
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfTabView), 0,
            propertyChanged: (bindable, oldValue, newValue) => ((SfTabView)bindable).OnSelectedIndexChanged((int)oldValue, (int)newValue));

        TabItemCollection items = new();

        /// <summary>Initializes a new instance.</summary>
        public SfTabView()
        {
            this.items.CollectionChanged += this.OnItemsChanged;
        }

        /// <summary>Raised when another tab is selected.</summary>
        public event EventHandler<TabSelectionChangedEventArgs>? SelectionChanged;

        /// <summary>Gets or sets the tabs.</summary>
        public TabItemCollection Items
        {
            get => this.items;
            set
            {
                this.items.CollectionChanged -= this.OnItemsChanged;
                foreach (var item in this.items)
                    item.PropertyChanged -= this.OnItemPropertyChanged;
                this.items = value ?? new TabItemCollection();
                this.items.CollectionChanged += this.OnItemsChanged;
                foreach (var item in this.items)
                    item.PropertyChanged += this.OnItemPropertyChanged;
                this.Rebuild();
            }
        }

        /// <summary>Gets or sets the data the tabs stand for.</summary>
        public IList? ItemsSource { get; set; }

        /// <summary>Gets or sets the index of the selected tab.</summary>
        public int SelectedIndex
        {
            get => (int)this.GetValue(SelectedIndexProperty);
            set => this.SetValue(SelectedIndexProperty, value);
        }

        /// <summary>Gets or sets whether swiping changes the tab.</summary>
        public bool EnableSwiping { get; set; } = true;

        /// <summary>Gets or sets the header text alignment.</summary>
        public TextAlignment HeaderHorizontalTextAlignment { get; set; }

        /// <summary>Gets or sets the width of the selection indicator.</summary>
        public IndicatorWidthMode IndicatorWidthMode { get; set; }

        /// <summary>Gets or sets the height of the tab bar.</summary>
        public double TabBarHeight { get; set; } = 48;

        /// <summary>Unhooks the tabs and removes them.</summary>
        public void Dispose()
        {
            this.items.CollectionChanged -= this.OnItemsChanged;
            foreach (var item in this.items)
                item.PropertyChanged -= this.OnItemPropertyChanged;
            this.Clear();
        }

        internal override bool OnInput(HostInput input, Point point)
        {
            bool handled = base.OnInput(input, point);
            if (input.Kind == HostInputKind.Tap && point.Y <= this.TabBarHeight && this.items.Count > 0 && this.Width > 0)
            {
                this.SelectedIndex = Math.Min(this.items.Count - 1, (int)(point.X / (this.Width / this.items.Count)));
                return true;
            }

            return handled;
        }

        void OnItemsChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var item in e.OldItems?.OfType<SfTabItem>() ?? Enumerable.Empty<SfTabItem>())
                item.PropertyChanged -= this.OnItemPropertyChanged;
            foreach (var item in e.NewItems?.OfType<SfTabItem>() ?? Enumerable.Empty<SfTabItem>())
                item.PropertyChanged += this.OnItemPropertyChanged;
            this.Rebuild();
        }

        void OnItemPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SfTabItem.Content))
                this.Rebuild();
        }

        void OnSelectedIndexChanged(int oldIndex, int newIndex)
        {
            this.Rebuild();
            this.SelectionChanged?.Invoke(this, new TabSelectionChangedEventArgs(newIndex));
        }

        void Rebuild()
        {
            this.Clear();
            for (int i = 0; i < this.items.Count; i++)
            {
                var item = this.items[i];
                item.IsSelected = i == this.SelectedIndex;
                VisualStateManager.GoToState(item, item.IsSelected ? "Selected" : "Normal");
                this.Add(item);
                if (item.IsSelected && item.Content != null)
                    this.Add(item.Content);
            }
        }

        /// <summary>Measures the selected content below the tab bar.</summary>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            var content = this.SelectedContent();
            var size = content?.Measure(widthConstraint, Math.Max(0, heightConstraint - this.TabBarHeight)) ?? Size.Zero;
            return new Size(double.IsInfinity(widthConstraint) ? size.Width : widthConstraint,
                double.IsInfinity(heightConstraint) ? size.Height + this.TabBarHeight : heightConstraint);
        }

        /// <summary>Places the tabs side by side in the bar and the selected content below.</summary>
        protected override Size ArrangeContent(Rect bounds)
        {
            double width = this.items.Count == 0 ? 0 : bounds.Width / this.items.Count;
            for (int i = 0; i < this.items.Count; i++)
            {
                ((IView)this.items[i]).Measure(width, this.TabBarHeight);
                ((IView)this.items[i]).Arrange(new Rect(bounds.X + (i * width), bounds.Y, width, this.TabBarHeight));
            }

            this.SelectedContent()?.Arrange(new Rect(bounds.X, bounds.Y + this.TabBarHeight, bounds.Width, Math.Max(0, bounds.Height - this.TabBarHeight)));
            return bounds.Size;
        }

        IView? SelectedContent()
        {
            return this.Children.FirstOrDefault(child => child is not SfTabItem);
        }
    }
}
