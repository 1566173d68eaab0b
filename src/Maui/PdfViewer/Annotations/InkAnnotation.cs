using Microsoft.Maui.Graphics;

using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// This is used for ink annotation.
    /// </summary>
    public class InkAnnotation : Annotation
    {
        /// <summary>
        /// It holds the border width.
        /// </summary>
        private float borderWidth = -1;

        /// <summary>
        /// Holds the collection of points.
        /// </summary>
        private List<List<float>>? pointsCollection;

        /// <summary>
        /// Holds the border width value in the initial the signature inking is happen
        /// </summary>
        private float initialBorderWidth = -1;

        /// <summary>
        /// Holds the collection of initial points in the initial the signature inking is happen
        /// </summary>
        private List<List<float>>? initialPoints;

        /// <summary>
        /// Indicates whether the initial aspect ratio has been assigned.
        /// </summary>
        private bool isInitialAspectRatioAssigned = false;

        #region Internal Properties

        /// <summary>
        /// Gets or sets a value indicating whether the ink annotation points can be used in transform.
        /// </summary>
        internal bool CanTransformPoints { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating whether the ink annotation is signature form field or signature widget
        /// </summary>
        internal bool IsFormFieldSignature { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the signature widget is readonly is used to throw dialogbox when starting drawing on signature
        /// </summary>
        internal bool IsOnReadOnlySignatureField { get; set; }

        /// <summary>
        /// Gets or sets the aspect ratio of the annotation
        /// </summary>
        internal float AspectRatio { get; set; }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the annotation is signature or not.
        /// </summary>
        public bool IsSignature { get; set; }

        /// <summary>
        /// Gets or sets the location and size of the ink annotation.
        /// </summary>
        public RectF Bounds
        {
            get
            {
                return BoundingBox;
            }

            set
            {
                // This setter has no equality check, so assigning the current bounds still raises
                // both notifications. Only BoundingBox changes; the points are not transformed.
                var isCancel = OnPropertyChanging("Bounds");
                if (!isCancel)
                {
                    var oldValue = BoundingBox;
                    BoundingBox = value;
                    OnPropertyChanged("Bounds", oldValue, BoundingBox);
                }
            }
        }

        /// <summary>
        /// Gets or sets the border width of the ink annotation.
        /// </summary>
        public float BorderWidth
        {
            get
            {
                return borderWidth;
            }

            set
            {
                if (borderWidth != value)
                {
                    var isCancel = OnPropertyChanging("BorderWidth");
                    if (!isCancel)
                    {
                        var oldValue = borderWidth;
                        // SetThickness raises values below 1 to 1, so the changed notification can
                        // report a value other than the one assigned, e.g. 0.5 becomes 1. Bounds
                        // are not padded again here, because SetThickness adjusts them only when
                        // replacing -1.
                        this.SetThickness(value);
                        OnPropertyChanged("BorderWidth", oldValue, borderWidth);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the collection of points.
        /// </summary>
        public List<List<float>>? PointsCollection
        {
            get
            {
                return pointsCollection;
            }

            set
            {
                if (pointsCollection != value)
                {
                    var isCancel = OnPropertyChanging("PointsCollection");
                    if (!isCancel)
                    {
                        var oldValue = pointsCollection;
                        // The new list is read right away to compute bounds, so it must not be
                        // null. It becomes the baseline for later resizes, and point transforms
                        // are turned off.
                        pointsCollection = value;
                        CanTransformPoints = false;
                        this.BoundingBox = this.CalculateBoundsFromPoints();
                        this.InitialBounds = this.BoundingBox;
                        // Copies only the outer list; the inner point lists are shared with
                        // pointsCollection.
                        initialPoints = new List<List<float>>(this.pointsCollection!);
                        // Skipped only when the previous list existed and was empty. A null
                        // previous list yields null != 0, so it still notifies.
                        if (oldValue?.Count != 0)
                        {
                            OnPropertyChanged("PointsCollection", oldValue, pointsCollection);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the initial bounds of the annotation.
        /// </summary>
        internal RectF InitialBounds { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the signature added or not.
        /// </summary>
        internal InkState State { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="InkAnnotation"/> class.
        /// </summary>
        /// <param name="thickness">Specifies to set the thickness of the ink annotations.</param>
        /// <param name="points">Specifies to set the collection of points for ink annotation.</param>
        /// <param name="pageNumber">Specifies the zero-based index of the matched page.</param>
        /// <param name="pageHeight">Specifies the height of the page.</param>
        internal InkAnnotation(int thickness, List<List<float>> points, int pageNumber, float pageHeight)
        {
            this.pointsCollection = new List<List<float>>();
            this.PageNumber = pageNumber;
            // Points are copied pairwise into the new list, with y flipped against the page
            // height.
            SetPointsCollection(points, pageHeight);
            // Thickness is set before bounds are computed so CalculateBoundsFromPoints pads by it.
            // Whatever SetThickness does to BoundingBox is replaced by the next two lines.
            this.SetThickness(thickness);
            RectF bounds = this.CalculateBoundsFromPoints();
            SetBounds(bounds);
            this.InitialBounds = bounds;
            this.initialPoints = new List<List<float>>(this.pointsCollection);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InkAnnotation"/> class.
        /// </summary>
        /// <param name="points">Specifies to set the collection of points for ink annotation.</param>
        /// <param name="thickness">Specifies to set the thickness of the ink annotations.</param>
        /// <param name="state">Specifies to set the state of signature.</param>
        internal InkAnnotation(List<List<float>> points, float thickness, InkState state = InkState.Dry)
        {
            this.State = state;
            this.pointsCollection = points;
            this.SetThickness(thickness);
            RectF bounds = this.CalculateBoundsFromPoints();
            SetBounds(bounds);
            this.InitialBounds = bounds;
            this.initialPoints = new List<List<float>>(this.pointsCollection);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InkAnnotation"/> class.
        /// </summary>
        /// <param name="pointsCollection">Specifies to set the collection of points for ink annotation.</param>
        /// <param name="pageNumber">Specifies the zero-based index of the matched page.</param>
        public InkAnnotation(List<List<float>> pointsCollection, int pageNumber)
        {
            this.PageNumber = pageNumber;
            this.pointsCollection = pointsCollection;
            // BorderWidth is still -1 here, so these bounds are inset by 1 on each side until
            // SetThickness replaces the sentinel.
            RectF bounds = this.CalculateBoundsFromPoints();
            this.SetBounds(bounds);
            this.InitialBounds = bounds;
            this.initialPoints = new List<List<float>>(pointsCollection);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InkAnnotation"/> class.
        /// </summary>
        /// <param name="pointsCollection">Specifies to set the collection of points for ink annotation.</param>
        internal InkAnnotation(List<List<float>> pointsCollection)
        {
            this.pointsCollection = pointsCollection;
            RectF bounds = this.CalculateBoundsFromPoints();
            this.SetBounds(bounds);
            this.InitialBounds = bounds;
            this.initialPoints = new List<List<float>>(pointsCollection);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Updates the bounds using the thickness.
        /// </summary>
        /// <param name="firstThickness">Specifies to update the bounds by using the first thickness of the ink annotation.</param>
        /// <param name="finalThickness">Specifies to update the bounds by using the final thickness of the ink annotation.</param>
        internal void UpdateBoundsWithThickness(float firstThickness, float finalThickness)
        {
            float offset = finalThickness - firstThickness;
            // Grows every side by the thickness difference, e.g. going from 1 to 3 gives offset 2,
            // and width and height each gain 4.
            this.BoundingBox = new RectF(BoundingBox.X - offset, BoundingBox.Y - offset, BoundingBox.Width + 2 * offset, BoundingBox.Height + 2 * offset);
        }

        /// <summary>
        /// Calculates the bounds from the points.
        /// </summary>
        /// <returns> Returns the bounds for the current ink annotation..</returns>
        private RectF CalculateBoundsFromPoints()
        {
            // Each inner list holds flat x,y pairs: even indices are x, odd are y. With no points,
            // or only null or empty lists, the current BoundingBox is returned unchanged. Example:
            // points [0,0,10,5] with BorderWidth 1 give (-1, -1, 12, 7).
            var nonEmptyList = this.pointsCollection!.Where(list => list != null && list.Count >= 1);
            if (this.pointsCollection.Count > 0 && nonEmptyList.Any())
            {
                float left = this.pointsCollection
                .SelectMany(list => list.Where((x, index) => index % 2 == 0))
                .Min();
                float top = this.pointsCollection
                    .SelectMany(list => list.Where((y, index) => index % 2 != 0))
                    .Min();
                float right = this.pointsCollection
                .SelectMany(list => list.Where((x, index) => index % 2 == 0))
                .Max();
                float bottom = this.pointsCollection
                .SelectMany(list => list.Where((y, index) => index % 2 != 0))
                .Max();
                return new RectF(left - this.BorderWidth, top - this.BorderWidth, right - left + 2 * this.BorderWidth, bottom - top + 2 * BorderWidth);
            }
            else
            {
                return this.BoundingBox;
            }
        }

        /// <summary>
        /// This method is used to handle the bounds change of the annotation.
        /// </summary>
        /// <param name="newBounds">The current bounds of the annotation.</param>
        internal void TransformInkPointsOnBoundsChange(RectF newBounds)
        {
            double zoomFactor = AnnotationConstants.ZoomFactor;
            // Both rectangles have their border removed so only the stroke area is scaled. Points
            // are always mapped from initialPoints rather than the current ones, so repeated
            // resizes do not compound. Example: inner width 100 resized to 200 gives scale 2,
            // moving a point 10 from the left edge to 20.
            RectF newRect = new RectF(newBounds.X + BorderWidth, newBounds.Y + BorderWidth, newBounds.Width - 2 * BorderWidth, newBounds.Height - 2 * BorderWidth);
            RectF initialBounds;
            // Above zoom 1 only the initial width and height are multiplied by ZoomFactor, not its
            // origin.
            if (zoomFactor > 1)
                initialBounds = new RectF(InitialBounds.X + initialBorderWidth, InitialBounds.Y + initialBorderWidth, (float)(InitialBounds.Width * zoomFactor - 2 * initialBorderWidth), (float)(InitialBounds.Height * zoomFactor - 2 * initialBorderWidth));
            else
                initialBounds = new RectF(InitialBounds.X + initialBorderWidth, InitialBounds.Y + initialBorderWidth, InitialBounds.Width - 2 * initialBorderWidth, InitialBounds.Height - 2 * initialBorderWidth);
            float scaleFactorX = newRect.Width / initialBounds.Width;
            // A zero-width or zero-height initial inner box gives an infinite or NaN scale, since
            // float division does not throw.
            float scaleFactorY = newRect.Height / initialBounds.Height;
            List<List<float>> transformedInkAnnotation = new List<List<float>>();
            if (initialPoints != null)
            {
                for (int i = 0; i < this.initialPoints.Count; i++)
                {
                    List<float> row = this.initialPoints[i];
                    List<float> transformedRow = new List<float>();
                    // Rows must hold an even count; an unpaired last value would index past the
                    // end.
                    for (int j = 0; j < row.Count; j = j + 2)
                    {
                        // Transform x and y coordinates
                        float transformedX = (row[j] - initialBounds.X) * scaleFactorX + newRect.X;
                        float transformedY = (row[j + 1] - initialBounds.Y) * scaleFactorY + newRect.Y;
                        transformedRow.Add(transformedX);
                        transformedRow.Add(transformedY);
                    }
                    transformedInkAnnotation.Add(transformedRow);
                }
            }
            // Only the points change here; BoundingBox, InitialBounds and the initial points keep
            // their values. With no initial points the collection becomes empty.
            this.pointsCollection = transformedInkAnnotation;
        }

        internal void SetAspectRatio(float aspectRatio)
        {
            // Only the first call takes effect; later ratios are ignored.
            if (!isInitialAspectRatioAssigned)
            {
                AspectRatio = aspectRatio;
                isInitialAspectRatioAssigned = true;
            }
        }

        /// <summary>
        /// Sets the thickness.
        /// </summary>
        /// <param name="thickness">Specifies to set the thickness.</param>
        internal void SetThickness(float thickness)
        {
            // Values below 1, including 0 and negatives, are raised to 1.
            thickness = thickness < 1 ? 1 : thickness;
            var firstThickness = this.BorderWidth;
            this.borderWidth = thickness;
            // Bounds move only when replacing the -1 sentinel. The offset is then thickness + 1,
            // which undoes the 1-unit inset of bounds computed with width -1 and then pads by the
            // thickness. Example: thickness 2 gives offset 3.
            if (firstThickness == -1)
            {
                this.UpdateBoundsWithThickness(firstThickness, thickness);
                this.InitialBounds = this.BoundingBox;
            }

            // The first thickness is kept as the border baseline that
            // TransformInkPointsOnBoundsChange strips from InitialBounds.
            if (this.initialBorderWidth == -1)
                this.initialBorderWidth = thickness;
        }

        /// <summary>
        /// Sets points collection.
        /// </summary>
        /// <param name="points">Specifies to set the collection of points for ink annotation.</param>
        /// <param name="height">Specifies to set the height.</param>
        private void SetPointsCollection(List<List<float>> points, float height)
        {
            foreach (List<float> column in points)
            {
                List<float> tempVal = new List<float>();
                // Stops at Count - 1 so a trailing unpaired value is dropped. Y is flipped against
                // the height, e.g. height 792 and y 100 give 692.
                for (int i = 0; i < column.Count - 1; i += 2)
                {
                    float x = column[i];
                    float y = height - column[i + 1];
                    tempVal.Add(x);
                    tempVal.Add(y);
                }

                this.pointsCollection!.Add(tempVal);
            }
        }

        /// <summary>
        /// Sets the rotated points of the collection
        /// </summary>
        /// <param name="rotatedPoints"> specifies the collection of rotated points</param>
        internal void SetRotatedPointsCollection(List<List<float>> rotatedPoints)
        {
            // The caller's list becomes the live points. initialPoints is then replaced by an
            // outer copy, so adding or removing strokes in the live list leaves the baseline
            // intact.
            this.pointsCollection = this.initialPoints = rotatedPoints;
            RectF bounds = this.CalculateBoundsFromPoints();
            SetBounds(bounds);
            this.InitialBounds = bounds;
            this.initialPoints = new List<List<float>>(this.pointsCollection);
        }

        #endregion
    }
}
