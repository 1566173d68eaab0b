/*
 * Models a closed shape given by a list of points, whose bounding box is recomputed from those
 * points plus the border width, and plus a further cloud-arc margin when the border style is
 * Cloudy. The constructors share one list instance among Points, InitialPoints and ChangingPoints,
 * apply the thickness, then record the resulting box in InitialBounds and ChangingBounds. Later
 * changes to the points, the thickness or the border style go back through UpdateBounds so the box
 * follows them.
 */
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents Polygon Annotation class.
    /// </summary>
    public class PolygonAnnotation : ShapeAnnotation
    {
        #region Fields

        private List<PointF> polygonPoints;

        private BorderStyle borderStyle;

        #endregion

        #region Internal Properties

        /// <summary>
        /// Bounding box recorded at the end of construction; SetThickness compares it with
        /// ChangingBounds.
        /// </summary>
        internal RectF? InitialBounds { get; set; }

        private List<PointF> _initialPoints;

        internal List<PointF> InitialPoints
        {
            set => _initialPoints = value;
        }

        internal List<PointF> ChangingPoints { get; set; }

        internal RectF? ChangingBounds { get; set; }

        internal PolygonAnnotation(List<PointF> polygonPoints, float thickness)
        {
            this.polygonPoints = polygonPoints;
            // All three references point at the same List instance, so edits to that list's items
            // show through Points, InitialPoints and ChangingPoints alike.
            InitialPoints = polygonPoints;
            ChangingPoints = polygonPoints;
            // BorderWidth starts at -1 in ShapeAnnotation, so any thickness other than -1 counts
            // as a change and UpdateBounds runs here; InitialBounds and ChangingBounds are both
            // still null at this point, and null equals null.
            SetThickness(thickness);
            UpdateBounds();
            InitialBounds = BoundingBox;
            ChangingBounds = BoundingBox;
        }

        internal PolygonAnnotation(List<PointF> polygonPoints, int pageNumber, float thickness)
        {
            this.polygonPoints = polygonPoints;
            InitialPoints = polygonPoints;
            ChangingPoints = polygonPoints;
            SetThickness(thickness);
            UpdateBounds();
            InitialBounds = BoundingBox;
            ChangingBounds = BoundingBox;
            PageNumber = pageNumber;
        }

        #endregion

        #region Overrides

        internal override void SetThickness(float thickness)
        {
            float initialThickness = this.BorderWidth;
            base.SetThickness(thickness);
            // A width of 0 before the call forces a recompute even when the new width is also 0;
            // otherwise the bounds are rebuilt only when the width actually changed.
            if (initialThickness == 0 || initialThickness != this.BorderWidth)
            {
                UpdateBounds();
                // While ChangingBounds still matches InitialBounds it moves to the new box; once
                // the two differ, a thickness change leaves ChangingBounds as it is.
                if (InitialBounds == ChangingBounds)
                {
                    ChangingBounds = BoundingBox;
                }
            }
        }

        #endregion

        #region Internal Method

        /// <summary>
        /// Needs at least one point, because Min and Max throw on an empty list. Example: points
        /// (10,20), (50,5) and (30,40) with BorderWidth 2 give left 8, top 3, right 52 and bottom
        /// 42, so the rectangle is (8, 3, 44, 39).
        /// </summary>
        internal void UpdateBounds()
        {
            float left = polygonPoints.Min(point => point.X);
            float right = polygonPoints.Max(point => point.X);
            float top = polygonPoints.Min(point => point.Y);
            float bottom = polygonPoints.Max(point => point.Y);
            left -= BorderWidth;
            top -= BorderWidth;
            right += BorderWidth;
            bottom += BorderWidth;
            // A cloudy border draws arcs outside the outline, so every side grows by
            // ArcSizeOfCloud on top of the border width.
            if (this.BorderStyle == BorderStyle.Cloudy)
            {
                left -= AnnotationConstants.ArcSizeOfCloud;
                top -= AnnotationConstants.ArcSizeOfCloud;
                right += AnnotationConstants.ArcSizeOfCloud;
                bottom += AnnotationConstants.ArcSizeOfCloud;
            }
            SetBounds(new Microsoft.Maui.Graphics.RectF(left, top, right - left, bottom - top));
        }
        #endregion

        #region Property

        /// <summary>
        /// Gets the points of annotation boundary.
        /// </summary>
        public List<PointF> Points
        {
            get
            {
                return polygonPoints;
            }

            set
            {
                // Lists are compared by reference: assigning the same list again after editing its
                // items does nothing, and the bounds are not recomputed.
                if (polygonPoints != value)
                {
                    bool isEventHandled = OnPropertyChanging("Points");

                    // A true result from OnPropertyChanging cancels the change, leaving both the
                    // points and the bounds as they were. InitialPoints and ChangingPoints keep
                    // their old list in either case.
                    if (!isEventHandled)
                    {
                        List<PointF> oldValue = polygonPoints;
                        polygonPoints = value;
                        UpdateBounds();
                        OnPropertyChanged("Points", oldValue, polygonPoints);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the style without raising change events, but still recomputes the bounds because
        /// switching to or from Cloudy changes the margin.
        /// </summary>
        internal void SetBorderStyleWithoutNotification(BorderStyle borderStyle)
        {
            this.borderStyle = borderStyle;
            UpdateBounds();
        }

        /// <summary>
        /// Gets the border style (Solid or Dashed or Inset or Beveled or Underline) of annotation.
        /// </summary>
        public BorderStyle BorderStyle
        {
            get
            {
                return borderStyle;
            }
        }

        #endregion
    }
}
