// Stand-in for MAUI (Microsoft.Maui.Controls): Layout, the stack layouts, ContentView and TemplatedView, with their plain measure/arrange.
using System.Collections;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// A view that holds and places child views.
    /// </summary>
    public abstract class Layout : View, IList<IView>, ICrossPlatformLayout
    {
        /// <summary>The bindable property of <see cref="Padding"/>.</summary>
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Layout), Thickness.Zero,
            propertyChanged: (b, o, n) => ((Layout)b).InvalidateMeasure());

        readonly List<IView> children = new();

        /// <summary>Gets the children.</summary>
        public IList<IView> Children => this;

        /// <summary>Gets or sets the padding.</summary>
        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty)!;
            set => SetValue(PaddingProperty, value);
        }

        /// <summary>Gets the count of children.</summary>
        public int Count => children.Count;

        /// <summary>Gets false.</summary>
        public bool IsReadOnly => false;

        /// <summary>Gets or replaces a child.</summary>
        public IView this[int index]
        {
            get => children[index];
            set
            {
                IView old = children[index];
                if (ReferenceEquals(old, value))
                    return;
                RemoveAt(index);
                Insert(index, value);
            }
        }

        /// <summary>Adds a child.</summary>
        public void Add(IView child)
        {
            ArgumentNullException.ThrowIfNull(child);
            Insert(children.Count, child);
        }

        /// <summary>Inserts a child.</summary>
        public void Insert(int index, IView child)
        {
            ArgumentNullException.ThrowIfNull(child);
            children.Insert(index, child);
            if (child is Element element)
                InsertLogicalChild(index, element);
            InvalidateMeasure();
        }

        /// <summary>Removes a child.</summary>
        public bool Remove(IView child)
        {
            int index = children.IndexOf(child);
            if (index < 0)
                return false;
            RemoveAt(index);
            return true;
        }

        /// <summary>Removes the child at an index.</summary>
        public void RemoveAt(int index)
        {
            IView child = children[index];
            children.RemoveAt(index);
            if (child is Element element)
                RemoveLogicalChild(element);
            InvalidateMeasure();
        }

        /// <summary>Removes every child.</summary>
        public void Clear()
        {
            for (int i = children.Count - 1; i >= 0; i--)
                RemoveAt(i);
        }

        /// <summary>Gets whether a view is a child.</summary>
        public bool Contains(IView item) => children.Contains(item);

        /// <summary>Gets the index of a child.</summary>
        public int IndexOf(IView item) => children.IndexOf(item);

        /// <summary>Copies the children.</summary>
        public void CopyTo(IView[] array, int arrayIndex) => children.CopyTo(array, arrayIndex);

        /// <inheritdoc/>
        public IEnumerator<IView> GetEnumerator() => children.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <inheritdoc/>
        public Size CrossPlatformMeasure(double widthConstraint, double heightConstraint)
        {
            Thickness p = Padding;
            Size content = MeasureChildren(Math.Max(0, widthConstraint - p.HorizontalThickness), Math.Max(0, heightConstraint - p.VerticalThickness));
            return new Size(content.Width + p.HorizontalThickness, content.Height + p.VerticalThickness);
        }

        /// <inheritdoc/>
        public Size CrossPlatformArrange(Rect bounds)
        {
            Thickness p = Padding;
            ArrangeChildren(new Rect(bounds.X + p.Left, bounds.Y + p.Top, Math.Max(0, bounds.Width - p.HorizontalThickness), Math.Max(0, bounds.Height - p.VerticalThickness)));
            return bounds.Size;
        }

        /// <summary>Measures the children inside the padding.</summary>
        internal abstract Size MeasureChildren(double widthConstraint, double heightConstraint);

        /// <summary>Arranges the children inside the padding.</summary>
        internal abstract void ArrangeChildren(Rect bounds);

        internal IEnumerable<VisualElement> VisibleChildren => children.OfType<VisualElement>().Where(c => c.IsVisible);
    }

    /// <summary>
    /// The base of the stack layouts.
    /// </summary>
    public abstract class StackBase : Layout
    {
        /// <summary>The bindable property of <see cref="Spacing"/>.</summary>
        public static readonly BindableProperty SpacingProperty = BindableProperty.Create(nameof(Spacing), typeof(double), typeof(StackBase), 0d,
            propertyChanged: (b, o, n) => ((StackBase)b).InvalidateMeasure());

        /// <summary>Gets or sets the space between children.</summary>
        public double Spacing
        {
            get => (double)GetValue(SpacingProperty)!;
            set => SetValue(SpacingProperty, value);
        }

        internal abstract StackOrientation StackDirection { get; }

        internal override Size MeasureChildren(double widthConstraint, double heightConstraint)
        {
            bool vertical = StackDirection == StackOrientation.Vertical;
            double along = 0, across = 0;
            int count = 0;
            foreach (VisualElement child in VisibleChildren)
            {
                Size s = vertical ? child.Measure(widthConstraint, double.PositiveInfinity) : child.Measure(double.PositiveInfinity, heightConstraint);
                along += vertical ? s.Height : s.Width;
                across = Math.Max(across, vertical ? s.Width : s.Height);
                count++;
            }

            along += Math.Max(0, count - 1) * Spacing;
            return vertical ? new Size(across, along) : new Size(along, across);
        }

        internal override void ArrangeChildren(Rect bounds)
        {
            bool vertical = StackDirection == StackOrientation.Vertical;
            bool rtl = !vertical && FlowDirection == FlowDirection.RightToLeft;
            double pos = 0;
            foreach (VisualElement child in VisibleChildren)
            {
                Size s = child.DesiredSize;
                if (vertical)
                    child.Arrange(new Rect(bounds.X, bounds.Y + pos, bounds.Width, s.Height));
                else if (rtl)
                    child.Arrange(new Rect(bounds.Right - pos - s.Width, bounds.Y, s.Width, bounds.Height));
                else
                    child.Arrange(new Rect(bounds.X + pos, bounds.Y, s.Width, bounds.Height));
                pos += (vertical ? s.Height : s.Width) + Spacing;
            }
        }
    }

    /// <summary>
    /// A stack of children in a chosen direction.
    /// </summary>
    public class StackLayout : StackBase
    {
        /// <summary>The bindable property of <see cref="Orientation"/>.</summary>
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(StackLayout), StackOrientation.Vertical,
            propertyChanged: (b, o, n) => ((StackLayout)b).InvalidateMeasure());

        /// <summary>Gets or sets the direction.</summary>
        public StackOrientation Orientation
        {
            get => (StackOrientation)GetValue(OrientationProperty)!;
            set => SetValue(OrientationProperty, value);
        }

        internal override StackOrientation StackDirection => Orientation;
    }

    /// <summary>
    /// A horizontal stack.
    /// </summary>
    public class HorizontalStackLayout : StackBase
    {
        internal override StackOrientation StackDirection => StackOrientation.Horizontal;
    }

    /// <summary>
    /// A vertical stack.
    /// </summary>
    public class VerticalStackLayout : StackBase
    {
        internal override StackOrientation StackDirection => StackOrientation.Vertical;
    }

    /// <summary>
    /// A view whose content can be templated.
    /// </summary>
    public class TemplatedView : View
    {
    }

    /// <summary>
    /// A view with a single content view.
    /// </summary>
    public class ContentView : TemplatedView, ICrossPlatformLayout
    {
        /// <summary>The bindable property of <see cref="Content"/>.</summary>
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentView), null,
            propertyChanged: (b, o, n) => ((ContentView)b).OnContentChanged(o as View, n as View));

        /// <summary>The bindable property of <see cref="Padding"/>.</summary>
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(ContentView), Thickness.Zero,
            propertyChanged: (b, o, n) => ((ContentView)b).InvalidateMeasure());

        /// <summary>Gets or sets the content.</summary>
        public View? Content
        {
            get => (View?)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        /// <summary>Gets or sets the padding.</summary>
        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty)!;
            set => SetValue(PaddingProperty, value);
        }

        /// <inheritdoc/>
        public Size CrossPlatformMeasure(double widthConstraint, double heightConstraint)
            => SingleContent.Measure(Content, Padding, widthConstraint, heightConstraint);

        /// <inheritdoc/>
        public Size CrossPlatformArrange(Rect bounds) => SingleContent.Arrange(Content, Padding, bounds);

        void OnContentChanged(View? oldContent, View? newContent)
        {
            if (oldContent != null)
                RemoveLogicalChild(oldContent);
            if (newContent != null)
                AddLogicalChild(newContent);
            InvalidateMeasure();
        }
    }

    /// <summary>
    /// Measure and arrange of a single content view inside a padding.
    /// </summary>
    static class SingleContent
    {
        internal static Size Measure(VisualElement? content, Thickness padding, double widthConstraint, double heightConstraint)
        {
            Size s = content == null ? Size.Zero
                : content.Measure(Math.Max(0, widthConstraint - padding.HorizontalThickness), Math.Max(0, heightConstraint - padding.VerticalThickness));
            return new Size(s.Width + padding.HorizontalThickness, s.Height + padding.VerticalThickness);
        }

        internal static Size Arrange(VisualElement? content, Thickness padding, Rect bounds)
        {
            content?.Arrange(new Rect(bounds.X + padding.Left, bounds.Y + padding.Top,
                Math.Max(0, bounds.Width - padding.HorizontalThickness), Math.Max(0, bounds.Height - padding.VerticalThickness)));
            return bounds.Size;
        }
    }
}
