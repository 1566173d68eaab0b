using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core.Annotations;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Graphics.Internals;
using PathGeometry = Microsoft.Maui.Controls.Shapes.Path;
using PointerEventArgs = Syncfusion.Maui.Core.Internals.PointerEventArgs;

namespace Syncfusion.Maui.PdfViewer
{
    internal class AnnotationContainerExt : AnnotationContainer, ILongPressGestureListener, IGestureListener, IDoubleTapGestureListener
    {
        // Fields

        private AnnotationMode annotationMode;
        private PageLayoutMode pageLayoutMode;
        private Point longPressedPoint = Point.Zero;
        private AnnotationCanvas? annotationCanvas;
        internal InteractiveGraphicsView? ActiveFreeText = null;
        private ViewportManager? viewportManager;

        // Constructor
        internal AnnotationContainerExt(int pageNumber, AnnotationSettings annotationSettings)
        {
            this.PageNumber = pageNumber;
            this.Settings = annotationSettings;
        }

        // Properties

        internal int PageNumber { get; set; }

        internal AnnotationSettings? Settings { get; private set; }

        internal event EventHandler<TapEventArgs>? Tapped;

        internal event EventHandler<TapEventArgs>? OnTapToAddSignature;

        internal event EventHandler<PointerEventArgs>? Touched;

        internal override bool IsZooming => (Parent as PdfPageView)?.IsZoomStarted ?? false;

