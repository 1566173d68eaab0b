using Syncfusion.Maui.PdfViewer;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a view for a shape annotation that draws a shape on the PDF document.
    /// </summary>
    internal class ShapeAnnotationView : Core.Annotations.ShapeDrawableView, IAnnotationView
    {
        #region Fields

        /// <summary>
        /// Holds annotation settings used for customization and configuration.
        /// </summary>
        private AnnotationSettings? annotationSetting;

        #endregion

        #region Properties

        /// <summary>
        /// Represents the multiplier used to adjust the dimensions of shape annotations.
        /// </summary>
        internal override float PageMultiplier
        {
            // This multiplier converts page-unit points and widths into view units.
            get => (float)AnnotationConstants.PageSizeMultiplier;
        }

        /// <summary>
        /// Provides the color of the selector border.
        /// </summary>
        internal override Microsoft.Maui.Graphics.Color SelectorColor
        {
            get
            {
                // Without settings the selector is transparent; an annotation that CanEdit rejects
                // gets the locked color.
                if (this.annotationSetting != null)
                {
                    if (this.annotationSetting.CanEdit(this.Annotation!))
                        return this.annotationSetting.Selector.Color;
                    else
                        return this.annotationSetting.Selector.LockedColor;
                }
                else
                {
                    return Microsoft.Maui.Graphics.Colors.Transparent;
                }
            }
        }

        /// <summary>
        /// Get the z-index value of the annotation
        /// </summary>
        internal override int OriginalZIndex
        {
            get
            {
                return this.Annotation!.ZOrder;
            }
        }

        /// <summary>
        /// Get the stroke color property value of the annotation
        /// </summary>
        internal override Microsoft.Maui.Graphics.Color StrokeColor
        {
            get
            {
                return this.Annotation!.Color;
            }
        }

        /// <summary>
        /// Get the Opacity property value of the annotation
        /// </summary>
        internal override float Opacity
        {
            get
            {
                return this.Annotation!.Opacity;
            }
        }

        /// <summary>
        /// Get the fill color property value of the annotation
        /// </summary>
        internal override Microsoft.Maui.Graphics.Color FillColor
        {
            get
            {
                return this.Annotation!.FillColor;
            }
        }

        /// <summary>
        /// Get the stroke thickness property value of the annotation
        /// </summary>
        internal override float StrokeThickness
        {
            get
            {
                // The width is scaled into view units; the base constructor receives the unscaled
                // BorderWidth.
                if (this.Annotation is ShapeAnnotation shapeAnnotation)
                    return (float)(shapeAnnotation.BorderWidth * AnnotationConstants.PageSizeMultiplier);
                return 0;
            }
        }

        /// <summary>
        /// Gets the original scale of the annotation view.
        /// This scale remains constant throughout the annotation's lifecycle and is used to maintain consistency in rendering and coordinate transformations.
        /// </summary>
        internal override float OriginalScale
        {
            get => (float)AnnotationConstants.ZoomFactor;
        }

        /// <summary>
        /// Gets or sets the annotation object associated with this view.
        /// </summary>
        public Annotation? Annotation { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeAnnotationView"/> class.
        /// </summary>
        /// <param name="annotation">The annotation object that contains information about the shape annotation.</param>
        /// <param name="type">represents the type of shape to be drawn.</param>
        /// <param name="annotationSetting">The settings used for the annotation.</param>
        internal ShapeAnnotationView(ShapeAnnotation annotation, Core.Annotations.ShapeType type, AnnotationSettings annotationSetting) : base(type, (float)annotation.BorderWidth, (float)annotation.Opacity, annotation.Color, annotation.FillColor)
        {
            // Annotation must be set before SetAutomationId reads its type.
            this.Annotation = annotation;
            // A zero anchor makes transforms pivot on the top-left corner.
            this.AnchorX = 0;
            this.AnchorY = 0;
            this.SetAutomationId();
            this.annotationSetting = annotationSetting;
            var multiplier = AnnotationConstants.PageSizeMultiplier;
            if (annotation is LineAnnotation lineAnnotation)
            {
                // Reads the first four Points values, so a line annotation needs at least four
                // entries. Each value is scaled into view coordinates.
                this.LinePoints = new float[] { (float)(lineAnnotation.Points[0] * multiplier), (float)(lineAnnotation.Points[1] * multiplier), (float)(lineAnnotation.Points[2] * multiplier), (float)(lineAnnotation.Points[3] * multiplier) };
            }
            else if (annotation is PolylineAnnotation polylineAnnotation)
            {
                var polylinePoints = new List<Microsoft.Maui.Graphics.PointF>();
                // Each vertex is scaled into view coordinates; an empty Points list gives an empty
                // polyline.
                for (int i = 0; i < polylineAnnotation.Points.Count; i++)
                    polylinePoints.Add(new Microsoft.Maui.Graphics.PointF((float)(polylineAnnotation.Points[i].X * multiplier), (float)(polylineAnnotation.Points[i].Y * multiplier)));
                this.PolylinePoints = polylinePoints;
            }
            else if (annotation is PolygonAnnotation polygonAnnotation)
            {
                // Only polygons and squares set a border style; lines and polylines keep the base
                // default.
                this.BorderStyle = ConvertBorderStyle(polygonAnnotation.BorderStyle);
                if (polygonAnnotation != null)
                {
                    var polylinePoints = new List<Microsoft.Maui.Graphics.PointF>();
                    for (int i = 0; i < polygonAnnotation.Points.Count; i++)
                        polylinePoints.Add(new Microsoft.Maui.Graphics.PointF((float)(polygonAnnotation.Points[i].X * multiplier), (float)(polygonAnnotation.Points[i].Y * multiplier)));
                    this.PolylinePoints = polylinePoints;
                }
            }
            else if (annotation is SquareAnnotation squareAnnotation)
            {
                this.BorderStyle = ConvertBorderStyle(squareAnnotation.BorderStyle);
            }
        }

        /// <summary>
        /// Converts border style from syncfusion.maui.pdfviewer to border style syncfusion.maui.core.annotation.
        /// </summary>
        /// <param name="borderStyle">border style from syncfusion.maui.pdfviewer.</param>
        /// <returns>border style syncfusion.maui.core.annotation.</returns>
        internal Core.Annotations.BorderStyle ConvertBorderStyle(PdfViewer.BorderStyle borderStyle)
        {
            // Solid is the fallback, so any PdfViewer style other than Cloudy maps to Solid.
            Core.Annotations.BorderStyle updatedBorderStyle = Core.Annotations.BorderStyle.Solid;
            switch (borderStyle)
            {
                case PdfViewer.BorderStyle.Solid:
                    updatedBorderStyle = Core.Annotations.BorderStyle.Solid;
                    break;
                case PdfViewer.BorderStyle.Cloudy:
                    updatedBorderStyle = Core.Annotations.BorderStyle.Cloudy;
                    break;
            }

            return updatedBorderStyle;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the automation identifier used to locate and interact with elements in the user interface (UI).
        /// Automation identifiers are essential for automated testing frameworks.
        /// </summary>
        public void SetAutomationId()
        {
            // An AutomationId that is already set is kept. Otherwise the id is the type name
            // without the namespace prefix.
            if (string.IsNullOrEmpty(this.AutomationId))
                this.AutomationId = this.Annotation!.GetType().ToString().Replace("Syncfusion.Maui.PdfViewer.", string.Empty);
        }

        #endregion
    }
}
