// Stand-in for Syncfusion.Maui.Core.Annotations (AnnotationContainer, AnnotationCanvas and their event args).
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.Core.Annotations
{
    /// <summary>Arguments naming an annotation view.</summary>
    public class AnnotationViewEventArgs : EventArgs
    {
        internal AnnotationViewEventArgs(InteractiveGraphicsView? annotationView)
        {
            this.AnnotationView = annotationView;
        }

        /// <summary>Gets the annotation view.</summary>
        public InteractiveGraphicsView? AnnotationView { get; }
    }

    /// <summary>Arguments of a move or resize of an annotation view: its layout bounds before and after.</summary>
    public class AnnotationViewEditedEventArgs : AnnotationViewEventArgs
    {
        internal AnnotationViewEditedEventArgs(InteractiveGraphicsView annotationView, object oldValue, object newValue)
            : base(annotationView)
        {
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        /// <summary>Gets the bounds (a Rect) before the change.</summary>
        public object OldValue { get; }

        /// <summary>Gets the bounds (a Rect) after the change.</summary>
        public object NewValue { get; }
    }

    /// <summary>Arguments of an erase: the inks that changed and their strokes (in page units) before and after.</summary>
    public class InkErasedEventArgs : EventArgs
    {
        internal InkErasedEventArgs(List<InkDrawableView> erasedInkViews, List<List<List<float>>> oldValue, List<List<List<float>>> newValue)
        {
            this.ErasedInkViews = erasedInkViews;
            this.OldValue = oldValue;
            this.NewValue = newValue;
        }

        /// <summary>Gets the ink views that were erased.</summary>
        public List<InkDrawableView> ErasedInkViews { get; }

        /// <summary>Gets the strokes of each view before the erase.</summary>
        public List<List<List<float>>> OldValue { get; }

        /// <summary>Gets the strokes of each view after the erase.</summary>
        public List<List<List<float>>> NewValue { get; }
    }

    /// <summary>
    /// The base of the canvases that draw a new annotation over the page; touch on it reaches <see cref="OnTouch"/>.
    /// </summary>
    public abstract class AnnotationCanvas : SfView, ITouchListener
    {
        /// <summary>Receives the touch on the canvas (points relative to the canvas, in screen units).</summary>
        public virtual void OnTouch(PointerEventArgs e)
        {
        }
    }

    /// <summary>
    /// Holds the annotation views of a page (at their AbsoluteLayout bounds, in unzoomed page units). A tap selects
    /// the topmost view under it; touch moves or resizes (by its corners) the selected view; in eraser mode touch
    /// erases ink. Touch and tap points arrive zoomed, so they are divided by <see cref="ZoomFactor"/>.
    /// </summary>
    public class AnnotationContainer : SfView, ITouchListener, ITapGestureListener
    {
        enum DragMode
        {
            None,
            Move,
            ResizeTopLeft,
            ResizeTopRight,
            ResizeBottomLeft,
            ResizeBottomRight,
        }

        DragMode dragMode;
        PointF dragStart;
        Rect dragStartBounds;
        RectF dragStartVisual;
        bool dragMoved;
        readonly List<InkDrawableView> erasedViews = new();
        readonly List<List<List<float>>> erasedOldValues = new();

        /// <summary>Raised when a view is added by drawing.</summary>
        public event EventHandler<AnnotationViewEventArgs>? AnnotationViewAdded;

        /// <summary>Raised when a view is selected.</summary>
        public event EventHandler<AnnotationViewEventArgs>? AnnotationViewSelected;

        /// <summary>Raised when a view is deselected.</summary>
        public event EventHandler<AnnotationViewEventArgs>? AnnotationViewDeselected;

        /// <summary>Raised when a view was moved or resized by touch.</summary>
        public event EventHandler<AnnotationViewEditedEventArgs>? AnnotationViewEdited;

        /// <summary>Raised when ink was erased.</summary>
        public event EventHandler<InkErasedEventArgs>? InkErased;

        /// <summary>Raised when a drag of the selected view begins.</summary>
        public event EventHandler<PointerEventArgs>? AnnotationDragBegan;

        /// <summary>Raised when a drag of the selected view ends.</summary>
        public event EventHandler<PointerEventArgs>? AnnotationDragEnded;

        /// <summary>Gets the selected view.</summary>
        public InteractiveGraphicsView? SelectedAnnotationView { get; private set; }

        /// <summary>Gets the eraser pointer while erasing.</summary>
        public InkEraserView? InkEraserView { get; private set; }

        /// <summary>Gets or sets whether a new annotation is being drawn (no selection then).</summary>
        public bool IsDrawingModeOn { get; set; }

        /// <summary>Gets whether a zoom is in progress (touch is ignored then).</summary>
        internal virtual bool IsZooming => false;

        /// <summary>Gets the multiplier from page units to container units.</summary>
        internal virtual double PageSizeMultiplier => 1;

        /// <summary>Gets whether the selected view may be moved.</summary>
        internal virtual bool CanMoveSelectedAnnotation => true;

        /// <summary>Gets whether the selected view may be resized.</summary>
        internal virtual bool CanResizeSelectedAnnotation => true;

        /// <summary>Gets the zoom factor of the page.</summary>
        internal virtual float ZoomFactor => 1;

        /// <summary>Gets the largest size of an annotation.</summary>
        internal virtual Size AnnotationMaxSize => new Size(double.PositiveInfinity, double.PositiveInfinity);

        /// <summary>Gets the smallest size of an annotation.</summary>
        internal virtual Size AnnotationMinimumSize => new Size(1, 1);

        /// <summary>Gets whether only a stylus may erase.</summary>
        internal virtual bool IsStylusMode => false;

        /// <summary>Gets the width to height ratio kept while resizing (1 keeps none).</summary>
        internal virtual float SelectedAnnotationAspectRatio => 1;

        /// <summary>Selects the view, deselecting the previous one, and raises AnnotationViewSelected (by tap or by code alike, as deselection does).</summary>
        public void Select(InteractiveGraphicsView view, bool raiseEvent)
        {
            if (this.SelectedAnnotationView == view)
                return;
            if (this.SelectedAnnotationView != null)
                this.Deselect(this.SelectedAnnotationView);
            this.SelectedAnnotationView = view;
            view.IsSelected = true;
            view.InvalidateDrawable();
            this.AnnotationViewSelected?.Invoke(this, new AnnotationViewEventArgs(view));
        }

        /// <summary>Deselects the view and raises AnnotationViewDeselected.</summary>
        public void Deselect(InteractiveGraphicsView view)
        {
            view.IsSelected = false;
            view.InvalidateDrawable();
            if (this.SelectedAnnotationView == view)
                this.SelectedAnnotationView = null;
            this.AnnotationViewDeselected?.Invoke(this, new AnnotationViewEventArgs(view));
        }

        /// <summary>Adds the view at the bounds, among the views by its z-order.</summary>
        public void AddAnnotationView(InteractiveGraphicsView view, Rect bounds, int zIndex)
        {
            AbsoluteLayout.SetLayoutBounds(view, bounds);
            this.Children.Insert(this.GetChildIndex(zIndex), view);
        }

        /// <summary>Raises AnnotationViewAdded for the view.</summary>
        public void OnAnnotationViewAdded(InteractiveGraphicsView? view)
        {
            this.AnnotationViewAdded?.Invoke(this, new AnnotationViewEventArgs(view));
        }

        /// <summary>Gets the index at which a view of the z-order goes: after the views of lower or equal z-order.</summary>
        public int GetChildIndex(int zOrder)
        {
            int index = 0;
            for (int i = 0; i < this.Children.Count; i++)
            {
                if (this.Children[i] is InteractiveGraphicsView view && view is not Annotations.InkEraserView && view.OriginalZIndex <= zOrder)
                    index = i + 1;
            }

            return index;
        }

        /// <summary>Gets the area the view covers in the container (its bounds times its scale).</summary>
        public Rect GetAnnotationBounds(InteractiveGraphicsView view)
        {
            var bounds = LayoutBounds(view);
            double scale = view.Scale == 0 ? 1 : view.Scale;
            return new Rect(bounds.X, bounds.Y, bounds.Width * scale, bounds.Height * scale);
        }

        /// <summary>Gets the area covered by a view kept at one size on screen (bounds divided by the zoom).</summary>
        public Rect GetUnscalableStickyAnnotationBounds(Rect bounds)
        {
            return new Rect(bounds.X, bounds.Y, bounds.Width / this.ZoomFactor, bounds.Height / this.ZoomFactor);
        }

        /// <summary>Gets the area covered by a view drawn at the zoom (bounds divided by the zoom when above 1).</summary>
        public Rect GetUnscalableBounds(Rect bounds)
        {
            double zoom = Math.Max(1, this.ZoomFactor);
            return new Rect(bounds.X, bounds.Y, bounds.Width / zoom, bounds.Height / zoom);
        }

        /// <summary>Shows the eraser pointer of the thickness.</summary>
        public void AddInkEraserView(float thickness)
        {
            this.RemoveInkEraserView();
            this.InkEraserView = new InkEraserView(thickness) { IsVisible = false, InputTransparent = true };
            AbsoluteLayout.SetLayoutBounds(this.InkEraserView, new Rect(0, 0, thickness, thickness));
            this.Children.Add(this.InkEraserView);
        }

        /// <summary>Removes the eraser pointer.</summary>
        public void RemoveInkEraserView()
        {
            if (this.InkEraserView != null)
                this.Children.Remove(this.InkEraserView);
            this.InkEraserView = null;
        }

        /// <summary>
        /// Erases the ink of the view around the point (container units) and returns its strokes in page units.
        /// </summary>
        public List<List<float>> EraseInkPoints(PointF point, InkDrawableView view, float thickness)
        {
            view.Erase(point, thickness / 2);
            return this.ToPageUnits(view);
        }

        /// <summary>Handles a tap: hands it to <see cref="OnTapToSelect"/>.</summary>
        public void OnTap(TapEventArgs e)
        {
            this.OnTapToSelect(e);
        }

        /// <summary>
        /// Selects the topmost view under the tap (or deselects when none); returns whether one was selected.
        /// </summary>
        internal virtual bool OnTapToSelect(TapEventArgs e)
        {
            if (this.IsDrawingModeOn || this.InkEraserView != null)
                return false;
            var point = new Point(e.TapPoint.X / this.ZoomFactor, e.TapPoint.Y / this.ZoomFactor);
            for (int i = this.Children.Count - 1; i >= 0; i--)
            {
                if (this.Children[i] is InteractiveGraphicsView view && view is not Annotations.InkEraserView && view.IsVisible && this.CanSelectAnnotationOnTap(view, point))
                {
                    this.Select(view, true);
                    return true;
                }
            }

            if (this.SelectedAnnotationView != null)
                this.Deselect(this.SelectedAnnotationView);
            return false;
        }

        /// <summary>Gets whether a tap at the point (container units) selects the view.</summary>
        internal virtual bool CanSelectAnnotationOnTap(IView view, Point tapPoint)
        {
            return view is InteractiveGraphicsView graphicsView && this.GetAnnotationBounds(graphicsView).Contains(tapPoint);
        }

        /// <summary>Gets the area of the selected view.</summary>
        internal virtual RectF GetSelectedAnnotationBounds()
        {
            return this.SelectedAnnotationView == null ? default : (RectF)this.GetAnnotationBounds(this.SelectedAnnotationView);
        }

        /// <summary>Gets whether the ink view may be erased.</summary>
        internal virtual bool CanEraseInkView(InteractiveGraphicsView interactiveGraphicsView)
        {
            return true;
        }

        /// <summary>Handles touch: erases ink in eraser mode, else moves or resizes the selected view.</summary>
        public virtual void OnTouch(PointerEventArgs e)
        {
            if (this.IsZooming)
                return;
            var point = new PointF((float)(e.TouchPoint.X / this.ZoomFactor), (float)(e.TouchPoint.Y / this.ZoomFactor));
            if (this.InkEraserView != null)
            {
                if (!this.IsStylusMode || e.PointerDeviceType == PointerDeviceType.Stylus)
                    this.Erase(e.Action, point);
                return;
            }

            if (!this.IsDrawingModeOn)
                this.Drag(e, point);
        }

        void Erase(PointerActions action, PointF point)
        {
            var eraser = this.InkEraserView!;
            float thickness = eraser.Thickness;
            if (action is PointerActions.Pressed or PointerActions.Moved)
            {
                AbsoluteLayout.SetLayoutBounds(eraser, new Rect(point.X - (thickness / 2), point.Y - (thickness / 2), thickness, thickness));
                eraser.IsVisible = true;
                foreach (var view in this.Children.OfType<InkDrawableView>().ToList())
                {
                    if (!view.IsVisible || !this.CanEraseInkView(view))
                        continue;
                    var old = this.ToPageUnits(view);
                    if (view.Erase(point, thickness / 2) && !this.erasedViews.Contains(view))
                    {
                        this.erasedViews.Add(view);
                        this.erasedOldValues.Add(old);
                    }
                }

                return;
            }

            eraser.IsVisible = false;
            if (this.erasedViews.Count > 0)
            {
                var views = this.erasedViews.ToList();
                var oldValues = this.erasedOldValues.ToList();
                this.erasedViews.Clear();
                this.erasedOldValues.Clear();
                this.InkErased?.Invoke(this, new InkErasedEventArgs(views, oldValues, views.Select(this.ToPageUnits).ToList()));
            }
        }

        void Drag(PointerEventArgs e, PointF point)
        {
            var view = this.SelectedAnnotationView;
            switch (e.Action)
            {
                case PointerActions.Pressed when view != null:
                    this.dragMode = this.HitTest(point);
                    if (this.dragMode == DragMode.None)
                        return;
                    this.dragStart = point;
                    this.dragStartBounds = LayoutBounds(view);
                    this.dragStartVisual = this.GetAnnotationBounds(view);
                    this.dragMoved = false;
                    this.AnnotationDragBegan?.Invoke(this, e);
                    break;
                case PointerActions.Moved when view != null && this.dragMode != DragMode.None:
                    var visual = this.GetDraggedRect(point.X - this.dragStart.X, point.Y - this.dragStart.Y);
                    var current = this.GetAnnotationBounds(view);
                    if (visual == (RectF)current)
                        return;
                    if (view is ShapeDrawableView shape)
                    {
                        if (this.dragMode == DragMode.Move)
                            shape.OffsetPoints(visual.X - (float)current.X, visual.Y - (float)current.Y);
                        else
                            shape.MapPoints((RectF)current, visual);
                    }

                    double scale = view.Scale == 0 ? 1 : view.Scale;
                    AbsoluteLayout.SetLayoutBounds(view, new Rect(visual.X, visual.Y, visual.Width / scale, visual.Height / scale));
                    this.dragMoved = true;
                    view.InvalidateDrawable();
                    break;
                case PointerActions.Released or PointerActions.Cancelled when view != null && this.dragMode != DragMode.None:
                    this.dragMode = DragMode.None;
                    if (this.dragMoved)
                        this.AnnotationViewEdited?.Invoke(this, new AnnotationViewEditedEventArgs(view, this.dragStartBounds, LayoutBounds(view)));
                    this.AnnotationDragEnded?.Invoke(this, e);
                    break;
            }
        }

        DragMode HitTest(PointF point)
        {
            var rect = this.GetSelectedAnnotationBounds();
            if (this.CanResizeSelectedAnnotation && this.SelectedAnnotationView != null)
            {
                float reach = this.SelectedAnnotationView.BubbleSize / this.ZoomFactor;
                if (point.Distance(new PointF(rect.Left, rect.Top)) <= reach)
                    return DragMode.ResizeTopLeft;
                if (point.Distance(new PointF(rect.Right, rect.Top)) <= reach)
                    return DragMode.ResizeTopRight;
                if (point.Distance(new PointF(rect.Left, rect.Bottom)) <= reach)
                    return DragMode.ResizeBottomLeft;
                if (point.Distance(new PointF(rect.Right, rect.Bottom)) <= reach)
                    return DragMode.ResizeBottomRight;
            }

            return this.CanMoveSelectedAnnotation && rect.Contains(point) ? DragMode.Move : DragMode.None;
        }

        RectF GetDraggedRect(float dx, float dy)
        {
            var start = this.dragStartVisual;
            if (this.dragMode == DragMode.Move)
            {
                float x = start.X + dx, y = start.Y + dy;
                if (this.Width > 0 && this.Height > 0)
                {
                    x = Math.Clamp(x, 0, Math.Max(0, (float)this.Width - start.Width));
                    y = Math.Clamp(y, 0, Math.Max(0, (float)this.Height - start.Height));
                }

                return new RectF(x, y, start.Width, start.Height);
            }

            bool left = this.dragMode is DragMode.ResizeTopLeft or DragMode.ResizeBottomLeft;
            bool top = this.dragMode is DragMode.ResizeTopLeft or DragMode.ResizeTopRight;
            var min = this.AnnotationMinimumSize;
            var max = this.AnnotationMaxSize;
            float width = (float)Math.Clamp(start.Width + (left ? -dx : dx), min.Width, Math.Max(min.Width, max.Width));
            float height = (float)Math.Clamp(start.Height + (top ? -dy : dy), min.Height, Math.Max(min.Height, max.Height));
            float ratio = this.SelectedAnnotationAspectRatio;
            if (ratio > 0 && ratio != 1)
                height = width / ratio;
            return new RectF(left ? start.Right - width : start.X, top ? start.Bottom - height : start.Y, width, height);
        }

        List<List<float>> ToPageUnits(InkDrawableView view)
        {
            float multiplier = (float)this.PageSizeMultiplier;
            return view.PointsCollection.Select(stroke => stroke.Select(value => value / multiplier).ToList()).ToList();
        }

        static Rect LayoutBounds(View view)
        {
            return view.IsSet(AbsoluteLayout.LayoutBoundsProperty) ? AbsoluteLayout.GetLayoutBounds(view) : view.Bounds;
        }
    }
}