        internal override double PageSizeMultiplier
        {
            get { return AnnotationConstants.PageSizeMultiplier; }
        }
        internal override bool CanMoveSelectedAnnotation
        {
            get
            {
                if (this.SelectedAnnotationView is IAnnotationView selectedAnnotationView && selectedAnnotationView.Annotation != null && this.Settings != null)
                {
                    Annotation annotation = selectedAnnotationView.Annotation;
                    if (!(annotation is HighlightAnnotation || annotation is StrikeOutAnnotation || annotation is UnderlineAnnotation || annotation is SquigglyAnnotation))
                    {
                        if (this.Settings.CanEdit(annotation))
                        {
                            if (annotation is InkAnnotation inkAnnotation && inkAnnotation.IsSignature && inkAnnotation.IsFormFieldSignature)
                            {
                                return !inkAnnotation.IsOnReadOnlySignatureField;
                            }
                            else if (annotation is StampAnnotation stampAnnotation && stampAnnotation.IsSignature && stampAnnotation.IsFormFieldSignature)
                            {
                                return !stampAnnotation.IsOnReadOnlySignatureField;
                            }
                            else
                            {
                                return this.Settings.CanEdit(annotation);
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        internal override bool CanResizeSelectedAnnotation
        {
            get
            {
                if (this.SelectedAnnotationView is IAnnotationView selectedAnnotationView && selectedAnnotationView.Annotation != null)
                {
                    Annotation annotation = selectedAnnotationView.Annotation;
                    if (annotation is StickyNoteAnnotation)
                    {
                        return false;
                    }
                    return true;
                }
                return true;
            }
        }
        internal override float ZoomFactor
        {
            get
            {
                return (float)AnnotationConstants.ZoomFactor;
            }
        }
        internal override Size AnnotationMaxSize
        {
            get
            {
                return AnnotationConstants.DefaultMaximumSize;
            }
        }
        internal override Size AnnotationMinimumSize
        {
            get
            {
                if (this.SelectedAnnotationView is IAnnotationView selectedAnnotationView)
                {
                    if (selectedAnnotationView.Annotation != null && this.Settings != null)
                    {
                        Annotation annotation = selectedAnnotationView.Annotation;
                        if (annotation is SquareAnnotation)
                        {
                            return this.Settings.Square.MinimumSize;
                        }
                        else if (annotation is LineAnnotation lineAnnotation)
                        {
                            if (lineAnnotation.LineEndingStyle == LineEndingStyle.None)
                            {
                                return this.Settings.Line.MinimumSize;
                            }
                            return this.Settings.Arrow.MinimumSize;
                        }

                        else if (annotation is CircleAnnotation)
                        {
                            return this.Settings.Circle.MinimumSize;
                        }
                        else if (annotation is InkAnnotation)
                        {
                            return this.Settings.Ink.MinimumSize;
                        }
                        else if (annotation is StampAnnotation)
                        {
                            return this.Settings.Stamp.MinimumSize;
                        }
                    }
                }
                return AnnotationConstants.DefaultMinimumSize;
            }
        }
        internal override bool IsStylusMode
        {
            get
            {
                return this.Settings?.Ink.TouchScreenInputMode == TouchScreenInputMode.Stylus;
            }
        }
        internal override float SelectedAnnotationAspectRatio
        {
            get
            {
                if (this.SelectedAnnotationView is IAnnotationView selectedAnnotationView)
                {
                    if (selectedAnnotationView.Annotation != null && this.Settings != null)
                    {
                        Annotation annotation = selectedAnnotationView.Annotation;
                        if (annotation is StampAnnotation stampAnnotation)
                        {
                            return stampAnnotation.AspectRatio;
                        }
                        else if (annotation is InkAnnotation inkAnnotation && inkAnnotation.IsSignature)
                        {
                            return inkAnnotation.AspectRatio;
                        }
                    }
                }
                return 1.0f;
            }
        }
        internal PageLayoutMode PageLayoutMode
        {
            get
            {
                return this.pageLayoutMode;
            }

            set
            {
                if (this.pageLayoutMode != value)
                {
                    this.pageLayoutMode = value;
                }
            }
        }

        internal bool IsHyperlinkClickHandled { get; private set; }

        // Methods

        internal void AssignViewportManager(ViewportManager viewportManager)
        {
            this.viewportManager = viewportManager;
        }

        private FormWidgetView? GetFormWidgetView(Widget widget)
        {
            FormWidgetView? formItemView = null;
            if (widget.Field is TextFormField)
            {
                formItemView = new TextBoxWidgetView(widget);
            }
            else if (widget.Field is ComboBoxFormField)
            {
                formItemView = new ComboBoxWidgetView(widget);
            }
            else if (widget.Field is RadioButtonFormField)
            {
                if (widget is RadioButtonWidget checkBox)
                    formItemView = new RadioButtonWidgetView(checkBox);
            }
            else if (widget.Field is CheckboxFormField)
            {
                formItemView = new CheckboxWidgetView(widget);
            }
            else if (widget.Field is ListBoxFormField)
            {
                formItemView = new ListBoxWidgetView(widget);
            }
            else if (widget.Field is SignatureFormField)
            {
                formItemView = new SignatureWidgetView(widget);
            }
            else if (widget.Field is ButtonFormField)
            {
                formItemView = new ButtonItemView(widget);
            }
            return formItemView;
        }

        private float GetComboBoxListViewHeight(ComboBoxFormField comboBoxField)
        {
            float itemCount = comboBoxField.Items.Count() * 25;
            if (itemCount > FormConstants.MaxComboBoxListViewHeight)
            {
                itemCount = FormConstants.MaxComboBoxListViewHeight;
            }
            return itemCount;
        }

        private Rect GetComboBoxListViewBounds(FormField field, Rect bounds)
        {
            Rect listViewBounds = Rect.Zero;
            if (field is ComboBoxFormField comboBoxField)
            {
                float height = this.GetComboBoxListViewHeight(comboBoxField);
                listViewBounds = new Rect(bounds.X, bounds.Y + bounds.Height, bounds.Width, height);
                if (this.Parent is PdfPageView pdfPageView)
                {
                    if (pdfPageView.Height - (bounds.Y + bounds.Height) < FormConstants.MiniComboBoxListViewHeight && height >= FormConstants.MiniComboBoxListViewHeight)
                    {
                        listViewBounds = new Rect(bounds.X, bounds.Y - height, bounds.Width, height);
                    }
                }
            }
            return listViewBounds;
        }

        internal void AddFormWidget(Widget widget)
        {
            var formItemView = GetFormWidgetView(widget);

            if (formItemView != null)
            {
                if (this.Children.OfType<FormWidgetView>().Any(child => child.Widget == formItemView.Widget))
                    return;

                double multiplier = AnnotationConstants.PageSizeMultiplier;
                double left = widget.Bounds.X * multiplier;
                double top = widget.Bounds.Y * multiplier;
                double width = widget.Bounds.Width * multiplier;
                double height = widget.Bounds.Height * multiplier;
                var uiBounds = new Rect(left, top, width, height);

                if (formItemView != null)
                {
                    DispatcherUtils.Dispatch(this, () =>
                    {
                        Children.Add(formItemView);
                        Microsoft.Maui.Controls.AbsoluteLayout.SetLayoutBounds(formItemView, uiBounds);
                    });
                }
            }
        }

        internal void AddAnnotation(Annotation annotation)
        {
            Syncfusion.Maui.Core.Annotations.InteractiveGraphicsView? annotationView = null;
            if (annotation is SquareAnnotation square)
            {
                annotationView = new SquareAnnotationView(square, this.Settings!);
            }
            else if (annotation is CircleAnnotation circle)
            {
                annotationView = new CircleAnnotationView(circle, this.Settings!);
            }
            else if (annotation is LineAnnotation lineAnnotation)
            {
                ShapeType shapeType = lineAnnotation.LineEndingStyle == LineEndingStyle.None ? ShapeType.Line : ShapeType.Arrow;
                annotationView = new LineAnnotationView(lineAnnotation, shapeType, this.Settings!);
            }
            else if (annotation is PolylineAnnotation polyline)
            {
                annotationView = new PolylineAnnotationView(polyline, this.Settings!);
            }
            else if (annotation is PolygonAnnotation polygonAnnotation)
            {
                annotationView = new PolygonAnnotationView(polygonAnnotation, this.Settings!);
            }
            else if (annotation is InkAnnotation inkAnnotation)
            {
                annotationView = new InkAnnotationView(inkAnnotation, this.Settings!);
            }
            else if (annotation is StampAnnotation stampAnnotation)
            {
                annotationView = new StampAnnotationView(stampAnnotation, this.Settings!);
            }
            else if (annotation is HighlightAnnotation || annotation is StrikeOutAnnotation || annotation is UnderlineAnnotation || annotation is SquigglyAnnotation)
            {
                annotationView = new TextMarkupAnnotationView(annotation, this.Settings!);
            }
            else if (annotation is StickyNoteAnnotation stickyNoteAnnotation)
            {
                annotationView = new StickyNoteAnnotationView(stickyNoteAnnotation, this.Settings!);
            }
            else if (annotation is FreeTextAnnotation freeTextAnnotation)
            {
                if (this.ActiveFreeText is FreeTextView activeFreeText)
                    this.DisableEditingMode(activeFreeText);

                if (this.viewportManager != null && this.Settings != null)
                    annotationView = new FreeTextAnnotationView(freeTextAnnotation, this.Settings, this.viewportManager);
                this.ActiveFreeText = annotationView;
            }

            if (annotationView != null)
            {
                double factor = AnnotationConstants.PageSizeMultiplier;
                int selectionMargin = AnnotationConstants.SelectionBorderMargin;
                if (annotation != null)
                {
                    Rect boundingBox = annotation.BoundingBox;
                    if (!boundingBox.IsEmpty)
                    {
                        double x, y, width, height;
                        if (annotation is HighlightAnnotation || annotation is StrikeOutAnnotation || annotation is UnderlineAnnotation || annotation is SquigglyAnnotation)
                        {
                            double scaleFactor = 1;
                            if (AnnotationConstants.ZoomFactor > 1)
                            {
                                scaleFactor = AnnotationConstants.ZoomFactor;
                            }

                            selectionMargin = (int)(selectionMargin / scaleFactor);
                            x = boundingBox.X * factor - selectionMargin;
                            y = boundingBox.Y * factor - selectionMargin;
                            if (scaleFactor >= 1 && (annotation is SquigglyAnnotation || annotation is HighlightAnnotation || annotation is UnderlineAnnotation || annotation is StrikeOutAnnotation))
                            {
                                annotationView.Scale = 1 / scaleFactor;
                                width = (boundingBox.Width * factor + (2 * selectionMargin)) * scaleFactor;
                                height = (boundingBox.Height * factor + (2 * selectionMargin)) * scaleFactor;
                            }
                            else
                            {
                                width = boundingBox.Width * factor + (2 * selectionMargin);
                                height = boundingBox.Height * factor + (2 * selectionMargin);
                            }
                        }
                        else
                        {
                            double scaleFactor = 1;
                            if (AnnotationConstants.ZoomFactor > 1)
                            {
                                scaleFactor = AnnotationConstants.ZoomFactor;
                            }
                            double borderWidth = -selectionMargin;

                            if (annotation is InkAnnotation ink)
                                borderWidth = ((ink.BorderWidth / 2.0f) * factor) - selectionMargin;
                            else if (annotation is ShapeAnnotation shapeAnnotation)
                                borderWidth = ((shapeAnnotation.BorderWidth / 2.0f) * factor) - selectionMargin;

                            x = (boundingBox.X * factor) + borderWidth;
                            y = (boundingBox.Y * factor) + borderWidth;
                            if (scaleFactor >= 1 && (annotation is InkAnnotation || annotation is ShapeAnnotation))
                            {
                                annotationView.Scale = 1 / scaleFactor;
                                width = ((boundingBox.Width * factor) - (2 * borderWidth)) * scaleFactor;
                                height = ((boundingBox.Height * factor) - (2 * borderWidth)) * scaleFactor;

                                if (annotation is InkAnnotation inkAnnotation && inkAnnotation.IsSignature)
                                {
                                    inkAnnotation.SetAspectRatio((float)(boundingBox.Width / boundingBox.Height));
                                }
                            }
                            else
                            {
                                width = (boundingBox.Width * factor) - (2 * borderWidth);
                                height = (boundingBox.Height * factor) - (2 * borderWidth);

                                if (annotation is StampAnnotation stamp)
                                {
                                    stamp.SetAspectRatio((float)(boundingBox.Width / boundingBox.Height));
                                }
                            }
                        }
                        var uiBounds = new Rect(x, y, width, height);
                        DispatcherUtils.Dispatch(this, () =>
                        {
                            if (this.annotationCanvas != null && this.Children.Contains(this.annotationCanvas))
                            {
                                var zIndex = this.Children.IndexOf(this.annotationCanvas);
                                annotation.ZOrder = zIndex;
                                this.AddAnnotationView(annotationView, uiBounds, zIndex);
                                ViewUtils.PreserveQualityOnZoom(annotationView, AnnotationConstants.ZoomFactor);
                            }
                            else
                            {
                                this.AddAnnotationView(annotationView, uiBounds, annotation.ZOrder);
                                if (annotation is StickyNoteAnnotation)
                                    annotationView.Scale = (1 / this.ZoomFactor);
                            }
                            if (annotation.IsSelected)
                                this.Select(annotationView, true);
                        });
                    }
                    else if (annotation is StampAnnotation stamp && stamp.IsSignature)
                    {
                        DispatcherUtils.Dispatch(this, () =>
                        {
                            var index = base.GetChildIndex(annotation.ZOrder);
                            this.Children.Insert(index, annotationView);
                            var measureRequest = annotationView.Measure(double.PositiveInfinity, double.PositiveInfinity);

                            double x = stamp.Position.X * factor;
                            double y = stamp.Position.Y * factor;
                            double width = measureRequest.Width;
                            double height = measureRequest.Height;
                            Microsoft.Maui.Controls.AbsoluteLayout.SetLayoutBounds(annotationView, new Rect(x - (width / 2), y - (height / 2), width, height));

                            width = (measureRequest.Width - (2 * selectionMargin)) / factor;
                            height = (measureRequest.Height - (2 * selectionMargin)) / factor;
                            if (!stamp.IsFormFieldSignature)
                            {
                                x = stamp.Position.X - (width / 2);
                                y = stamp.Position.Y - (height / 2);
                            }
                            else
                            {
                                x = y = 0;
                            }

                            stamp.SetBounds(new RectF((float)x, (float)y, (float)width, (float)height));
                            stamp.SetAspectRatio((float)(width / height));
                            if (annotation.IsSelected)
                                this.Select(annotationView, true);
                        });
                    }
                    if (annotation.Hidden)
                        annotationView.IsVisible = false;
                }
            }
        }

        internal void SelectAnnotation(Annotation annotation)
        {
            var annView = this.GetAnnotationView(annotation);
            if (annView is Syncfusion.Maui.Core.Annotations.InteractiveGraphicsView view)
            {
                base.Select(view, false);
            }
        }

        internal void DeselectAnnotation(Annotation annotation)
        {
            var annView = this.GetAnnotationView(annotation);
            if (annView is Syncfusion.Maui.Core.Annotations.InteractiveGraphicsView view)
            {
                base.Deselect(view);
            }
        }

        public void RemoveAnnotation(Annotation annotation)
        {
            if (this.GetAnnotationView(annotation) is View view)
            {
                this.Children.Remove(view);
            }
        }

        internal IAnnotationView? GetAnnotationView(Annotation annotation)
        {
            var view = this.Children
                .Where(x => x is IAnnotationView ann && ann.Annotation == annotation)
                ?.FirstOrDefault();

            if (view is IAnnotationView annotationView)
            {
                return annotationView;
            }
            else
            {
                return null;
            }
        }

        internal void InkEraserThicknessChanged()
        {
            if (this.InkEraserView != null && this.Settings != null)
            {
                float x = (float)this.InkEraserView.Bounds.X;
                float y = (float)this.InkEraserView.Bounds.Y;
                float width = Settings.InkEraser.Thickness;
                float height = Settings.InkEraser.Thickness;
                Microsoft.Maui.Controls.AbsoluteLayout.SetLayoutBounds(this.InkEraserView, new RectF(x, y, width, height));
                ViewUtils.PreserveQualityOnZoom(this.InkEraserView, this.ZoomFactor);
                this.InkEraserView.Thickness = this.Settings.InkEraser.Thickness;
                this.InkEraserView.InvalidateDrawable();
            }
        }

        internal void SetAnnotationMode(AnnotationMode annotationMode, InkAnnotation? initialAnnotation = null)
        {
            if (this.annotationMode != annotationMode)
            {
                // When the annotation mode changes , reset the status of the currently active combo box fill form field to view state
                var activeFormField = this.Children.FirstOrDefault(child => child is ComboBoxWidgetView comboBoxWidgetView && comboBoxWidgetView.IsInEditMode);
                if (activeFormField != null && activeFormField is ComboBoxWidgetView comboBoxWidgetView)
                {
                    comboBoxWidgetView.IsInEditMode = false;
                }

                if (annotationMode == AnnotationMode.InkEraser && this.Settings != null)
                {
                    base.AddInkEraserView((float)this.Settings.InkEraser.Thickness);
                }
                else if (annotationMode != AnnotationMode.InkEraser && this.annotationMode == AnnotationMode.InkEraser)
                {
                    base.RemoveInkEraserView();
                }

                this.annotationMode = annotationMode;
                if (annotationMode is not (AnnotationMode.None or AnnotationMode.Highlight or AnnotationMode.Underline or AnnotationMode.StrikeOut or AnnotationMode.Squiggly or AnnotationMode.InkEraser or AnnotationMode.FreeText or AnnotationMode.Stamp or AnnotationMode.StickyNote or AnnotationMode.Signature))
                {
                    this.IsDrawingModeOn = true;
                    this.StartDrawingAnnotation(annotationMode, initialAnnotation);
                }
                else
                {
                    this.IsDrawingModeOn = false;
                    this.EndDrawingAnnotation();
                }
            }
        }

        internal void StartDrawingAnnotation(AnnotationMode annotationMode, InkAnnotation? initialAnnotation = null)
        {
            if (this.annotationCanvas != null && this.Children.Contains(this.annotationCanvas))
                this.Children.Remove(this.annotationCanvas);

            if (annotationMode == AnnotationMode.Ink && this.Settings != null)
            {
                var inkCanvas = new InkCanvasExt(this.Settings, initialAnnotation);
                inkCanvas.AnnotationDrawingCompleted += this.InkCanvas_AnnotationDrawingCompleted;
                this.annotationCanvas = inkCanvas;
                this.Children.Add(this.annotationCanvas);
            }
            else
            {
                ShapeType annotationType = ShapeType.Square;
                switch (annotationMode)
                {
                    case AnnotationMode.Square:
                        annotationType = ShapeType.Square;
                        break;
                    case AnnotationMode.Circle:
                        annotationType = ShapeType.Circle;
                        break;
                    case AnnotationMode.Line:
                        annotationType = ShapeType.Line;
                        break;
                    case AnnotationMode.Arrow:
                        annotationType = ShapeType.Arrow;
                        break;
                    case AnnotationMode.Polyline:
                        annotationType = ShapeType.Polyline;
                        break;
                    case AnnotationMode.Polygon:
                        annotationType = ShapeType.Polygon;
                        break;
                }
                if (this.Settings != null)
                {
                    var shapeCanvas = new ShapeCanvasExt(this.Settings, annotationType);
                    shapeCanvas.AnnotationDrawingCompleted += this.ShapeCanvas_AnnotationDrawingCompleted;
                    this.annotationCanvas = shapeCanvas;
                    this.Children.Add(this.annotationCanvas);
                }
            }
        }

        private void InkCanvas_AnnotationDrawingCompleted(object? sender, AnnotationEventArgs e)
        {
            if (e.Annotation != null)
                e.Annotation.PageNumber = this.PageNumber;
            this.AddAnnotation(e.Annotation!);
            this.OnAnnotationViewAdded(this.GetAnnotationView(e.Annotation!) as InteractiveGraphicsView);
        }

        internal void ResetInkCanvas()
        {
            if (this.annotationCanvas is InkCanvasExt inkCanvas && this.annotationMode == AnnotationMode.Ink)
            {
                inkCanvas.Reset();
            }
        }

        internal void ChangeHighlightProperty(Annotation annotation)
        {
            this.RemoveAnnotation(annotation);
            this.AddAnnotation(annotation);
        }

        internal void UpdateAnnotationView(Annotation annotation, string propertyName)
        {
            var annotationView = this.GetAnnotationView(annotation) as Syncfusion.Maui.Core.Annotations.InteractiveGraphicsView;
            float pageMultiplier = (float)AnnotationConstants.PageSizeMultiplier;
            if (propertyName == "Hidden")
            {
                if (annotationView != null && annotation != null)
                {
                    if (annotation.IsSelected)
                        this.DeselectAnnotation(annotation);
                    annotationView.IsVisible = !annotation.Hidden;
                }
            }
            else if (annotation is StampAnnotation stamp && stamp.IsSignature && propertyName == "SignatureBounds")
                this.UpdateAnnotationBounds(annotation);
            else if (propertyName == "BoundingBox")
            {
                if (annotation != null)
                    this.UpdateAnnotationBounds(annotation);
                if (annotationView is ShapeDrawableView shapeDrawable)
                {
                    if (annotation is LineAnnotation lineAnnotation)
                    {
                        if (lineAnnotation.ChangingBounds.HasValue)
                        {
                            float offsetX = (float)(lineAnnotation.BoundingBox.X - lineAnnotation.ChangingBounds.Value.X);
                            float offsetY = (float)(lineAnnotation.BoundingBox.Y - lineAnnotation.ChangingBounds.Value.Y);
                            float[] previousPoints = new float[4];
                            previousPoints[0] = lineAnnotation.ChangingPoints[0];
                            previousPoints[1] = lineAnnotation.ChangingPoints[1];
                            previousPoints[2] = lineAnnotation.ChangingPoints[2];
                            previousPoints[3] = lineAnnotation.ChangingPoints[3];
                            lineAnnotation.Points[0] = (float)(lineAnnotation.ChangingPoints[0] + offsetX);
                            lineAnnotation.Points[1] = (float)(lineAnnotation.ChangingPoints[1] + offsetY);
                            lineAnnotation.Points[2] = (float)(lineAnnotation.ChangingPoints[2] + offsetX);
                            lineAnnotation.Points[3] = (float)(lineAnnotation.ChangingPoints[3] + offsetY);
                            lineAnnotation.ChangingPoints = previousPoints;
                            shapeDrawable.LinePoints = new float[] { (float)(lineAnnotation.Points[0] * pageMultiplier), (float)(lineAnnotation.Points[1] * pageMultiplier), (float)(lineAnnotation.Points[2] * pageMultiplier), (float)(lineAnnotation.Points[3] * pageMultiplier), };
                        }
                    }
                    else if (annotation is PolylineAnnotation polylineAnnotation)
                    {
                        if (polylineAnnotation.ChangingBounds.HasValue)
                        {
                            float offsetX = (float)(polylineAnnotation.BoundingBox.X - polylineAnnotation.ChangingBounds.Value.X);
                            float offsetY = (float)(polylineAnnotation.BoundingBox.Y - polylineAnnotation.ChangingBounds.Value.Y);
                            List<PointF> previousPoints = new List<PointF>();
                            previousPoints.AddRange(polylineAnnotation.ChangingPoints);
                            for (int i = 0; i < previousPoints.Count; i++)
                            {
                                polylineAnnotation.Points[i] = new PointF((float)(previousPoints[i].X + offsetX), (float)(previousPoints[i].Y + offsetY));
                            }

                            polylineAnnotation.ChangingPoints = previousPoints;
                            List<PointF> newPoints = new List<PointF>();
                            for (int i = 0; i < previousPoints.Count; i++)
                            {
                                newPoints.Add(new PointF(polylineAnnotation.Points[i].X * pageMultiplier, polylineAnnotation.Points[i].Y * pageMultiplier));
                            }

                            shapeDrawable.PolylinePoints = newPoints;
                        }
                    }
                    else if (annotation is PolygonAnnotation polygonAnnotation)
                    {
                        if (polygonAnnotation.ChangingBounds.HasValue)
                        {
                            float offsetX = (float)(polygonAnnotation.BoundingBox.X - polygonAnnotation.ChangingBounds.Value.X);
                            float offsetY = (float)(polygonAnnotation.BoundingBox.Y - polygonAnnotation.ChangingBounds.Value.Y);
                            List<PointF> previousPoints = new List<PointF>();
                            previousPoints.AddRange(polygonAnnotation.ChangingPoints);
                            for (int i = 0; i < previousPoints.Count; i++)
                            {
                                polygonAnnotation.Points[i] = new PointF((float)(previousPoints[i].X + offsetX), (float)(previousPoints[i].Y + offsetY));
                            }

                            polygonAnnotation.ChangingPoints = previousPoints;
                            List<PointF> newPoints = new List<PointF>();
                            for (int i = 0; i < previousPoints.Count; i++)
                            {
                                newPoints.Add(new PointF(polygonAnnotation.Points[i].X * pageMultiplier, polygonAnnotation.Points[i].Y * pageMultiplier));
                            }

                            shapeDrawable.PolylinePoints = newPoints;
                        }
                    }
                }
            }
            else if (annotationView != null)
            {
                if (annotation is InkAnnotation inkAnnotation && propertyName == "PointsCollection")
                {
                    List<List<float>> points = new List<List<float>>();

                    foreach (var item in inkAnnotation.PointsCollection)
                    {
                        List<float> pointItems = new List<float>();
                        for (int j = 0; j < item.Count; j++)
                            pointItems.Add((float)(item[j] * AnnotationConstants.PageSizeMultiplier));
                        points.Add(pointItems);
                    }
                    (annotationView as InkDrawableView)?.SetPointsCollection(points);
                    annotationView.InvalidateDrawable();

                    int selectionMargin = AnnotationConstants.SelectionBorderMargin;
                    Rect boundingBox = annotation.BoundingBox;
                    var borderWidth = (inkAnnotation.BorderWidth / 2.0f) * pageMultiplier - selectionMargin;

                    var x = boundingBox.X * pageMultiplier + borderWidth;
                    var y = boundingBox.Y * pageMultiplier + borderWidth;

                    double width;
                    double height;
                    if (this.ZoomFactor >= 1)
                    {
                        width = ((boundingBox.Width * pageMultiplier) - (2 * borderWidth)) / annotationView.Scale;
                        height = ((boundingBox.Height * pageMultiplier) - (2 * borderWidth)) / annotationView.Scale;
                    }
                    else
                    {
                        width = (boundingBox.Width * pageMultiplier) - (2 * borderWidth);
                        height = (boundingBox.Height * pageMultiplier) - (2 * borderWidth);
                    }

                    var initialBounds = new Rect(x, y, width, height);
                    if (annotationView is InkAnnotationView inkAnnotationView)
                        inkAnnotationView.InitialBounds = initialBounds;
                }
                else if (annotation is LineAnnotation lineAnnotation && propertyName == "Points")
                {
                    lineAnnotation.UpdateBounds();
                    this.UpdateAnnotationBounds(annotation);
                    lineAnnotation.ChangingPoints = lineAnnotation.Points;
                    lineAnnotation.ChangingBounds = lineAnnotation.BoundingBox;
                    if (annotationView is ShapeDrawableView shapeDrawable)
                        shapeDrawable.LinePoints = new float[] { (float)(lineAnnotation.Points[0] * pageMultiplier), (float)(lineAnnotation.Points[1] * pageMultiplier), (float)(lineAnnotation.Points[2] * pageMultiplier), (float)(lineAnnotation.Points[3] * pageMultiplier), };
                }
                else if (annotation is PolylineAnnotation polylineAnnotation && propertyName == "Points")
                {
                    polylineAnnotation.UpdateBounds();
                    this.UpdateAnnotationBounds(annotation);
                    polylineAnnotation.ChangingBounds = polylineAnnotation.BoundingBox;
                    polylineAnnotation.ChangingPoints = polylineAnnotation.Points;
                    List<PointF> newPoints = new List<PointF>();
                    if (annotationView is ShapeDrawableView shapeDrawable && shapeDrawable.PolylinePoints != null)
                    {
                        for (int i = 0; i < shapeDrawable.PolylinePoints.Count; i++)
                            newPoints.Add(new PointF(polylineAnnotation.Points[i].X * pageMultiplier, polylineAnnotation.Points[i].Y * pageMultiplier));
                        shapeDrawable.PolylinePoints = newPoints;
                    }

                    annotationView.InvalidateDrawable();
                }
                else if (annotation is PolygonAnnotation polygonAnnotation && propertyName != "MarkAnnotationViewDirty")
                {
                    if (propertyName == "Points")
                    {
                        polygonAnnotation.UpdateBounds();
                        this.UpdateAnnotationBounds(annotation);
                        polygonAnnotation.ChangingBounds = polygonAnnotation.BoundingBox;
                        polygonAnnotation.ChangingPoints = polygonAnnotation.Points;
                        List<PointF> newPoints = new List<PointF>();
                        if (annotationView is ShapeDrawableView shapeDrawable && shapeDrawable.PolylinePoints != null)
                        {
                            for (int i = 0; i < shapeDrawable.PolylinePoints.Count; i++)
                                newPoints.Add(new PointF(polygonAnnotation.Points[i].X * pageMultiplier, polygonAnnotation.Points[i].Y * pageMultiplier));
                            shapeDrawable.PolylinePoints = newPoints;
                        }

                        annotationView.InvalidateDrawable();
                    }
                    else if (propertyName == "BorderStyle")
                    {
                        if (annotationView is ShapeDrawableView shapeDrawable)
                        {
                            shapeDrawable.BorderStyle = (Syncfusion.Maui.Core.Annotations.BorderStyle)polygonAnnotation.BorderStyle;
                        }

                        annotationView.InvalidateDrawable();
                    }
                    else if (propertyName == "BorderWidth")
                    {
                        polygonAnnotation.UpdateBounds();
                        this.UpdateAnnotationBounds(annotation);
                    }
                    else
                        annotationView.InvalidateDrawable();
                }
                else if (annotation is LineAnnotation lineAnnotation1 && propertyName == "BorderWidth")
                {
                    lineAnnotation1.UpdateBounds();
                    this.UpdateAnnotationBounds(annotation);
                }
                else if (annotation is PolylineAnnotation polylineAnnotation1 && propertyName == "BorderWidth")
                {
                    polylineAnnotation1.UpdateBounds();
                    this.UpdateAnnotationBounds(annotation);
                }
                else if (annotation is SquareAnnotation squareAnnotation && propertyName == "BorderStyle")
                {
                    if (annotationView is ShapeDrawableView shapeDrawable)
                    {
                        shapeDrawable.BorderStyle = (Syncfusion.Maui.Core.Annotations.BorderStyle)squareAnnotation.BorderStyle;
                    }

                    annotationView.InvalidateDrawable();
                }
                else if (annotation is HighlightAnnotation highlight)
                {
                    if (annotationView is TextMarkupAnnotationView textMarkup)
                    {
                        if (propertyName == "Opacity" || propertyName == "Color")
                        {
                            for (int i = 0; i < textMarkup?.Children.Count; i++)
                            {
                                if (textMarkup.Children[i] is PathGeometry pathGeometry)
                                {
                                    pathGeometry.BackgroundColor = annotation.Color.MultiplyAlpha(annotation.Opacity * 0.3f);
                                }
                            }
                        }
                        else if (propertyName == "IsLocked")
                        {
                            annotationView.InvalidateDrawable();
                        }
                        else if (propertyName == "MarkAnnotationViewDirty" && annotation.MarkAnnotationViewDirty)
                        {
                            if (textMarkup != null)
                            {
                                for (int i = textMarkup.Children.Count - 1; i >= 0; i--)
                                {
                                    if (textMarkup.Children[i] is PathGeometry pathGeometry)
                                        textMarkup.Children.RemoveAt(i);
                                }

                                textMarkup.DrawMarkupAnnotations(annotation);
                            }

                            if (this.ZoomFactor >= 1)
                                this.UpdateAnnotationBounds(annotation);
                            else
                            {
                                annotationView.Scale = 1;
                                this.UpdateAnnotationBounds(annotation);
                            }

                            annotationView.InvalidateDrawable();
                            ViewUtils.PreserveQualityOnZoom(annotationView, AnnotationConstants.ZoomFactor);
                            annotation.SetMarkAnnotationViewDirty(false);
                        }
                    }
                }
                else if (annotation is UnderlineAnnotation || annotation is StrikeOutAnnotation)
                {
                    if (annotationView is TextMarkupAnnotationView textMarkup)
                    {
                        if (propertyName == "Opacity" || propertyName == "Color")
                        {
                            for (int i = 0; i < textMarkup?.Children.Count; i++)
                            {
                                if (textMarkup.Children[i] is Microsoft.Maui.Controls.Shapes.Line squigglyLine)
                                {
                                    squigglyLine.BackgroundColor = annotation.Color.MultiplyAlpha(annotation.Opacity);
                                    squigglyLine.Stroke = annotation.Color.MultiplyAlpha(annotation.Opacity);
                                }
                            }
                        }
                        else if (propertyName == "IsLocked")
                        {
                            annotationView.InvalidateDrawable();
                        }
                        else if (propertyName == "MarkAnnotationViewDirty" && annotation.MarkAnnotationViewDirty)
                        {
                            if (textMarkup != null)
                            {
                                for (int i = textMarkup.Children.Count - 1; i >= 0; i--)
                                {
                                    if (textMarkup.Children[i] is Microsoft.Maui.Controls.Shapes.Line)
                                        textMarkup.Children.RemoveAt(i);
                                }

                                textMarkup.DrawMarkupAnnotations(annotation);
                            }

                            if (this.ZoomFactor >= 1)
                                this.UpdateAnnotationBounds(annotation);
                            else
                            {
                                annotationView.Scale = 1;
                                this.UpdateAnnotationBounds(annotation);
                            }

                            annotationView.InvalidateDrawable();
                            ViewUtils.PreserveQualityOnZoom(annotationView, AnnotationConstants.ZoomFactor);
                            annotation.SetMarkAnnotationViewDirty(false);
                        }
                    }
                }
                else if (annotation is SquigglyAnnotation squigglyAnnotation)
                {
                    if (annotationView is TextMarkupAnnotationView textMarkup)
                    {
                        if (propertyName == "Opacity" || propertyName == "Color")
                        {
                            for (int i = 0; i < textMarkup?.Children.Count; i++)
                            {
                                if (textMarkup.Children[i] is PathGeometry squigglyLine)
                                {
                                    squigglyLine.Stroke = annotation.Color.MultiplyAlpha(annotation.Opacity);
                                }
                            }
                        }
                        else if (propertyName == "IsLocked")
                        {
                            annotationView.InvalidateDrawable();
                        }
                        else if (propertyName == "MarkAnnotationViewDirty" && annotation.MarkAnnotationViewDirty)
                        {
                            if (textMarkup != null)
                            {
                                for (int i = textMarkup.Children.Count - 1; i >= 0; i--)
                                {
                                    if (textMarkup.Children[i] is PathGeometry pathGeometry)
                                        textMarkup.Children.RemoveAt(i);
                                }

                                textMarkup.DrawMarkupAnnotations(annotation);
                            }

                            if (this.ZoomFactor >= 1)
                                this.UpdateAnnotationBounds(annotation);
                            else
                            {
                                annotationView.Scale = 1;
                                this.UpdateAnnotationBounds(annotation);
                            }

                            annotationView.InvalidateDrawable();
                            ViewUtils.PreserveQualityOnZoom(annotationView, AnnotationConstants.ZoomFactor);
                            annotation.SetMarkAnnotationViewDirty(false);
                        }
                    }
                }
                else if (annotation is StickyNoteAnnotation stickyNote)
                {
                    if (annotationView is StickyNoteAnnotationView stickyNoteView)
                    {
                        if (propertyName == "Opacity")
                        {
                            if (stickyNoteView?.Children.Count > 0)
                            {
                                if (stickyNoteView.Children[0] is Microsoft.Maui.Controls.Grid views && views != null)
                                {
                                    views.Opacity = annotation.Opacity;
                                }
                            }
                        }
                        else if (propertyName == "Color")
                        {
                            if (stickyNoteView?.Children.Count > 0)
                            {
                                if (stickyNoteView.Children[0] is Microsoft.Maui.Controls.Grid views && views != null)
                                {
                                    if (views.Children[0] is PathGeometry geometry)
                                    {
                                        geometry.Fill = annotation.Color;
                                    }
                                }
                            }
                        }
                        else if (propertyName == "Icon")
                        {
                            if (stickyNoteView?.Children.Count > 0)
                            {
                                if (stickyNoteView.Children[0] is Microsoft.Maui.Controls.Grid noteView && noteView != null)
                                {
                                    stickyNoteView.Children.Remove(noteView);
                                    stickyNote.Bounds = stickyNote.GetDefualtStickyNoteSize();
                                    stickyNoteView.Children.Add(stickyNoteView.GetStickyNoteView(stickyNote));
                                }
                            }
                        }
                        else if (propertyName == "Position")
                        {
                            if (stickyNoteView?.Children.Count > 0)
                            {
                                this.UpdateAnnotationBounds(stickyNote);
                            }
                        }
                        else if (propertyName == "IsLocked")
                        {
                            annotationView.InvalidateDrawable();
                        }
                    }
                }
                else if (annotation is FreeTextAnnotation freeText)
                {
                    if (annotationView is FreeTextAnnotationView freeTextAnnotationView)
                    {
                        if (freeTextAnnotationView?.Children.Count > 0)
                        {
                            if (freeTextAnnotationView.Children[0] is Microsoft.Maui.Controls.Border borderView && borderView != null)
                            {
                                if (borderView.Content is Microsoft.Maui.Controls.Border bordr)
                                {
                                    if (propertyName == "Color")
                                    {
                                        if (bordr.Content is Label label)
                                        {
                                            label.TextColor = freeText.Color;
                                        }
                                        else if (bordr.Content is CustomizedEditor textEditor)
                                        {
                                            textEditor.TextColor = freeText.Color;
                                        }
                                    }
                                    else if (propertyName == "Text")
                                    {
                                        if (bordr.Content is Label label)
                                        {
                                            label.Text = freeText.Text;
                                            freeTextAnnotationView.SetBoundsSilently(freeTextAnnotationView.GetConstraintTextBounds(label));
                                            this.UpdateAnnotationBounds(annotation);
                                        }
                                        else if (bordr.Content is CustomizedEditor textEditor)
                                        {
                                            textEditor.Text = freeText.Text;
                                            freeTextAnnotationView.SetBoundsSilently(freeTextAnnotationView.GetConstraintTextBounds(textEditor!));
                                            this.UpdateAnnotationBounds(annotation);
                                        }
                                    }
                                    else if (propertyName == "FontSize")
                                    {
                                        double scaleFactor = this.ZoomFactor > 1 ? AnnotationConstants.PageSizeMultiplier * AnnotationConstants.ZoomFactor : AnnotationConstants.PageSizeMultiplier;
                                        if (bordr.Content is Label label)
                                        {
                                            label.FontSize = freeText.FontSize * scaleFactor;
                                        }
                                        else if (bordr.Content is CustomizedEditor textEditor)
                                        {
                                            textEditor.FontSize = freeText.FontSize * scaleFactor;
                                        }
                                        this.UpdateAnnotationBounds(annotation);
                                    }
                                    else if (propertyName == "BorderWidth")
                                    {
                                        freeTextAnnotationView.Children.Remove(borderView!);
                                        var borderWidth = freeText.BorderWidth * AnnotationConstants.PageSizeMultiplier;
                                        borderView.StrokeThickness = borderWidth;
                                        freeTextAnnotationView.Children.Add(borderView);
                                        annotationView.InvalidateDrawable();
                                        ViewUtils.PreserveQualityOnZoom(annotationView, AnnotationConstants.ZoomFactor);
                                    }
                                    else if (propertyName == "BorderColor")
                                    {
                                        borderView.Stroke = freeText.BorderColor;
                                    }
                                    else if (propertyName == "FillColor")
                                    {
                                        bordr.BackgroundColor = freeText.FillColor;
                                        bordr.Stroke = freeText.FillColor;
                                    }
                                    else if (propertyName == "Opacity")
                                    {
                                        borderView.Opacity = freeText.Opacity;
                                    }
                                    else if (propertyName == "IsLocked")
                                    {
                                        annotationView.InvalidateDrawable();
                                    }
                                    else if (propertyName == "MarkAnnotationViewDirty" && annotation.MarkAnnotationViewDirty)
                                    {
                                        freeTextAnnotationView.Children.Remove(borderView!);
                                        var borderWidth = freeText.BorderWidth * AnnotationConstants.PageSizeMultiplier * AnnotationConstants.ZoomFactor;
                                        borderView.StrokeThickness = borderWidth;
                                        freeTextAnnotationView.Children.Add(borderView);
                                        if (this.ZoomFactor >= 1)
                                        {
                                            borderView.Margin = new Thickness(AnnotationConstants.SelectionBorderMargin * AnnotationConstants.ZoomFactor);
                                            if (bordr.Content is Label label)
                                            {
                                                label.Text = freeText.Text;
                                                label.FontSize = freeText.FontSize * AnnotationConstants.PageSizeMultiplier * AnnotationConstants.ZoomFactor;
                                                this.UpdateAnnotationBounds(annotation);
                                            }
                                            else if (bordr.Content is CustomizedEditor textEditor)
                                            {
                                                textEditor.Text = freeText.Text;
                                                textEditor.FontSize = freeText.FontSize * AnnotationConstants.PageSizeMultiplier * AnnotationConstants.ZoomFactor;
                                                this.UpdateAnnotationBounds(annotation);
                                            }
                                        }
                                        else
                                        {
                                            borderView.Margin = new Thickness(AnnotationConstants.SelectionBorderMargin);
                                            if (bordr.Content is Label label)
                                            {
                                                label.Text = freeText.Text;
                                                label.FontSize = freeText.FontSize * AnnotationConstants.PageSizeMultiplier;
                                                this.UpdateAnnotationBounds(annotation);
                                            }
                                            else if (bordr.Content is CustomizedEditor textEditor)
                                            {
                                                textEditor.Text = freeText.Text;
                                                textEditor.FontSize = freeText.FontSize * AnnotationConstants.PageSizeMultiplier;
                                                this.UpdateAnnotationBounds(annotation);
                                            }
                                            annotationView.Scale = 1;
                                            this.UpdateAnnotationBounds(annotation);
                                        }
                                        annotationView.InvalidateDrawable();
                                        ViewUtils.PreserveQualityOnZoom(annotationView, AnnotationConstants.ZoomFactor);
                                        annotation.SetMarkAnnotationViewDirty(false);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    if (annotation is StampAnnotation stampAnnotation && stampAnnotation.View != null)
                        stampAnnotation.View.Opacity = stampAnnotation.Opacity;
                    if (annotation is ShapeAnnotation || annotationView is ShapeAnnotationView || (annotation is InkAnnotation && annotationView is InkAnnotationView))
                    {
                        if (this.ZoomFactor >= 1)
                            this.UpdateAnnotationBounds(annotation);
                        else
                        {
                            annotationView.Scale = 1;
                            this.UpdateAnnotationBounds(annotation);
                        }
                        ViewUtils.PreserveQualityOnZoom(annotationView, AnnotationConstants.ZoomFactor);
                    }

                    annotationView.InvalidateDrawable();
                    if (propertyName == "MarkAnnotationViewDirty" && annotation != null && annotation.MarkAnnotationViewDirty)
                        annotation.SetMarkAnnotationViewDirty(false);
                }
            }
            else if (annotationView == null)
                if (propertyName == "MarkAnnotationViewDirty" && annotation != null && annotation.MarkAnnotationViewDirty)
                    annotation.SetMarkAnnotationViewDirty(false);
        }

        internal IAnnotationView? ResetScaling(FreeTextAnnotationView view)
        {
            if (view is FreeTextAnnotationView annotationView && annotationView.Annotation != null && annotationView.Annotation is FreeTextAnnotation freeTextAnnotation)
            {
                if (freeTextAnnotation.IsNewlyAdded)
                {
                    if (annotationView?.Children.Count > 0)
                    {
                        if (annotationView.Children[0] is Microsoft.Maui.Controls.Border borderView && borderView != null)
                        {
                            if (borderView.Content is Microsoft.Maui.Controls.Border border)
                            {
                                annotationView!.Children.Remove(borderView!);
                                var borderWidth = freeTextAnnotation.BorderWidth * AnnotationConstants.PageSizeMultiplier * AnnotationConstants.ZoomFactor;
                                borderView.StrokeThickness = borderWidth;
                                annotationView.Children.Add(borderView);
                                if (this.ZoomFactor >= 1)
                                {
                                    borderView.Margin = new Thickness(AnnotationConstants.SelectionBorderMargin * AnnotationConstants.ZoomFactor);
                                }
                            }
                        }
                    }
                }
            }
            return view;
        }

        internal void UpdateAnnotationBounds(Annotation annotation)
        {
            var annotationView = this.GetAnnotationView(annotation);
            if (annotationView is View view)
            {
                double pageMultiplier = AnnotationConstants.PageSizeMultiplier;
                int selectionMargin = AnnotationConstants.SelectionBorderMargin;
                var boundingBox = annotation.BoundingBox;
                double zoomFactor = AnnotationConstants.ZoomFactor;
                double borderWidth = -selectionMargin;
                if (annotation is InkAnnotation ink)
                {
                    if (annotationView is InkAnnotationView inkAnnotationView && annotation.MarkAnnotationViewDirty)
                    {
                        if (AnnotationConstants.ZoomFactor >= 1)
                        {
                            borderWidth = ((ink.BorderWidth / 2.0f) * pageMultiplier) - selectionMargin;
#if ANDROID
                            inkAnnotationView.Scale = 1 / zoomFactor;
#else
                            inkAnnotationView.Scale = 1;
#endif
                        }
                        else
                        {
#if ANDROID
                            borderWidth = ((ink.BorderWidth / 2.0f) * pageMultiplier) - selectionMargin;
#else
                            borderWidth = ((ink.BorderWidth / 2.0f) * pageMultiplier) - selectionMargin;
#endif
                            inkAnnotationView.Scale = 1;
                        }
                    }
                    else
                    {
                        borderWidth = ((ink.BorderWidth / 2.0f) * pageMultiplier) - selectionMargin;
                    }
                }
                else if (annotation is FreeTextAnnotation freeText && (annotation.MarkAnnotationViewDirty || freeText.IsNewlyAdded))
                {
                    if (freeText.IsNewlyAdded && annotationView is FreeTextAnnotationView annotationView2)
                    {
                        annotationView = this.ResetScaling(annotationView2);
                    }

                    if (annotationView is FreeTextAnnotationView freeTextAnnotation)
                    {
                        borderWidth = ((freeText.BorderWidth / 2.0f) * pageMultiplier) - selectionMargin;

#if ANDROID
                        if (AnnotationConstants.ZoomFactor >= 1)
                        {
                            freeTextAnnotation.Scale = 1 / zoomFactor;
                        }
                        else
                        {
                            freeTextAnnotation.Scale = 1;
                        }
#else
                        if (AnnotationConstants.ZoomFactor >= 1)
                        {
                            freeTextAnnotation.Scale = 1 / zoomFactor;
                        }
                        else
                        {
                            freeTextAnnotation.Scale = 1;
                        }
#endif
                    }
                }
                else if (annotation is SquigglyAnnotation || annotation is HighlightAnnotation || annotation is UnderlineAnnotation || annotation is StrikeOutAnnotation)
                {
                    if (annotationView is TextMarkupAnnotationView textMarkupAnnotationView)
                    {
                        if (AnnotationConstants.ZoomFactor >= 1)
                        {
                            borderWidth = borderWidth / zoomFactor;
#if ANDROID
                            textMarkupAnnotationView.Scale = (1 / zoomFactor);
#else
                            textMarkupAnnotationView.Scale = 1 / zoomFactor;
#endif
                        }
                        else
                        {
                            borderWidth = -selectionMargin;
                            textMarkupAnnotationView.Scale = 1;
                        }
                    }
                }
                else if (annotation is ShapeAnnotation shape)
                {
                    borderWidth = ((shape.BorderWidth / 2.0f) * pageMultiplier) - selectionMargin;
                    if (annotationView is ShapeAnnotationView shapeAnnotationView)
                    {
#if ANDROID
                        if (AnnotationConstants.ZoomFactor >= 1)
                        {
                            shapeAnnotationView.Scale = (1 / zoomFactor);
                        }
                        else
                        {
                            shapeAnnotationView.Scale = 1;
                        }
#else
                        if (AnnotationConstants.ZoomFactor >= 1)
                        {
                            shapeAnnotationView.Scale = 1 / zoomFactor;
                        }
                        else
                        {
                            shapeAnnotationView.Scale = 1;
                        }
#endif
                    }
                }

                double x = (boundingBox.X * pageMultiplier) + borderWidth;
                double y = (boundingBox.Y * pageMultiplier) + borderWidth;

                double width;
                double height;
                FreeTextAnnotation? freeTextAnnotation1 = annotation as FreeTextAnnotation;
                if (freeTextAnnotation1 != null || (annotation is ShapeAnnotation || annotation is InkAnnotation || annotation is SquigglyAnnotation || annotation is HighlightAnnotation || annotation is UnderlineAnnotation || annotation is StrikeOutAnnotation))
                {
#if ANDROID
                    if (zoomFactor >= 1)
                    {
                        width = ((boundingBox.Width * pageMultiplier) - (2 * borderWidth)) * zoomFactor;
                        height = ((boundingBox.Height * pageMultiplier) - (2 * borderWidth)) * zoomFactor;
                    }
                    else
                    {
                        width = (boundingBox.Width * pageMultiplier) - (2 * borderWidth);
                        height = (boundingBox.Height * pageMultiplier) - (2 * borderWidth);
                    }
#else
                    if (zoomFactor >= 1)
                    {
                        width = ((boundingBox.Width * pageMultiplier) - (2 * borderWidth)) * zoomFactor;
                        height = ((boundingBox.Height * pageMultiplier) - (2 * borderWidth)) * zoomFactor;
                    }
                    else
                    {
                        width = (boundingBox.Width * pageMultiplier) - (2 * borderWidth);
                        height = (boundingBox.Height * pageMultiplier) - (2 * borderWidth);
                    }
#endif
                }
                else
                {
                    width = (boundingBox.Width * pageMultiplier) - (2 * borderWidth);
                    height = (boundingBox.Height * pageMultiplier) - (2 * borderWidth);
                }
                var uiBounds = new Rect(x, y, width, height);
                Microsoft.Maui.Controls.AbsoluteLayout.SetLayoutBounds(view, uiBounds);

            }
        }

        private void ShapeCanvas_AnnotationDrawingCompleted(object? sender, AnnotationEventArgs e)
        {
            if (e.Annotation != null)
                e.Annotation.PageNumber = this.PageNumber;
            this.AddAnnotation(e.Annotation!);
            this.OnAnnotationViewAdded(this.GetAnnotationView(e.Annotation!) as InteractiveGraphicsView);
        }

        internal void EndDrawingAnnotation()
        {
            if (this.annotationCanvas != null)
                this.Children.Remove(this.annotationCanvas);
            this.annotationCanvas = null;
        }

        internal override bool OnTapToSelect(TapEventArgs e)
        {
            if (DialogBase.IsAnyDialogOpen)
                return false;

            if (this.annotationMode == AnnotationMode.FreeText)
                return false;

            this.Tapped?.Invoke(this, e);

            if (this.ActiveFreeText != null && this.ActiveFreeText is FreeTextView freeTextView)
            {
                Rect bounds = freeTextView.Bounds;
                float strokeWidth = AnnotationConstants.SelectionBorderThickness;
                float borderMargin = AnnotationConstants.SelectionBorderMargin;
                float x = (float)bounds.X + borderMargin - strokeWidth;
                float y = (float)bounds.Y + borderMargin - strokeWidth;
                float width = (float)bounds.Width - (2 * (borderMargin - strokeWidth));
                float height = (float)bounds.Height - (2 * (borderMargin - strokeWidth));

                // Create a RectF object using the extracted values
                RectF rect = new RectF(x, y, width, height);
                if (this.ActiveFreeText.Children[0] is Microsoft.Maui.Controls.Border borderView && borderView != null)
                {
                    if (borderView.Content is Microsoft.Maui.Controls.Border bordr && bordr.Content is CustomizedEditor textEditor)
                    {
                        if (!rect.Contains((PointF)e.TapPoint))
                        {
                            this.DisableEditingMode(freeTextView);
                            this.ActiveFreeText = null;
                        }
                        else
                        {
                            if (textEditor.IsFocused)
                                textEditor.CursorPosition = textEditor.Text.Length;
                            return false;
                        }
                    }
                }
            }

            if (this.Parent is PdfPageView pdfPageView)
            {
                this.IsHyperlinkClickHandled = true;
                var isTapHandled = pdfPageView.OnTapped(e);
                this.IsHyperlinkClickHandled = false;
                if (!isTapHandled)
                {
                    var isAnnotationSelected = base.OnTapToSelect(e);
                    if (!isAnnotationSelected && SignatureHelper.CurrentSignatureItem != null)
                        this.OnTapToAddSignature?.Invoke(this, e);

                    if (isAnnotationSelected && this.SelectedAnnotationView is IAnnotationView annotationView && annotationView.Annotation.Hidden)
                    {
                        base.Deselect(this.SelectedAnnotationView);
                        isAnnotationSelected = false;
                    }

                    bool isAnnotationInteractive = !isAnnotationSelected && this.annotationMode == AnnotationMode.None;

                    // Verify the form fields on normal mode.
                    if (isAnnotationInteractive)
                    {
                        Point scaledPoint = e.TapPoint;
                        scaledPoint = new Point(scaledPoint.X / ZoomFactor, scaledPoint.Y / ZoomFactor);
                        var children = this.Children.Where(textView => textView is TextBoxWidgetView);
                        foreach (var child in children)
                        {
                            if (child is TextBoxWidgetView textBoxView)
                                textBoxView.RemoveFocus();
                        }

                        IView? item = null;
                        var pieces = this.Children.Where(child => child is FormWidgetView formItem && formItem.Bounds.Contains(scaledPoint));
                        if (pieces != null && pieces.Count() > 0)
                        {
                            if (pieces.Count() == 1)
                                item = pieces.FirstOrDefault();
                            if (item != null && item is FormWidgetView formWidgetView)
                            {
                                if (formWidgetView.Widget.Field.ReadOnly)
                                {
                                    return false;
                                }
                                if (formWidgetView.Widget.Field.IsHidden)
                                {
                                    return false;
                                }

                                if (this.Parent is PdfPageView page)
                                    page.OnFormFieldTapped(formWidgetView.Widget);

                                // Relative tapped point for form field item.
                                Point newPoint = new Point(scaledPoint.X - formWidgetView.Bounds.X, scaledPoint.Y - formWidgetView.Bounds.Y);
                                formWidgetView.OnTap(newPoint);
                                this.SetComboBoxListViewZIndex(formWidgetView);
                                this.ResetListBoxFormFieldState(scaledPoint);
                                this.ResetComboBoxFormFieldState(scaledPoint);
                                return false;
                            }
                        }
                    }
                }

                // Reset the form field to view state on tap to other place
                Point unzoomedTapPoint = new Point(e.TapPoint.X / ZoomFactor, e.TapPoint.Y / ZoomFactor);
                this.ResetListBoxFormFieldState(unzoomedTapPoint);
                this.ResetComboBoxFormFieldState(unzoomedTapPoint);
            }

            return false;
        }

        private void ResetListBoxFormFieldState(Point e)
        {
            Point scaledPoint = e;
            var formPieces = this.Children.Where(child => child is FormWidgetView formItem && formItem is ListBoxWidgetView && !formItem.Bounds.Contains(scaledPoint));
            if (formPieces != null && formPieces.Count() > 0)
            {
                foreach (var child in formPieces)
                {
                    ((ListBoxWidgetView)child).IsInEditMode = false;
                }
            }
        }

        private void ResetComboBoxFormFieldState(Point e)
        {
            Point scaledPoint = e;
            var formPieces = this.Children.Where(child => child is FormWidgetView formItem && formItem is ComboBoxWidgetView && !formItem.Bounds.Contains(scaledPoint));
            if (formPieces != null && formPieces.Count() > 0)
            {
                foreach (var child in formPieces)
                {
                    ComboBoxWidgetView comboBoxWidgetView = (ComboBoxWidgetView)child;
                    if (comboBoxWidgetView.Widget.Field is ComboBoxFormField comboBoxField)
                    {
                        var listViewBounds = GetComboBoxListViewBounds(comboBoxField, comboBoxWidgetView.Bounds);
                        if (comboBoxWidgetView.IsInEditMode && !listViewBounds.Contains(scaledPoint))
                        {
                            comboBoxWidgetView.IsInEditMode = false;
                        }
                    }
                }
            }
        }

        private void SetComboBoxListViewZIndex(FormWidgetView formWidgetView)
        {
            var mainLayoutChildCountIndex = this.Children.Count - 1;
            if (formWidgetView.Widget.Field is ComboBoxFormField comboBoxField)
            {
                var listViewBounds = this.GetComboBoxListViewBounds(comboBoxField, formWidgetView.Bounds);
                var comboBoxChild = this.Children.Where(child => child is ComboBoxListView listView && listView.Bounds == listViewBounds);
                ComboBoxListView? comboBoxListViewView = null;
                foreach (var child in comboBoxChild)
                {
                    comboBoxListViewView = (ComboBoxListView)child;
                }
                if (comboBoxListViewView != null)
                {
                    this.Children.Remove(comboBoxListViewView);
                    this.Children.Insert(mainLayoutChildCountIndex, comboBoxListViewView);
                }
            }
        }

        internal void CloseAllComboBoxListView()
        {
            DispatcherUtils.Dispatch(this, () =>
            {
                var children = this.Children.Where(child => child is FormWidgetView formItem && formItem is ComboBoxWidgetView);
                if (children != null && children.Count() > 0)
                {
                    foreach (var child in children)
                    {
                        ComboBoxWidgetView view = (ComboBoxWidgetView)child;
                        if (view.IsInEditMode)
                            view.IsInEditMode = false;
                    }
                }
            });
        }

        internal void Unload()
        {
            if (this.viewportManager != null)
                this.viewportManager = null;
            if (this.Settings != null)
                this.Settings = null;
            this.Tapped = null;
            this.OnTapToAddSignature = null;
            this.Touched = null;
            this.Children.Clear();
            this.Clear();
        }

        internal void UnfocusFormFields()
        {
            var children = this.Children.Where(child => child is FormWidgetView);
            foreach (var child in children)
            {
                if (child is TextBoxWidgetView textBoxView)
                    textBoxView.RemoveFocus();
                else if (child is ListBoxWidgetView listView)
                    listView.IsInEditMode = false;
                else if (child is ComboBoxWidgetView comboView)
                    comboView.IsInEditMode = false;
            }
        }

        /// <summary>
        /// Invoke when the double tap gesture is performed.
        /// </summary>
        /// <param name="e">Tap event argument</param>
        public void OnDoubleTap(TapEventArgs e)
        {
            double factor = AnnotationConstants.ZoomFactor;
            var currentPoint = e.TapPoint;
            var scaledTapPoint = new Point(currentPoint.X / factor, currentPoint.Y / factor);

            for (int i = 0; i < this.Children.Count; i++)
            {
                if (this.Children[i] is StickyNoteAnnotationView stickyNoteAnnotationView)
                {
                    var bounds = this.GetUnscalableStickyAnnotationBounds(stickyNoteAnnotationView.Bounds);
                    var borderThickness = (float)(AnnotationConstants.SelectionBorderThickness / factor);
                    var borderMargin = (float)(AnnotationConstants.SelectionBorderMargin / factor);

                    float x = (float)bounds.X + borderMargin - borderThickness;
                    float y = (float)bounds.Y + borderMargin - borderThickness;
                    float width = (float)(bounds.Width - 2f * (borderMargin - borderThickness));
                    float height = (float)(bounds.Height - 2f * (borderMargin - borderThickness));

                    RectF rectangleF = new RectF(x, y, width, height);
                    if (rectangleF.Contains((PointF)scaledTapPoint))
                    {
                        (this.Parent as PdfPageView)?.OnStickyNoteDoubleTapped((stickyNoteAnnotationView.Annotation as Annotation)!);
                        return;
                    }
                }
                else if (this.Children[i] is FreeTextAnnotationView freeTextAnnotationView)
                {
                    float strokeWidth = AnnotationConstants.SelectionBorderThickness;
                    float borderMargin = AnnotationConstants.SelectionBorderMargin;
                    float x = (float)(freeTextAnnotationView.Bounds.X) + (borderMargin - strokeWidth);
                    float y = (float)(freeTextAnnotationView.Bounds.Y) + (borderMargin - strokeWidth);
                    float width = (float)(freeTextAnnotationView.Bounds.Width - 2 * (borderMargin - strokeWidth));
                    float height = (float)(freeTextAnnotationView.Bounds.Height - 2 * (borderMargin - strokeWidth));

                    RectF rect = new RectF(x, y, width, height);
                    if (rect.Contains((PointF)scaledTapPoint))
                    {
                        if (freeTextAnnotationView.Annotation.IsSelected)
                        {
                            (this.Parent as PdfPageView)?.OnFreeTextDoubleTapped((freeTextAnnotationView.Annotation as Annotation)!);
                        }
                    }
                }
            }
        }

        private async void Editor_ParentChanged(object? sender, EventArgs e)
        {
            if (sender is Microsoft.Maui.Controls.Editor editor && editor.Parent != null)
            {
                await Task.Delay(10);
                editor.SelectionLength = editor.Text.Length;
                editor.Focus();
            }
        }

        private void OnTextEntered(object? sender, EventArgs e)
        {
        }

        internal void DisableEditingMode(FreeTextView freeTextView)
        {
            if (freeTextView.Children[0] is Microsoft.Maui.Controls.Border borderView && borderView != null)
            {
                if (borderView.Content is Microsoft.Maui.Controls.Border bordr && bordr.Content is Microsoft.Maui.Controls.Editor textEditor)
                {
                    borderView.Padding = 0;
                    if (freeTextView is FreeTextAnnotationView annotationView)
                    {
                        borderView.Content = CreateLabelFrame(annotationView, textEditor, bordr);

                        if (annotationView.Annotation is FreeTextAnnotation freeTextAnnotation)
                        {
                            freeTextAnnotation.IsNewlyAdded = false;
                            bool isTextChanged;
                            if (!freeTextAnnotation.IsConfirmed)
                            {
                                isTextChanged = (freeTextAnnotation.Text != textEditor.Text);
                                if (isTextChanged)
                                    freeTextAnnotation.SetText(textEditor.Text);
                            }
                            else
                            {
                                isTextChanged = (freeTextAnnotation.Text != textEditor.Text);
                                if (isTextChanged)
                                    freeTextAnnotation.SetText(textEditor.Text);
                            }
                        }
                    }
                }
            }
        }

        private Microsoft.Maui.Controls.Border CreateLabelFrame(FreeTextAnnotationView view, Microsoft.Maui.Controls.Editor editor, Microsoft.Maui.Controls.Border element)
        {
            editor.Unfocused -= this.Editor_Unfocused;
            editor.ParentChanged -= this.Editor_ParentChanged;
            editor.Completed -= this.OnTextEntered;

            editor.Unfocus();

            // Create a new Label for readOnly mode
            Label labelFor = view.GetLabel(editor.Text, editor.FontSize, editor.FontFamily, editor.TextColor);
            var newBorderView = new Microsoft.Maui.Controls.Border();
            newBorderView.Content = labelFor; // Set the Label as the content of the Border
            newBorderView.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle() { CornerRadius = new CornerRadius(0) };
            newBorderView.Padding = 0;

            newBorderView.HorizontalOptions = LayoutOptions.Fill;
            newBorderView.BackgroundColor = element.BackgroundColor;
            newBorderView.Stroke = element.BackgroundColor;
            return newBorderView;
        }

        private async void Editor_Unfocused(object? sender, FocusEventArgs e)
        {
            if (sender is CustomizedEditor editor)
            {
                await Task.Delay(10);
                editor.Focus();
            }
        }

        /// <summary>Detects when long press is performed.</summary>
        /// <param name="e">Pointer event argument</param>
        public void OnLongPress(LongPressEventArgs e)
        {
            if (this.pageLayoutMode == PageLayoutMode.Single)
            {
                if (this.Parent is PdfPageView currentPage)
                {
                    currentPage.OnLongPress(e);
                }
            }

            this.longPressedPoint = e.TouchPoint;
        }

        internal override bool CanSelectAnnotationOnTap(IView view, Point tapPoint)
        {
            if (this.Parent is PdfPageView view1 && view1.GetAnnotationMode() == AnnotationMode.InkEraser)
            {
                return false;
            }

            if (view is TextMarkupAnnotationView textMarkupAnnotationView)
            {
                if (textMarkupAnnotationView.Children != null && textMarkupAnnotationView.Children.Count > 0)
                {
                    for (int i2 = 0; i2 < textMarkupAnnotationView.ChildPlacedPageBounds.Count; i2++)
                    {
                        if (textMarkupAnnotationView.ChildPlacedPageBounds[i2].Contains(tapPoint))
                            return true;
                    }
                }

                return false;
            }
            else if (view is FreeTextAnnotationView freeTextAnnotationView)
            {
                if (this.GetUnscalableBounds(freeTextAnnotationView.Bounds).Contains(tapPoint))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (view is StickyNoteView stickyNoteAnnotationView)
            {
                if (this.GetUnscalableStickyAnnotationBounds(stickyNoteAnnotationView.Bounds).Contains(tapPoint))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return base.CanSelectAnnotationOnTap(view, tapPoint);
            }
        }

        /// <summary>Invoke when the cell has been touched.</summary>
        /// <param name="e">Detailed touch event argument</param>
        public override void OnTouch(PointerEventArgs e)
        {
            if (this.annotationMode == AnnotationMode.InkEraser)
                this.UpdateStylusTouchStatus(e);
            base.OnTouch(e);
            this.Touched?.Invoke(this, e);

            if (e.Action == Syncfusion.Maui.Core.Internals.PointerActions.Moved || e.Action == Syncfusion.Maui.Core.Internals.PointerActions.Pressed)
            {
                if (this.Parent != null && this.Parent is PdfPageView pdfPage)
                {
                    if (pdfPage.IsSearchInProgress())
                    {
                        pdfPage.RestrictSearchProcess(false);
                        pdfPage.SetTextInfoManager();
                        pdfPage.RestrictSearchProcess(true);
                    }
                }
            }
        }

        private void UpdateStylusTouchStatus(PointerEventArgs e)
        {
            if (this.Settings != null)
            {
                if (e.PointerDeviceType == PointerDeviceType.Stylus && this.Settings.Ink.TouchScreenInputMode == TouchScreenInputMode.Stylus)
                    this.Settings.Ink.IsStylusModeWithStylusTouch = true;
                else
                    this.Settings.Ink.IsStylusModeWithStylusTouch = false;
            }
        }
        internal override Microsoft.Maui.Graphics.RectF GetSelectedAnnotationBounds()
        {
            if (this.SelectedAnnotationView == null)
                return default;

            if (this.SelectedAnnotationView is IAnnotationView annotationView && annotationView.Annotation != null && annotationView.Annotation is StickyNoteAnnotation)
            {
                var borderThickness = AnnotationConstants.SelectionBorderThickness;

                var bounds = this.GetAnnotationBounds(this.SelectedAnnotationView);
                var x = (float)bounds.X + borderThickness / this.ZoomFactor;
                var y = (float)bounds.Y + borderThickness / this.ZoomFactor;
                var width = (float)(bounds.Width - 2f * (borderThickness / this.ZoomFactor));
                var height = (float)(bounds.Height - 2f * (borderThickness / this.ZoomFactor));
                return new Microsoft.Maui.Graphics.RectF(x, y, width, height);
            }

            return base.GetSelectedAnnotationBounds();
        }

        internal override bool CanEraseInkView(InteractiveGraphicsView interactiveGraphicsView)
        {
            if (interactiveGraphicsView is IAnnotationView annotationView && annotationView.Annotation != null && this.Settings != null)
            {
                Annotation annotation = annotationView.Annotation;
                return this.Settings.CanEdit(annotation);
            }
            return true;
        }
        internal void EraseInk(Annotation annotation, PointF point, float visibleInkHeight)
        {
            foreach (var child in this.Children)
            {
                if (child is InkDrawableView drawableView && drawableView is IAnnotationView annotationView && this.CanEraseInkView(drawableView))
                {
                    if (annotationView.Annotation.BoundingBox == annotation.BoundingBox)
                    {
                        var x = (float)(point.X * AnnotationConstants.PageSizeMultiplier);
                        var y = (float)(point.Y * AnnotationConstants.PageSizeMultiplier);
                        PointF newPoint = new PointF(x, y);

                        if (annotation is InkAnnotation inkAnnotation && annotationView.Annotation is InkAnnotation inkAnnotation1)
                        {
                            if (inkAnnotation.PointsCollection == inkAnnotation1.PointsCollection)
                            {
                                var newCollection = this.EraseInkPoints(newPoint, drawableView, visibleInkHeight);
                                inkAnnotation.PointsCollection = newCollection;
                            }
                        }
                    }
                }
            }
        }   
    }
}
