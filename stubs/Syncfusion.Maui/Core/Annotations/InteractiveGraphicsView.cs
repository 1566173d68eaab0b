// Stand-in for Syncfusion.Maui.Core.Annotations (InteractiveGraphicsView, InkDrawableView, ShapeDrawableView, InkEraserView and their enums).
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.Core.Annotations
{
    /// <summary>The shapes a shape view draws.</summary>
    public enum ShapeType
    {
        /// <summary>A rectangle.</summary>
        Rectangle,

        /// <summary>A square (drawn as a rectangle).</summary>
        Square,

        /// <summary>An ellipse.</summary>
        Circle,

        /// <summary>A line.</summary>
        Line,

        /// <summary>A line with an arrow head.</summary>
        Arrow,

        /// <summary>An open chain of lines.</summary>
        Polyline,

        /// <summary>A closed chain of lines.</summary>
        Polygon,
    }

    /// <summary>The border style of a shape.</summary>
    public enum BorderStyle
    {
        /// <summary>A solid border.</summary>
        Solid,

        /// <summary>A cloudy border.</summary>
        Cloudy,
    }

    /// <summary>Which pointers draw ink.</summary>
    public enum TouchScreenInputMode
    {
        /// <summary>Fingers and stylus.</summary>
        FingerAndStylus,

        /// <summary>Only a stylus.</summary>
        Stylus,
    }

    /// <summary>
    /// A drawn annotation view that its container can select, move and resize. Its children are placed at
    /// their AbsoluteLayout bounds.
    /// </summary>
    public class InteractiveGraphicsView : SfView
    {
        /// <summary>Gets whether the view is selected.</summary>
        public bool IsSelected { get; internal set; }

        /// <summary>Gets or sets whether the view keeps scaling with the zoom.</summary>
        public bool CanScaleViewWithZoom { get; set; }

        /// <summary>Gets the size of the selection handles.</summary>
        public float BubbleSize { get; } = 12;

        /// <summary>Gets the colour of the selection border.</summary>
        internal virtual Color SelectorColor => Colors.DodgerBlue;

        /// <summary>Gets the opacity the view is drawn with.</summary>
        internal new virtual float Opacity => (float)base.Opacity;

        /// <summary>Gets the z-order of the view among the annotations.</summary>
        internal virtual int OriginalZIndex => 0;

        /// <summary>Gets the zoom factor the view was made at.</summary>
        internal virtual float OriginalScale => 1;

        /// <summary>Gets the selection rectangle in the view.</summary>
        internal RectF GetSelectionBounds()
        {
            return new RectF(0, 0, (float)this.Width, (float)this.Height);
        }

        /// <inheritdoc/>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            canvas.Alpha = this.Opacity;
        }

        /// <summary>Draws the selection border and its handles.</summary>
        protected virtual void DrawSelectionBorder(ICanvas canvas)
        {
            var rect = this.GetSelectionBounds();
            canvas.Alpha = 1;
            canvas.StrokeColor = this.SelectorColor;
            canvas.StrokeSize = 1;
            canvas.DrawRectangle(rect);
            canvas.FillColor = this.SelectorColor;
            foreach (var point in new[] { new PointF(rect.Left, rect.Top), new PointF(rect.Right, rect.Top), new PointF(rect.Left, rect.Bottom), new PointF(rect.Right, rect.Bottom) })
                canvas.FillEllipse(point.X - (this.BubbleSize / 2), point.Y - (this.BubbleSize / 2), this.BubbleSize, this.BubbleSize);
        }

        /// <summary>
        /// Maps a point of the container (unscaled) into the view, through its position and scale.
        /// </summary>
        internal PointF ToLocal(PointF point)
        {
            float scale = this.Scale == 0 ? 1 : (float)this.Scale;
            return new PointF((point.X - (float)this.X) / scale, (point.Y - (float)this.Y) / scale);
        }
    }

    /// <summary>
    /// Draws ink strokes. Each stroke is a list of x, y pairs in the coordinates of the annotation container.
    /// While drawing, ProcessTouch collects a stroke from the pressed, moved and released points.
    /// </summary>
    public class InkDrawableView : InteractiveGraphicsView
    {
        readonly float thickness;
        readonly float opacity;
        readonly Color color;
        readonly List<List<float>> pointsCollection = new();
        List<float>? currentStroke;

        /// <summary>Initializes a new instance with the stroke thickness, opacity and colour.</summary>
        public InkDrawableView(float thickness, float opacity, Color color)
        {
            this.thickness = thickness;
            this.opacity = opacity;
            this.color = color;
        }

        /// <summary>Raised when a stroke drawn by touch is finished.</summary>
        public event EventHandler<EventArgs>? StrokeCompleted;

        /// <summary>Gets or sets whether the ink is a signature.</summary>
        public bool IsSignature { get; set; }

        /// <summary>Gets the strokes.</summary>
        public IReadOnlyList<List<float>> PointsCollection => this.pointsCollection;

        /// <summary>Gets the stroke colour.</summary>
        internal virtual Color StrokeColor => this.color;

        /// <summary>Gets the stroke thickness.</summary>
        internal virtual float StrokeThickness => this.thickness;

        /// <inheritdoc/>
        internal override float Opacity => this.opacity;

        /// <summary>Replaces the strokes.</summary>
        public void SetPointsCollection(List<List<float>> points)
        {
            this.pointsCollection.Clear();
            foreach (var stroke in points)
                this.pointsCollection.Add(new List<float>(stroke));
            this.InvalidateDrawable();
        }

        /// <summary>
        /// Collects a stroke from touch: a press starts it, moves extend it, a release ends it (and raises
        /// StrokeCompleted), a cancel drops it. The point is taken in container coordinates.
        /// </summary>
        public void ProcessTouch(PointerActions action, PointF point)
        {
            switch (action)
            {
                case PointerActions.Pressed:
                    this.currentStroke = new List<float> { point.X, point.Y };
                    this.pointsCollection.Add(this.currentStroke);
                    break;
                case PointerActions.Moved when this.currentStroke != null:
                    this.currentStroke.Add(point.X);
                    this.currentStroke.Add(point.Y);
                    break;
                case PointerActions.Released when this.currentStroke != null:
                    this.currentStroke.Add(point.X);
                    this.currentStroke.Add(point.Y);
                    this.currentStroke = null;
                    this.StrokeCompleted?.Invoke(this, EventArgs.Empty);
                    break;
                case PointerActions.Cancelled when this.currentStroke != null:
                    this.pointsCollection.Remove(this.currentStroke);
                    this.currentStroke = null;
                    break;
            }

            this.InvalidateDrawable();
        }

        /// <summary>
        /// Removes the points within <paramref name="radius"/> of <paramref name="point"/> (container coordinates),
        /// splitting the strokes they cut; returns whether any point was removed.
        /// </summary>
        internal bool Erase(PointF point, float radius)
        {
            bool erased = false;
            var result = new List<List<float>>();
            foreach (var stroke in this.pointsCollection)
            {
                var part = new List<float>();
                for (int i = 0; i + 1 < stroke.Count; i += 2)
                {
                    if (point.Distance(new PointF(stroke[i], stroke[i + 1])) <= radius)
                    {
                        erased = true;
                        if (part.Count > 0)
                            result.Add(part);
                        part = new List<float>();
                    }
                    else
                    {
                        part.Add(stroke[i]);
                        part.Add(stroke[i + 1]);
                    }
                }

                if (part.Count > 0)
                    result.Add(part);
            }

            if (erased)
                this.SetPointsCollection(result);
            return erased;
        }

        /// <inheritdoc/>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            base.OnDraw(canvas, dirtyRect);
            canvas.StrokeColor = this.StrokeColor;
            canvas.StrokeSize = this.StrokeThickness;
            canvas.StrokeLineCap = LineCap.Round;
            foreach (var stroke in this.pointsCollection)
            {
                var path = new PathF();
                for (int i = 0; i + 1 < stroke.Count; i += 2)
                {
                    var p = this.ToLocal(new PointF(stroke[i], stroke[i + 1]));
                    if (i == 0)
                        path.MoveTo(p);
                    else
                        path.LineTo(p);
                }

                canvas.DrawPath(path);
            }

            if (this.IsSelected)
                this.DrawSelectionBorder(canvas);
        }
    }

    /// <summary>
    /// Draws a shape: a rectangle or ellipse over the view, a line or arrow through LinePoints, a polyline or
    /// polygon through PolylinePoints (container coordinates). While drawing, ProcessTouch builds the shape from a drag.
    /// </summary>
    public class ShapeDrawableView : InteractiveGraphicsView
    {
        readonly float thickness;
        readonly float opacity;
        readonly Color strokeColor;
        readonly Color? fillColor;
        PointF? dragStart;

        /// <summary>Initializes a new instance with the shape, stroke thickness, opacity and colours.</summary>
        public ShapeDrawableView(ShapeType shapeType, float thickness, float opacity, Color strokeColor, Color? fillColor)
        {
            this.ShapeType = shapeType;
            this.thickness = thickness;
            this.opacity = opacity;
            this.strokeColor = strokeColor;
            this.fillColor = fillColor;
        }

        /// <summary>Raised when a shape drawn by touch is finished.</summary>
        public event EventHandler<EventArgs>? ShapeCompleted;

        /// <summary>Gets the shape.</summary>
        public ShapeType ShapeType { get; }

        /// <summary>Gets or sets the line's start and end as x1, y1, x2, y2.</summary>
        public float[] LinePoints { get; set; } = new float[4];

        /// <summary>Gets or sets the points of a polyline or polygon.</summary>
        public List<PointF> PolylinePoints { get; set; } = new();

        /// <summary>Gets or sets the border style.</summary>
        public BorderStyle BorderStyle { get; set; }

        /// <summary>Gets the bounds of the shape drawn by touch, in container coordinates.</summary>
        public RectF ShapeBounds { get; private set; }

        /// <summary>Gets the multiplier from page units to view units.</summary>
        internal virtual float PageMultiplier => 1;

        /// <summary>Gets the stroke colour.</summary>
        internal virtual Color StrokeColor => this.strokeColor;

        /// <summary>Gets the fill colour.</summary>
        internal virtual Color FillColor => this.fillColor ?? Colors.Transparent;

        /// <summary>Gets the stroke thickness.</summary>
        internal virtual float StrokeThickness => this.thickness;

        /// <inheritdoc/>
        internal override float Opacity => this.opacity;

        /// <summary>
        /// Builds the shape from a drag (container coordinates): the press fixes the start, moves update the end
        /// (and ShapeBounds, LinePoints or the last polyline point), the release ends it and raises ShapeCompleted.
        /// For polylines and polygons each press adds a point (a first press released where it began counts once).
        /// </summary>
        public void ProcessTouch(PointerActions action, PointF point)
        {
            bool isPoly = this.ShapeType is ShapeType.Polyline or ShapeType.Polygon;
            switch (action)
            {
                case PointerActions.Pressed:
                    this.dragStart = point;
                    if (isPoly)
                    {
                        if (this.PolylinePoints.Count == 0)
                            this.PolylinePoints.Add(point);
                        this.PolylinePoints.Add(point);
                    }

                    this.Update(point, point);
                    break;
                case PointerActions.Moved when this.dragStart.HasValue:
                    if (isPoly)
                        this.PolylinePoints[^1] = point;
                    this.Update(this.dragStart.Value, point);
                    break;
                case PointerActions.Released when this.dragStart.HasValue:
                    if (isPoly)
                        this.PolylinePoints[^1] = point;
                    if (isPoly && this.PolylinePoints.Count == 2 && this.PolylinePoints[0] == point)
                        this.PolylinePoints.RemoveAt(1);
                    this.Update(this.dragStart.Value, point);
                    this.dragStart = null;
                    this.ShapeCompleted?.Invoke(this, EventArgs.Empty);
                    break;
                case PointerActions.Cancelled:
                    this.dragStart = null;
                    break;
            }

            this.InvalidateDrawable();
        }

        void Update(PointF start, PointF end)
        {
            if (this.ShapeType is ShapeType.Polyline or ShapeType.Polygon)
            {
                float left = this.PolylinePoints.Min(p => p.X), top = this.PolylinePoints.Min(p => p.Y);
                this.ShapeBounds = new RectF(left, top, this.PolylinePoints.Max(p => p.X) - left, this.PolylinePoints.Max(p => p.Y) - top);
                return;
            }

            if (this.ShapeType is ShapeType.Line or ShapeType.Arrow)
                this.LinePoints = new[] { start.X, start.Y, end.X, end.Y };
            this.ShapeBounds = new RectF(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Abs(end.X - start.X), Math.Abs(end.Y - start.Y));
        }

        /// <summary>Moves the line or polyline points by the offset (container coordinates).</summary>
        internal void OffsetPoints(float dx, float dy)
        {
            this.LinePoints = new[] { this.LinePoints[0] + dx, this.LinePoints[1] + dy, this.LinePoints[2] + dx, this.LinePoints[3] + dy };
            this.PolylinePoints = this.PolylinePoints.Select(p => new PointF(p.X + dx, p.Y + dy)).ToList();
        }

        /// <summary>Maps the line or polyline points from one rectangle onto another (container coordinates).</summary>
        internal void MapPoints(RectF from, RectF to)
        {
            float sx = from.Width == 0 ? 1 : to.Width / from.Width, sy = from.Height == 0 ? 1 : to.Height / from.Height;
            PointF Map(float x, float y) => new PointF(to.X + ((x - from.X) * sx), to.Y + ((y - from.Y) * sy));
            var start = Map(this.LinePoints[0], this.LinePoints[1]);
            var end = Map(this.LinePoints[2], this.LinePoints[3]);
            this.LinePoints = new[] { start.X, start.Y, end.X, end.Y };
            this.PolylinePoints = this.PolylinePoints.Select(p => Map(p.X, p.Y)).ToList();
        }

        /// <inheritdoc/>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            base.OnDraw(canvas, dirtyRect);
            canvas.StrokeColor = this.StrokeColor;
            canvas.FillColor = this.FillColor;
            canvas.StrokeSize = this.StrokeThickness;
            float inset = this.StrokeThickness / 2;
            var rect = new RectF(inset, inset, Math.Max(0, dirtyRect.Width - this.StrokeThickness), Math.Max(0, dirtyRect.Height - this.StrokeThickness));
            switch (this.ShapeType)
            {
                case ShapeType.Circle:
                    canvas.FillEllipse(rect);
                    canvas.DrawEllipse(rect);
                    break;
                case ShapeType.Line:
                case ShapeType.Arrow:
                    var start = this.ToLocal(new PointF(this.LinePoints[0], this.LinePoints[1]));
                    var end = this.ToLocal(new PointF(this.LinePoints[2], this.LinePoints[3]));
                    canvas.DrawLine(start, end);
                    break;
                case ShapeType.Polyline:
                case ShapeType.Polygon:
                    var path = new PathF();
                    for (int i = 0; i < this.PolylinePoints.Count; i++)
                    {
                        var p = this.ToLocal(this.PolylinePoints[i]);
                        if (i == 0)
                            path.MoveTo(p);
                        else
                            path.LineTo(p);
                    }

                    if (this.ShapeType == ShapeType.Polygon && path.Count > 1)
                    {
                        path.Close();
                        canvas.FillPath(path);
                    }

                    canvas.DrawPath(path);
                    break;
                default:
                    canvas.FillRectangle(rect);
                    canvas.DrawRectangle(rect);
                    break;
            }

            if (this.IsSelected)
                this.DrawSelectionBorder(canvas);
        }
    }

    /// <summary>
    /// The round pointer shown while erasing ink.
    /// </summary>
    public class InkEraserView : InteractiveGraphicsView
    {
        /// <summary>Initializes a new instance with the eraser's thickness.</summary>
        public InkEraserView(float thickness)
        {
            this.Thickness = thickness;
        }

        /// <summary>Gets or sets the eraser's diameter.</summary>
        public float Thickness { get; set; }

        /// <inheritdoc/>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            canvas.StrokeColor = Colors.Gray;
            canvas.FillColor = Colors.White;
            canvas.FillEllipse(dirtyRect);
            canvas.DrawEllipse(dirtyRect);
        }
    }
}
