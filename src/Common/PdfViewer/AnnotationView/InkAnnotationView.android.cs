using Syncfusion.Maui.Core.Annotations;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the view for displaying and interacting with a ink annotation.
    /// </summary>
    internal partial class InkAnnotationView : InkDrawableView, IAnnotationView
    {
        #region Fields

        /// <summary>
        /// Holds annotation settings used for customization and configuration.
        /// </summary>
        private AnnotationSettings? annotationSettings;

        #endregion

        #region Properties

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
        /// Provides the color of the selector border.
        /// </summary>
        internal override Microsoft.Maui.Graphics.Color SelectorColor
        {
            // Without settings the selector is transparent; an annotation that CanEdit rejects
            // gets the locked color.
            get
            {
                if (this.annotationSettings != null)
                {
                    if (this.annotationSettings.CanEdit(this.Annotation!))
                        return this.annotationSettings.Selector.Color;
                    else
                        return this.annotationSettings.Selector.LockedColor;
                }
                else
                {
                    return Microsoft.Maui.Graphics.Colors.Transparent;
                }
            }
        }

        /// <summary>
        /// Get the color property value of the annotation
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
        /// Gets the original scale of the annotation view.
        /// This scale remains constant throughout the annotation's lifecycle and is used to maintain consistency in rendering and coordinate transformations.
        /// </summary>
        internal override float OriginalScale
        {
            get => (float)AnnotationConstants.ZoomFactor;
        }

        /// <summary>
        /// Gets the stroke thickness of the annotation view.
        /// </summary>
        internal override float StrokeThickness
        {
            get
            {
                // The width is scaled by PageSizeMultiplier into view units; the base constructor
                // receives the unscaled BorderWidth.
                if (this.Annotation is InkAnnotation inkannotation)
                    return (float)(inkannotation.BorderWidth * AnnotationConstants.PageSizeMultiplier);
                return 0;
            }
        }

        /// <summary>
        /// Gets or sets the annotation object associated with this view.
        /// </summary>
        public Annotation? Annotation { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InkAnnotationView"/> class.
        /// </summary>
        /// <param name="annotation">The annotation object that contains information about the ink annotation.</param>
        /// <param name="annotationSetting">The settings used for the annotation.</param>       
        internal InkAnnotationView(InkAnnotation annotation, AnnotationSettings annotationSetting) : base((float)annotation.BorderWidth, (float)annotation.Opacity, annotation.Color)
        {
            // Annotation must be set before SetAutomationId, which reads its type.
            this.IsSignature = annotation.IsSignature;
            this.Annotation = annotation;
            // A zero anchor makes transforms pivot on the top-left corner.
            this.AnchorX = 0;
            this.AnchorY = 0;
            this.SetAutomationId();
            this.annotationSettings = annotationSetting;

            // Stored points are in page units; each value is scaled by PageSizeMultiplier into
            // view coordinates, keeping the stroke grouping.
            List<List<float>>? annotationPointsCollection = new List<List<float>>();
            foreach (var points in annotation.PointsCollection)
            {
                var pointsCollection = new List<float>();
                for (int i = 0; i < points.Count; i++)
                    pointsCollection.Add((float)(points[i] * AnnotationConstants.PageSizeMultiplier));

                annotationPointsCollection.Add(pointsCollection);
            }

            this.SetPointsCollection(annotationPointsCollection);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the automation identifier used to locate and interact with elements in the user interface (UI).
        /// Automation identifiers are essential for automated testing frameworks.
        /// </summary>
        public void SetAutomationId()
        {
            if (string.IsNullOrEmpty(this.AutomationId))
                this.AutomationId = this.Annotation!.GetType().ToString().Replace("Syncfusion.Maui.PdfViewer.", string.Empty);
        }

        /// <inheritdoc/>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // A zero-size allocation is ignored, so the points are never mapped into an empty
            // rectangle.
            if (this.Width > 0 && this.Height > 0)
            {
                // Only dry ink is transformed; ink still being drawn keeps its raw points.
                if (this.Annotation is InkAnnotation annotation && annotation.State == InkState.Dry)
                {
                    // Transform the ink points when its not a new ink
                    if (annotation.CanTransformPoints)
                    {
                        var margin = AnnotationConstants.SelectionBorderMargin;
                        var pageMultiplier = AnnotationConstants.PageSizeMultiplier;
                        double borderWidth = 0;
                        float zoomFactor = (float)AnnotationConstants.ZoomFactor;
                        // The zoom factor is floored at 1, so the border allowance never shrinks
                        // below its unzoomed size.
                        if (zoomFactor < 1) zoomFactor = 1;

                        if (this.Annotation is InkAnnotation inkAnnotation)
                            borderWidth = inkAnnotation.BorderWidth;

                        // Calculate the annotation position without the border width
                        double halfBorderWidth = borderWidth / 2d * pageMultiplier - margin;
                        // This maps view bounds back to page units without the border allowance.
                        // With BorderWidth 4, multiplier 2 and margin 3, halfBorderWidth = 4 / 2 *
                        // 2 - 3 = 1, so X 101 becomes (101 - 1) / 2 = 50.
                        float x = (float)((this.Bounds.X - halfBorderWidth) / pageMultiplier);
                        float y = (float)((this.Bounds.Y - halfBorderWidth) / pageMultiplier);
                        // Width and height add the allowance on both sides, scaled by zoom, where
                        // the position subtracts it once.
                        float w = (float)((this.Bounds.Width + (halfBorderWidth * 2 * (double)zoomFactor)) / pageMultiplier);
                        float h = (float)((this.Bounds.Height + (halfBorderWidth * 2 * (double)zoomFactor)) / pageMultiplier);

                        Microsoft.Maui.Graphics.RectF bounds = new Microsoft.Maui.Graphics.RectF(x, y, w, h);

                        // Transform the ink points on bounds changed in the ink annotation
                        annotation.TransformInkPointsOnBoundsChange(bounds);

                        // Update the view with the transformed points
                        List<List<float>>? annotationPointsCollection = new List<List<float>>();
                        // The transformed page-unit points are rescaled the same way as in the
                        // constructor and replace the drawn set.
                        foreach (var points in annotation.PointsCollection)
                        {
                            var pointsCollection = new List<float>();
                            for (int i = 0; i < points.Count; i++)
                                pointsCollection.Add((float)(points[i] * AnnotationConstants.PageSizeMultiplier));

                            annotationPointsCollection.Add(pointsCollection);
                        }

                        this.SetPointsCollection(annotationPointsCollection);
                        // The drawable is invalidated so the new points repaint.
                        this.InvalidateDrawable();
                    }

                    // Setting the flag after the check means a dry ink whose flag starts false
                    // keeps its points on this allocation and is transformed on later ones.
                    annotation.CanTransformPoints = true;
                }
            }
        }

        #endregion
    }
}
