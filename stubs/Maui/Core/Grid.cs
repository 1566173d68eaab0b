// Stand-in for MAUI (Microsoft.Maui.Controls, Microsoft.Maui.Layouts): Grid with row/column definitions and AbsoluteLayout, with their plain measure/arrange.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Layouts
{
    /// <summary>
    /// Which parts of an <see cref="Controls.AbsoluteLayout"/> bound are proportional.
    /// </summary>
    [Flags]
    public enum AbsoluteLayoutFlags
    {
        /// <summary>All values are absolute.</summary>
        None = 0,
        /// <summary>X is proportional.</summary>
        XProportional = 1,
        /// <summary>Y is proportional.</summary>
        YProportional = 2,
        /// <summary>Width is proportional.</summary>
        WidthProportional = 4,
        /// <summary>Height is proportional.</summary>
        HeightProportional = 8,
        /// <summary>X and Y are proportional.</summary>
        PositionProportional = XProportional | YProportional,
        /// <summary>Width and height are proportional.</summary>
        SizeProportional = WidthProportional | HeightProportional,
        /// <summary>All values are proportional.</summary>
        All = PositionProportional | SizeProportional,
    }
}

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// A row of a <see cref="Grid"/>.
    /// </summary>
    public sealed class RowDefinition : BindableObject
    {
        /// <summary>The bindable property of <see cref="Height"/>.</summary>
        public static readonly BindableProperty HeightProperty = BindableProperty.Create(nameof(Height), typeof(GridLength), typeof(RowDefinition), GridLength.Star,
            propertyChanged: (b, o, n) => ((RowDefinition)b).SizeChanged?.Invoke(b, EventArgs.Empty));

        /// <summary>Gets or sets the height.</summary>
        public GridLength Height
        {
            get => (GridLength)GetValue(HeightProperty)!;
            set => SetValue(HeightProperty, value);
        }

        internal event EventHandler? SizeChanged;
    }

    /// <summary>
    /// A column of a <see cref="Grid"/>.
    /// </summary>
    public sealed class ColumnDefinition : BindableObject
    {
        /// <summary>The bindable property of <see cref="Width"/>.</summary>
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(GridLength), typeof(ColumnDefinition), GridLength.Star,
            propertyChanged: (b, o, n) => ((ColumnDefinition)b).SizeChanged?.Invoke(b, EventArgs.Empty));

        /// <summary>Gets or sets the width.</summary>
        public GridLength Width
        {
            get => (GridLength)GetValue(WidthProperty)!;
            set => SetValue(WidthProperty, value);
        }

        internal event EventHandler? SizeChanged;
    }

    /// <summary>
    /// The rows of a grid.
    /// </summary>
    public sealed class RowDefinitionCollection : ObservableCollection<RowDefinition>
    {
    }

    /// <summary>
    /// The columns of a grid.
    /// </summary>
    public sealed class ColumnDefinitionCollection : ObservableCollection<ColumnDefinition>
    {
    }

    /// <summary>
    /// A layout of rows and columns.
    /// </summary>
    public class Grid : Layout
    {
        /// <summary>Releases the grid: its children are removed and its handler disconnected.</summary>
        public void Dispose()
        {
            Children.Clear();
            Handler?.DisconnectHandler();
        }

        #region Bindable properties

        /// <summary>The attached row index.</summary>
        public static readonly BindableProperty RowProperty = Attached("Row", 0, v => (int)v >= 0);

        /// <summary>The attached row span.</summary>
        public static readonly BindableProperty RowSpanProperty = Attached("RowSpan", 1, v => (int)v >= 1);

        /// <summary>The attached column index.</summary>
        public static readonly BindableProperty ColumnProperty = Attached("Column", 0, v => (int)v >= 0);

        /// <summary>The attached column span.</summary>
        public static readonly BindableProperty ColumnSpanProperty = Attached("ColumnSpan", 1, v => (int)v >= 1);

        /// <summary>The bindable property of <see cref="RowSpacing"/>.</summary>
        public static readonly BindableProperty RowSpacingProperty = BindableProperty.Create(nameof(RowSpacing), typeof(double), typeof(Grid), 0d,
            propertyChanged: (b, o, n) => ((Grid)b).InvalidateMeasure());

        /// <summary>The bindable property of <see cref="RowDefinitions"/>.</summary>
        public static readonly BindableProperty RowDefinitionsProperty = BindableProperty.Create(nameof(RowDefinitions), typeof(RowDefinitionCollection), typeof(Grid), null,
            propertyChanged: (b, o, n) => ((Grid)b).OnDefinitionsChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged),
            defaultValueCreator: b => ((Grid)b).Watch(new RowDefinitionCollection()));

        /// <summary>The bindable property of <see cref="ColumnDefinitions"/>.</summary>
        public static readonly BindableProperty ColumnDefinitionsProperty = BindableProperty.Create(nameof(ColumnDefinitions), typeof(ColumnDefinitionCollection), typeof(Grid), null,
            propertyChanged: (b, o, n) => ((Grid)b).OnDefinitionsChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged),
            defaultValueCreator: b => ((Grid)b).Watch(new ColumnDefinitionCollection()));

        #endregion

        /// <summary>Gets or sets the rows.</summary>
        public RowDefinitionCollection RowDefinitions
        {
            get => (RowDefinitionCollection)GetValue(RowDefinitionsProperty)!;
            set => SetValue(RowDefinitionsProperty, value);
        }

        /// <summary>Gets or sets the columns.</summary>
        public ColumnDefinitionCollection ColumnDefinitions
        {
            get => (ColumnDefinitionCollection)GetValue(ColumnDefinitionsProperty)!;
            set => SetValue(ColumnDefinitionsProperty, value);
        }

        /// <summary>Gets or sets the space between rows.</summary>
        public double RowSpacing
        {
            get => (double)GetValue(RowSpacingProperty)!;
            set => SetValue(RowSpacingProperty, value);
        }

        /// <summary>Gets the row of a view.</summary>
        public static int GetRow(BindableObject bindable) => (int)bindable.GetValue(RowProperty)!;

        /// <summary>Sets the row of a view.</summary>
        public static void SetRow(BindableObject bindable, int value) => bindable.SetValue(RowProperty, value);

        /// <summary>Gets the row span of a view.</summary>
        public static int GetRowSpan(BindableObject bindable) => (int)bindable.GetValue(RowSpanProperty)!;

        /// <summary>Sets the row span of a view.</summary>
        public static void SetRowSpan(BindableObject bindable, int value) => bindable.SetValue(RowSpanProperty, value);

        /// <summary>Gets the column of a view.</summary>
        public static int GetColumn(BindableObject bindable) => (int)bindable.GetValue(ColumnProperty)!;

        /// <summary>Sets the column of a view.</summary>
        public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);

        /// <summary>Gets the column span of a view.</summary>
        public static int GetColumnSpan(BindableObject bindable) => (int)bindable.GetValue(ColumnSpanProperty)!;

        /// <summary>Sets the column span of a view.</summary>
        public static void SetColumnSpan(BindableObject bindable, int value) => bindable.SetValue(ColumnSpanProperty, value);

        /// <summary>Adds a view in a cell.</summary>
        public void Add(IView view, int column, int row)
        {
            if (view is BindableObject b)
            {
                SetColumn(b, column);
                SetRow(b, row);
            }

            Add(view);
        }

        /// <summary>Adds a row.</summary>
        public void AddRowDefinition(RowDefinition gridRowDefinition) => RowDefinitions.Add(gridRowDefinition);

        #region Layout

        sealed class Cell
        {
            public VisualElement View = null!;
            public int Row, Column, RowSpan, ColumnSpan;
        }

        double[] rowSizes = Array.Empty<double>();
        double[] columnSizes = Array.Empty<double>();

        internal override Size MeasureChildren(double widthConstraint, double heightConstraint)
        {
            List<Cell> cells = Cells(out GridLength[] rows, out GridLength[] columns);
            bool fillW = !double.IsInfinity(widthConstraint) && (HorizontalOptions.Alignment == LayoutAlignment.Fill || WidthRequest >= 0);
            bool fillH = !double.IsInfinity(heightConstraint) && (VerticalOptions.Alignment == LayoutAlignment.Fill || HeightRequest >= 0);
            Solve(cells, rows, columns, widthConstraint, heightConstraint, fillW, fillH, true);
            // In this stub, columns are measured (here) and placed (in ArrangeChildren) with a
            // spacing of 0, so adjacent columns touch and only RowSpacing adds gaps; MAUI's Grid
            // also has a ColumnSpacing property that adds space between columns, which this stub
            // does not have.
            return new Size(Total(columnSizes, 0), Total(rowSizes, RowSpacing));
        }

        internal override void ArrangeChildren(Rect bounds)
        {
            List<Cell> cells = Cells(out GridLength[] rows, out GridLength[] columns);
            Solve(cells, rows, columns, bounds.Width, bounds.Height, true, true, false);
            bool rtl = FlowDirection == FlowDirection.RightToLeft;
            foreach (Cell c in cells)
            {
                double x = Offset(columnSizes, 0, c.Column), y = Offset(rowSizes, RowSpacing, c.Row);
                double w = Span(columnSizes, 0, c.Column, c.ColumnSpan), h = Span(rowSizes, RowSpacing, c.Row, c.RowSpan);
                if (rtl)
                    x = bounds.Width - x - w;
                c.View.Arrange(new Rect(bounds.X + x, bounds.Y + y, w, h));
            }
        }

        List<Cell> Cells(out GridLength[] rows, out GridLength[] columns)
        {
            rows = RowDefinitions.Count == 0 ? new[] { GridLength.Star } : RowDefinitions.Select(r => r.Height).ToArray();
            columns = ColumnDefinitions.Count == 0 ? new[] { GridLength.Star } : ColumnDefinitions.Select(c => c.Width).ToArray();
            List<Cell> cells = new();
            foreach (VisualElement child in VisibleChildren)
            {
                int row = Math.Min(GetRow(child), rows.Length - 1), column = Math.Min(GetColumn(child), columns.Length - 1);
                cells.Add(new Cell
                {
                    View = child,
                    Row = row,
                    Column = column,
                    RowSpan = Math.Max(1, Math.Min(GetRowSpan(child), rows.Length - row)),
                    ColumnSpan = Math.Max(1, Math.Min(GetColumnSpan(child), columns.Length - column)),
                });
            }

            return cells;
        }

        void Solve(List<Cell> cells, GridLength[] rows, GridLength[] columns, double width, double height, bool fillW, bool fillH, bool measure)
        {
            columnSizes = columns.Select(c => c.IsAbsolute ? c.Value : 0).ToArray();
            rowSizes = rows.Select(r => r.IsAbsolute ? r.Value : 0).ToArray();

            // Children measured unconstrained in auto/star tracks to size the auto tracks (and the stars when they do not fill).
            foreach (Cell c in cells)
            {
                double cw = AllAbsolute(columns, c.Column, c.ColumnSpan) ? Span(columnSizes, 0, c.Column, c.ColumnSpan) : width;
                double ch = AllAbsolute(rows, c.Row, c.RowSpan) ? Span(rowSizes, RowSpacing, c.Row, c.RowSpan) : height;
                if (measure)
                    c.View.Measure(cw, ch);
            }

            Grow(cells, columns, columnSizes, 0, c => (c.Column, c.ColumnSpan), s => s.Width);
            Grow(cells, rows, rowSizes, RowSpacing, c => (c.Row, c.RowSpan), s => s.Height);
            Stars(cells, columns, columnSizes, 0, width, fillW, c => (c.Column, c.ColumnSpan), s => s.Width);

            // Re-measure with the known column widths so that heights follow wrapping content.
            if (measure)
            {
                foreach (Cell c in cells)
                {
                    double ch = AllAbsolute(rows, c.Row, c.RowSpan) ? Span(rowSizes, RowSpacing, c.Row, c.RowSpan) : height;
                    c.View.Measure(Span(columnSizes, 0, c.Column, c.ColumnSpan), ch);
                }

                for (int i = 0; i < rows.Length; i++)
                    rowSizes[i] = rows[i].IsAbsolute ? rows[i].Value : 0;
                Grow(cells, rows, rowSizes, RowSpacing, c => (c.Row, c.RowSpan), s => s.Height);
            }

            Stars(cells, rows, rowSizes, RowSpacing, height, fillH, c => (c.Row, c.RowSpan), s => s.Height);

            // As in MAUI, a child in a star row is measured once more in its cell, now that the star rows are sized.
            if (measure)
            {
                foreach (Cell c in cells.Where(c => Enumerable.Range(c.Row, c.RowSpan).Any(i => rows[i].IsStar)))
                    c.View.Measure(Span(columnSizes, 0, c.Column, c.ColumnSpan), Span(rowSizes, RowSpacing, c.Row, c.RowSpan));
            }
        }

        static void Grow(List<Cell> cells, GridLength[] defs, double[] sizes, double spacing, Func<Cell, (int Start, int Span)> pick, Func<Size, double> length)
        {
            foreach (Cell c in cells.OrderBy(c => pick(c).Span))
            {
                (int start, int span) = pick(c);
                if (Enumerable.Range(start, span).Any(i => defs[i].IsStar))
                    continue;
                double need = length(c.View.DesiredSize) - Span(sizes, spacing, start, span);
                if (need <= 0)
                    continue;
                int last = Enumerable.Range(start, span).LastOrDefault(i => defs[i].IsAuto, -1);
                if (last >= 0)
                    sizes[last] += need;
            }
        }

        static void Stars(List<Cell> cells, GridLength[] defs, double[] sizes, double spacing, double available, bool fill, Func<Cell, (int Start, int Span)> pick, Func<Size, double> length)
        {
            double weight = defs.Where(d => d.IsStar).Sum(d => d.Value);
            if (weight <= 0)
                return;
            double fixedSize = Total(sizes, spacing);
            double unit;
            if (fill && !double.IsInfinity(available))
                unit = Math.Max(0, available - fixedSize) / weight;
            else
            {
                unit = 0;
                foreach (Cell c in cells)
                {
                    (int start, int span) = pick(c);
                    double w = Enumerable.Range(start, span).Where(i => defs[i].IsStar).Sum(i => defs[i].Value);
                    if (w <= 0)
                        continue;
                    double need = length(c.View.DesiredSize) - Span(sizes, spacing, start, span);
                    unit = Math.Max(unit, need / w);
                }

                if (!double.IsInfinity(available))
                    unit = Math.Min(unit, Math.Max(0, available - fixedSize) / weight);
            }

            for (int i = 0; i < defs.Length; i++)
            {
                if (defs[i].IsStar)
                    sizes[i] = unit * defs[i].Value;
            }
        }

        static bool AllAbsolute(GridLength[] defs, int start, int span) => Enumerable.Range(start, span).All(i => defs[i].IsAbsolute);

        static double Total(double[] sizes, double spacing) => sizes.Sum() + Math.Max(0, sizes.Length - 1) * spacing;

        static double Offset(double[] sizes, double spacing, int index) => sizes.Take(index).Sum() + index * spacing;

        static double Span(double[] sizes, double spacing, int start, int span) => sizes.Skip(start).Take(span).Sum() + (span - 1) * spacing;

        T Watch<T>(T collection) where T : INotifyCollectionChanged
        {
            OnDefinitionsChanged(null, collection);
            return collection;
        }

        void OnDefinitionsChanged(INotifyCollectionChanged? oldValue, INotifyCollectionChanged? newValue)
        {
            if (oldValue != null)
                oldValue.CollectionChanged -= OnDefinitionCollectionChanged;
            if (newValue != null)
            {
                newValue.CollectionChanged += OnDefinitionCollectionChanged;
                foreach (object d in (System.Collections.IEnumerable)newValue)
                    WatchDefinition(d, true);
            }

            InvalidateMeasure();
        }

        void OnDefinitionCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (object d in e.OldItems ?? Array.Empty<object>())
                WatchDefinition(d, false);
            foreach (object d in e.NewItems ?? Array.Empty<object>())
                WatchDefinition(d, true);
            InvalidateMeasure();
        }

        void WatchDefinition(object definition, bool add)
        {
            if (definition is RowDefinition r)
            {
                r.SizeChanged -= OnDefinitionSizeChanged;
                if (add)
                    r.SizeChanged += OnDefinitionSizeChanged;
            }
            else if (definition is ColumnDefinition c)
            {
                c.SizeChanged -= OnDefinitionSizeChanged;
                if (add)
                    c.SizeChanged += OnDefinitionSizeChanged;
            }
        }

        void OnDefinitionSizeChanged(object? sender, EventArgs e) => InvalidateMeasure();

        static BindableProperty Attached(string name, int defaultValue, Func<object, bool> validate)
            => BindableProperty.CreateAttached(name, typeof(int), typeof(Grid), defaultValue, validateValue: (b, v) => validate(v),
                propertyChanged: (b, o, n) => (b as VisualElement)?.InvalidateMeasure());

        #endregion
    }

    /// <summary>
    /// Grid helpers on views.
    /// </summary>
    public static class GridExtensions
    {
        /// <summary>Sets the grid column of a view.</summary>
        public static void SetColumn(this BindableObject view, int column) => Grid.SetColumn(view, column);
    }

    /// <summary>
    /// A layout that places children at given bounds, absolute or proportional.
    /// </summary>
    public class AbsoluteLayout : Layout
    {
        /// <summary>The size that means "the child's own size".</summary>
        public const double AutoSize = -1;

        /// <summary>The attached bounds of a child.</summary>
        public static readonly BindableProperty LayoutBoundsProperty = BindableProperty.CreateAttached("LayoutBounds", typeof(Rect), typeof(AbsoluteLayout), new Rect(0, 0, AutoSize, AutoSize),
            propertyChanged: (b, o, n) => (b as VisualElement)?.InvalidateMeasure());

        /// <summary>The attached flags of a child.</summary>
        public static readonly BindableProperty LayoutFlagsProperty = BindableProperty.CreateAttached("LayoutFlags", typeof(AbsoluteLayoutFlags), typeof(AbsoluteLayout), AbsoluteLayoutFlags.None,
            propertyChanged: (b, o, n) => (b as VisualElement)?.InvalidateMeasure());

        /// <summary>Gets the bounds of a child.</summary>
        public static Rect GetLayoutBounds(BindableObject bindable) => (Rect)bindable.GetValue(LayoutBoundsProperty)!;

        /// <summary>Sets the bounds of a child.</summary>
        public static void SetLayoutBounds(BindableObject bindable, Rect bounds) => bindable.SetValue(LayoutBoundsProperty, bounds);

        /// <summary>Gets the flags of a child.</summary>
        public static AbsoluteLayoutFlags GetLayoutFlags(BindableObject bindable) => (AbsoluteLayoutFlags)bindable.GetValue(LayoutFlagsProperty)!;

        /// <summary>Sets the flags of a child.</summary>
        public static void SetLayoutFlags(BindableObject bindable, AbsoluteLayoutFlags flags) => bindable.SetValue(LayoutFlagsProperty, flags);

        internal override Size MeasureChildren(double widthConstraint, double heightConstraint)
        {
            double width = 0, height = 0;
            foreach (VisualElement child in VisibleChildren)
            {
                Rect b = GetLayoutBounds(child);
                AbsoluteLayoutFlags f = GetLayoutFlags(child);
                bool pw = f.HasFlag(AbsoluteLayoutFlags.WidthProportional), ph = f.HasFlag(AbsoluteLayoutFlags.HeightProportional);
                double cw = b.Width < 0 ? double.PositiveInfinity : pw ? b.Width * widthConstraint : b.Width;
                double ch = b.Height < 0 ? double.PositiveInfinity : ph ? b.Height * heightConstraint : b.Height;
                Size s = child.Measure(cw, ch);
                if (!pw && !f.HasFlag(AbsoluteLayoutFlags.XProportional))
                    width = Math.Max(width, b.X + (b.Width < 0 ? s.Width : b.Width));
                if (!ph && !f.HasFlag(AbsoluteLayoutFlags.YProportional))
                    height = Math.Max(height, b.Y + (b.Height < 0 ? s.Height : b.Height));
            }

            return new Size(width, height);
        }

        internal override void ArrangeChildren(Rect bounds)
        {
            foreach (VisualElement child in VisibleChildren)
            {
                Rect b = GetLayoutBounds(child);
                AbsoluteLayoutFlags f = GetLayoutFlags(child);
                double w = f.HasFlag(AbsoluteLayoutFlags.WidthProportional) ? b.Width * bounds.Width : b.Width < 0 ? child.DesiredSize.Width : b.Width;
                double h = f.HasFlag(AbsoluteLayoutFlags.HeightProportional) ? b.Height * bounds.Height : b.Height < 0 ? child.DesiredSize.Height : b.Height;
                double x = f.HasFlag(AbsoluteLayoutFlags.XProportional) ? (bounds.Width - w) * b.X : b.X;
                double y = f.HasFlag(AbsoluteLayoutFlags.YProportional) ? (bounds.Height - h) * b.Y : b.Y;
                child.Arrange(new Rect(bounds.X + x, bounds.Y + y, w, h));
            }
        }
    }
}
