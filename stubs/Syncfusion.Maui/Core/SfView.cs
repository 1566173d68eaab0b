// Stand-in for Syncfusion.Maui.Core (SfView): a view that holds children, draws through OnDraw and takes host input.
using Microsoft.Maui.StandIn;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.Core
{
    /// <summary>
    /// Says whether OnDraw paints below or above the children.
    /// </summary>
    public enum DrawingOrder
    {
        /// <summary>Drawn below the children.</summary>
        BelowContent,

        /// <summary>Drawn above the children.</summary>
        AboveContent,
    }

    /// <summary>
    /// A view with children (placed at their AbsoluteLayout bounds when set, else over the whole view),
    /// a drawing hook and the touch, gesture and keyboard listeners of the view and its descendants.
    /// </summary>
    public class SfView : View, ICrossPlatformLayout, IList<IView>, IHostInputTarget
    {
        readonly List<IView> children = new();
        Thickness padding;
        bool drawQueued;
        bool drawPending;

        /// <summary>
        /// Gets the children.
        /// </summary>
        public IList<IView> Children => this;

        /// <summary>
        /// Gets or sets whether the drawing is below or above the children.
        /// </summary>
        public DrawingOrder DrawingOrder { get; set; }

        /// <summary>
        /// Gets or sets the space kept inside the view's edges.
        /// </summary>
        public Thickness Padding
        {
            get => this.padding;
            set
            {
                this.padding = value;
                this.InvalidateMeasure();
            }
        }

        /// <summary>Gets the count of children.</summary>
        public int Count => this.children.Count;

        /// <summary>Gets false.</summary>
        public bool IsReadOnly => false;

        /// <summary>Gets or replaces a child.</summary>
        public IView this[int index]
        {
            get => this.children[index];
            set
            {
                this.RemoveAt(index);
                this.Insert(index, value);
            }
        }

        /// <summary>Adds a child.</summary>
        public void Add(IView item)
        {
            this.Insert(this.children.Count, item);
        }

        /// <summary>Inserts a child.</summary>
        public void Insert(int index, IView item)
        {
            ArgumentNullException.ThrowIfNull(item);
            this.children.Insert(index, item);
            if (item is Element element)
                this.InsertLogicalChild(index, element);
            this.InvalidateMeasure();
        }

        /// <summary>Removes a child.</summary>
        public bool Remove(IView item)
        {
            int index = this.children.IndexOf(item);
            if (index < 0)
                return false;
            this.RemoveAt(index);
            return true;
        }

        /// <summary>Removes the child at the index.</summary>
        public void RemoveAt(int index)
        {
            var item = this.children[index];
            this.children.RemoveAt(index);
            if (item is Element element)
                this.RemoveLogicalChild(element);
            this.InvalidateMeasure();
        }

        /// <summary>Removes every child.</summary>
        public void Clear()
        {
            for (int i = this.children.Count - 1; i >= 0; i--)
                this.RemoveAt(i);
        }

        /// <summary>Gets whether the view is a child.</summary>
        public bool Contains(IView item) => this.children.Contains(item);

        /// <summary>Gets the index of a child.</summary>
        public int IndexOf(IView item) => this.children.IndexOf(item);

        /// <inheritdoc/>
        public void CopyTo(IView[] array, int arrayIndex) => this.children.CopyTo(array, arrayIndex);

        /// <inheritdoc/>
        public IEnumerator<IView> GetEnumerator() => this.children.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.GetEnumerator();

        /// <summary>
        /// Asks for the view to be drawn again.
        /// </summary>
        public void InvalidateDrawable()
        {
            if (this.Handler == null || this.Width <= 0 || this.Height <= 0)
            {
                this.drawPending = true;
                return;
            }

            if (this.drawQueued)
                return;
            this.drawQueued = true;
            if (!this.Dispatcher.Dispatch(this.Draw))
                this.Draw();
        }

        /// <inheritdoc/>
        public Size CrossPlatformMeasure(double widthConstraint, double heightConstraint)
        {
            var size = this.MeasureContent(Math.Max(0, widthConstraint - this.padding.HorizontalThickness), Math.Max(0, heightConstraint - this.padding.VerticalThickness));
            return new Size(size.Width + this.padding.HorizontalThickness, size.Height + this.padding.VerticalThickness);
        }

        /// <inheritdoc/>
        public Size CrossPlatformArrange(Rect bounds)
        {
            this.ArrangeContent(new Rect(bounds.X + this.padding.Left, bounds.Y + this.padding.Top,
                Math.Max(0, bounds.Width - this.padding.HorizontalThickness), Math.Max(0, bounds.Height - this.padding.VerticalThickness)));
            return bounds.Size;
        }

        /// <summary>
        /// Measures the children; the view wants the room its children take.
        /// </summary>
        protected virtual Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            double width = 0, height = 0;
            foreach (var child in this.children)
            {
                var size = child.Measure(widthConstraint, heightConstraint);
                var bounds = ChildBounds(child, size, new Rect(0, 0, double.IsInfinity(widthConstraint) ? size.Width : widthConstraint, double.IsInfinity(heightConstraint) ? size.Height : heightConstraint));
                width = Math.Max(width, bounds.Right);
                height = Math.Max(height, bounds.Bottom);
            }

            return new Size(Math.Min(width, widthConstraint), Math.Min(height, heightConstraint));
        }

        /// <summary>
        /// Places each child at its AbsoluteLayout bounds when they are set, else over the whole view.
        /// </summary>
        protected virtual Size ArrangeContent(Rect bounds)
        {
            foreach (var child in this.children)
                child.Arrange(ChildBounds(child, child.DesiredSize, bounds));
            return bounds.Size;
        }

        /// <summary>
        /// Draws the view; the stand-in hands a recording canvas that shows nothing.
        /// </summary>
        protected virtual void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
        }

        /// <summary>
        /// Gives the accessibility nodes of the view.
        /// </summary>
        protected virtual List<Syncfusion.Maui.Graphics.Internals.SemanticsNode> GetSemanticsNodesCore(double width, double height)
        {
            return new List<Syncfusion.Maui.Graphics.Internals.SemanticsNode>();
        }

        /// <inheritdoc/>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            this.InvalidateDrawable();
        }

        /// <inheritdoc/>
        protected override void OnHandlerChanged()
        {
            base.OnHandlerChanged();
            if (this.drawPending)
                this.InvalidateDrawable();
        }

        /// <summary>
        /// Handles input that reached this view at <paramref name="point"/> (relative to the view, in screen units).
        /// </summary>
        internal virtual bool OnInput(HostInput input, Point point)
        {
            return TouchListenerExtension.Notify(this, input, point);
        }

        bool IHostInputTarget.OnHostInput(HostInput input)
        {
            return InputRouter.Route(this, input);
        }

        static Rect ChildBounds(IView child, Size desired, Rect bounds)
        {
            if (child is BindableObject bindable && bindable.IsSet(AbsoluteLayout.LayoutBoundsProperty))
            {
                var rect = AbsoluteLayout.GetLayoutBounds(bindable);
                return new Rect(bounds.X + rect.X, bounds.Y + rect.Y, rect.Width < 0 ? desired.Width : rect.Width, rect.Height < 0 ? desired.Height : rect.Height);
            }

            return bounds;
        }

        void Draw()
        {
            this.drawQueued = false;
            this.drawPending = false;
            if (this.Width <= 0 || this.Height <= 0)
                return;
            var rect = new RectF(0, 0, (float)this.Width, (float)this.Height);
            this.OnDraw(new MeasuringCanvas(rect.X, rect.Y, rect.Width, rect.Height), rect);
        }

        /// <summary>
        /// The recording canvas handed to OnDraw; it renders nothing, so it measures a string by an estimate from the font size and the string's length.
        /// </summary>
        sealed class MeasuringCanvas : PictureCanvas, ICanvas
        {
            internal MeasuringCanvas(float x, float y, float width, float height)
                : base(x, y, width, height)
            {
            }

            /// <inheritdoc/>
            public new SizeF GetStringSize(string value, IFont font, float fontSize)
            {
                var lines = (value ?? string.Empty).Split('\n');
                return new SizeF(lines.Max(line => line.Length) * fontSize * 0.55f, lines.Length * fontSize * 1.2f);
            }

            /// <inheritdoc/>
            public new SizeF GetStringSize(string value, IFont font, float fontSize, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment)
                => this.GetStringSize(value, font, fontSize);
        }
    }
}
