/*
 * Models an open line through a list of points, whose bounding box is the points' extremes widened
 * by the border width on every side. The constructors share one list instance among Points,
 * InitialPoints and ChangingPoints, set the thickness, and record the resulting box in
 * InitialBounds and ChangingBounds. Later, assigning a new list or changing the thickness
 * recomputes the box through UpdateBounds.
 */
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents Polyline Annotation class.
    /// </summary>
    public class PolylineAnnotation : ShapeAnnotation
    {
        #region Fields
        private List<PointF> polylinePoints;
        #endregion

        #region Internal Property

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

        internal PolylineAnnotation(List<PointF> polylinePoints, float thickness)
        {
            this.polylinePoints = polylinePoints;
            // InitialPoints and ChangingPoints reference the same List as polylinePoints; nothing
            // is copied.
            InitialPoints = polylinePoints;
            ChangingPoints = polylinePoints;
            // BorderWidth is -1 until first set, so this call counts as a change and recomputes
            // the bounds while both stored boxes are still null.
            SetThickness(thickness);
            this.UpdateBounds();
            InitialBounds = BoundingBox;
            ChangingBounds = BoundingBox;
        }

        internal PolylineAnnotation(List<PointF> polylinePoints, int pageNumber, float thickness)
        {
            this.polylinePoints = polylinePoints;
            InitialPoints = polylinePoints;
            ChangingPoints = polylinePoints;
            SetThickness(thickness);
            this.UpdateBounds();
            InitialBounds = BoundingBox;
            ChangingBounds = BoundingBox;
            this.PageNumber = pageNumber;
        }

        internal override void SetThickness(float thickness)
        {
            float initialThickness = this.BorderWidth;
            base.SetThickness(thickness);
            // A width that was 0 before always triggers a recompute; otherwise only a real change
            // in width does.
            if (initialThickness == 0 || initialThickness != this.BorderWidth)
            {
                this.UpdateBounds();
                // ChangingBounds follows the new box only while it still matches InitialBounds.
                if (InitialBounds == ChangingBounds)
                {
                    ChangingBounds = BoundingBox;
                }
            }
        }

        #endregion
        #region Internal Methods

        /// <summary>
        /// Throws on an empty list, because Min and Max need at least one item. Example: points
        /// (0,0) and (100,40) with BorderWidth 3 give the rectangle (-3, -3, 106, 46).
        /// </summary>
        internal void UpdateBounds()
        {
            float left = polylinePoints.Min(point => point.X);
            float right = polylinePoints.Max(point => point.X);
            float top = polylinePoints.Min(point => point.Y);
            float bottom = polylinePoints.Max(point => point.Y);
            left -= BorderWidth;
            top -= BorderWidth;
            right += BorderWidth;
            bottom += BorderWidth;
            SetBounds(new Microsoft.Maui.Graphics.RectF(left, top, right - left, bottom - top));
        }
        #endregion

        #region Property
        /// <summary>
        /// Gets the collection of points that compose the polyline annotation.
        /// </summary>
        public List<PointF> Points
        {
            get
            {
                return polylinePoints;
            }

            set
            {
                // Reference comparison: reassigning the same list after editing its items leaves
                // the bounds stale.
                if (polylinePoints != value)
                {
                    bool isEventHandled = OnPropertyChanging("Points");

                    // A true result from OnPropertyChanging cancels the assignment and the bounds
                    // update.
                    if (!isEventHandled)
                    {
                        List<PointF> oldValue = polylinePoints;
                        polylinePoints = value;
                        this.UpdateBounds();
                        OnPropertyChanged("Points", oldValue, polylinePoints);
                    }
                }
            }
        }
        #endregion
    }
}
