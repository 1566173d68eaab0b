using Syncfusion.Maui.Core.Annotations;
using Syncfusion.Maui.Core.Internals;
using PointerEventArgs = Syncfusion.Maui.Core.Internals.PointerEventArgs;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// The canvas laid over a page in ink mode: it draws the strokes made by touch and turns each finished stroke into an ink annotation,
    /// or adds it to the ink of the current session when strokes are aggregated.
    /// </summary>
    internal class InkCanvasExt : AnnotationCanvas
    {
        private readonly AnnotationSettings settings;
        private readonly InkDrawableView inkView;
        private InkAnnotation? currentInk;

        /// <summary>
        /// Initializes a new instance of the <see cref="InkCanvasExt"/> class.
        /// </summary>
        /// <param name="settings">The annotation settings that give the ink defaults.</param>
        /// <param name="initialAnnotation">The unconfirmed ink of the page that new strokes join, if any.</param>
        internal InkCanvasExt(AnnotationSettings settings, InkAnnotation? initialAnnotation)
        {
            this.settings = settings;
            currentInk = initialAnnotation;
            inkView = new InkDrawableView((float)(settings.Ink.BorderWidth * AnnotationConstants.PageSizeMultiplier), settings.Ink.Opacity, settings.Ink.Color) { InputTransparent = true };
            inkView.StrokeCompleted += OnStrokeCompleted;
            Children.Add(inkView);
        }

        /// <summary>
        /// Occurs when a drawn stroke has become an ink annotation that the page must add.
        /// </summary>
        internal event EventHandler<AnnotationEventArgs>? AnnotationDrawingCompleted;

        /// <summary>
        /// Forgets the ink of the current session, so the next stroke starts a new annotation.
        /// </summary>
        internal void Reset()
        {
            currentInk = null;
            inkView.SetPointsCollection(new List<List<float>>());
        }

        /// <inheritdoc/>
        public override void OnTouch(PointerEventArgs e)
        {
            if (settings.Ink.TouchScreenInputMode == TouchScreenInputMode.Stylus && e.PointerDeviceType != PointerDeviceType.Stylus)
                return;
            double zoom = AnnotationConstants.ZoomFactor <= 0 ? 1 : AnnotationConstants.ZoomFactor;
            inkView.ProcessTouch(e.Action, new PointF((float)(e.TouchPoint.X / zoom), (float)(e.TouchPoint.Y / zoom)));
        }

        private void OnStrokeCompleted(object? sender, EventArgs e)
        {
            if (inkView.PointsCollection.Count == 0)
                return;
            float multiplier = (float)AnnotationConstants.PageSizeMultiplier;
            var stroke = inkView.PointsCollection[inkView.PointsCollection.Count - 1].Select(value => value / multiplier).ToList();
            inkView.SetPointsCollection(new List<List<float>>());
            bool aggregate = settings.Ink.AggregateInkStrokes;
            if (aggregate && currentInk?.PointsCollection != null)
            {
                var points = new List<List<float>>(currentInk.PointsCollection) { stroke };
                currentInk.PointsCollection = points;
                return;
            }

            var ink = new InkAnnotation(new List<List<float>> { stroke }, settings.Ink.BorderWidth, aggregate ? InkState.Wet : InkState.Dry);
            ink.SetColor(settings.Ink.Color);
            ink.SetOpacity(settings.Ink.Opacity);
            ink.Author = settings.Author;
            if (aggregate)
                currentInk = ink;
            AnnotationDrawingCompleted?.Invoke(this, new AnnotationEventArgs(ink));
        }
    }

    /// <summary>
    /// The canvas laid over a page in a shape mode: it draws the shape dragged by touch and turns it into a shape annotation when done.
    /// A polyline or polygon takes one point per press and is finished by pressing again on its last point.
    /// </summary>
    internal class ShapeCanvasExt : AnnotationCanvas
    {
        /// <summary>The distance within which a press on the last point finishes a polyline or polygon.</summary>
        private const float FinishDistance = 10;

        private readonly AnnotationSettings settings;
        private readonly ShapeType shapeType;
        private ShapeDrawableView shapeView;

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeCanvasExt"/> class.
        /// </summary>
        /// <param name="settings">The annotation settings that give the shape defaults.</param>
        /// <param name="shapeType">The shape to draw.</param>
        internal ShapeCanvasExt(AnnotationSettings settings, ShapeType shapeType)
        {
            this.settings = settings;
            this.shapeType = shapeType;
            shapeView = CreateShapeView();
        }

        /// <summary>
        /// Occurs when a drawn shape has become an annotation that the page must add.
        /// </summary>
        internal event EventHandler<AnnotationEventArgs>? AnnotationDrawingCompleted;

        private ShapeAnnotationSettings ShapeSettings => shapeType switch
        {
            ShapeType.Circle => settings.Circle,
            ShapeType.Line => settings.Line,
            ShapeType.Arrow => settings.Arrow,
            ShapeType.Polyline => settings.Polyline,
            ShapeType.Polygon => settings.Polygon,
            _ => settings.Square,
        };

        /// <inheritdoc/>
        public override void OnTouch(PointerEventArgs e)
        {
            double zoom = AnnotationConstants.ZoomFactor <= 0 ? 1 : AnnotationConstants.ZoomFactor;
            var point = new PointF((float)(e.TouchPoint.X / zoom), (float)(e.TouchPoint.Y / zoom));
            shapeView.ProcessTouch(e.Action, point);
            float inflate = shapeView.StrokeThickness;
            var bounds = shapeView.ShapeBounds;
            AbsoluteLayout.SetLayoutBounds(shapeView, new Rect(bounds.X - inflate, bounds.Y - inflate, bounds.Width + (2 * inflate), bounds.Height + (2 * inflate)));
        }

        private ShapeDrawableView CreateShapeView()
        {
            var shape = ShapeSettings;
            var view = new ShapeDrawableView(shapeType, (float)(shape.BorderWidth * AnnotationConstants.PageSizeMultiplier), shape.Opacity, shape.Color, shape.FillColor)
            {
                InputTransparent = true,
                BorderStyle = (Syncfusion.Maui.Core.Annotations.BorderStyle)(int)shape.BorderStyle,
            };
            view.ShapeCompleted += OnShapeCompleted;
            AbsoluteLayout.SetLayoutBounds(view, Rect.Zero);
            Children.Add(view);
            return view;
        }

        private void OnShapeCompleted(object? sender, EventArgs e)
        {
            var shape = ShapeSettings;
            float multiplier = (float)AnnotationConstants.PageSizeMultiplier;
            Annotation? annotation = null;
            if (shapeType is ShapeType.Polyline or ShapeType.Polygon)
            {
                var points = shapeView.PolylinePoints;
                if (points.Count < 3 || points[^1].Distance(points[^2]) > FinishDistance)
                    return;
                var pagePoints = points.Take(points.Count - 1).Select(p => new PointF(p.X / multiplier, p.Y / multiplier)).ToList();
                if (shapeType == ShapeType.Polygon)
                {
                    var polygon = new PolygonAnnotation(pagePoints, shape.BorderWidth);
                    polygon.SetBorderStyleWithoutNotification(shape.BorderStyle);
                    annotation = polygon;
                }
                else
                    annotation = new PolylineAnnotation(pagePoints, shape.BorderWidth);
            }
            else
            {
                var bounds = shapeView.ShapeBounds;
                if (bounds.Width < 1 && bounds.Height < 1)
                {
                    ResetShapeView();
                    return;
                }

                if (shapeType is ShapeType.Line or ShapeType.Arrow)
                {
                    var line = shapeView.LinePoints.Select(value => value / multiplier).ToArray();
                    annotation = new LineAnnotation(line, shape.BorderWidth, shapeType == ShapeType.Arrow ? LineEndingStyle.Open : LineEndingStyle.None);
                }
                else
                {
                    float half = shape.BorderWidth / 2;
                    var rect = new RectF((bounds.X / multiplier) - half, (bounds.Y / multiplier) - half, (bounds.Width / multiplier) + shape.BorderWidth, (bounds.Height / multiplier) + shape.BorderWidth);
                    ShapeAnnotation box = shapeType == ShapeType.Circle ? new CircleAnnotation(rect) : new SquareAnnotation(rect);
                    box.SetThickness(shape.BorderWidth);
                    annotation = box;
                }
            }

            annotation.SetColor(shape.Color);
            annotation.SetFillColor(shape.FillColor);
            annotation.SetOpacity(shape.Opacity);
            annotation.Author = settings.Author;
            ResetShapeView();
            AnnotationDrawingCompleted?.Invoke(this, new AnnotationEventArgs(annotation));
        }

        private void ResetShapeView()
        {
            shapeView.ShapeCompleted -= OnShapeCompleted;
            Children.Remove(shapeView);
            shapeView = CreateShapeView();
        }
    }

    /// <summary>
    /// Represents a view for an annotation that draws a circle on the PDF document.
    /// </summary>
    internal class CircleAnnotationView : ShapeAnnotationView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CircleAnnotationView" /> class.
        /// </summary>
        /// <param name="circleAnnotation">The circle annotation to be displayed.</param>
        /// <param name="annotationSettings">The settings used for the annotation.</param>
        internal CircleAnnotationView(CircleAnnotation circleAnnotation, AnnotationSettings annotationSettings) : base(circleAnnotation, ShapeType.Circle, annotationSettings)
        {
        }
    }
}
