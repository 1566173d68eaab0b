/*
 * Models a straight line annotation as a four-element array holding start x, start y, end x and
 * end y, and keeps its bounding box in step with those points, the border width and the ending
 * style. Both constructors share one array for the current, initial and changing points and record
 * the resulting box as InitialBounds and ChangingBounds. UpdateBounds takes the box from the
 * endpoints, widens it for an open arrowhead and pads it by the border width; the Points setter
 * and SetThickness both call it.
 */
using Microsoft.Maui.Graphics;

using System;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// This is used for line annotation.
    /// </summary>
    public class LineAnnotation : ShapeAnnotation
    {
        /// <summary>
        /// Holds the initial line points.
        /// </summary>
        private float[]? initialPoints;

        /// <summary>
        /// Holds the line points.
        /// </summary>
        private float[] points;
        
        /// <summary>
        /// Set only by the constructors, because the public property has no setter.
        /// </summary>
        private LineEndingStyle lineEndingStyle;
        
        internal Nullable<RectF> InitialBounds { get; set; }

        internal float[] InitialPoints { set => this.initialPoints = value; }

        internal Nullable<RectF> ChangingBounds { get; set; }

        internal float[] ChangingPoints { get; set; }        
        
        /// <summary>
        /// Holds the smaller x and the smaller y of the two endpoints, so for a line from (10,50)
        /// to (40,20) it is (10,20), not the actual start point.
        /// </summary>
        internal PointF StartingPoint = new PointF();

        /// <summary>
        /// Holds the larger x and the larger y, which is (40,50) in the same example.
        /// </summary>
        internal PointF EndingPoint = new PointF();

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LineAnnotation"/> class.
        /// </summary>
        /// <param name="points">Specifies the points.</param>
        /// <param name="pageNumber">Specifies the page number.</param>
        /// <param name="bounds">Specifies the bounds.</param>
        /// <param name="lineEndingStyle">Specifies the line ending style.</param>
        internal LineAnnotation(float[] points, int pageNumber, RectF bounds, LineEndingStyle lineEndingStyle = LineEndingStyle.None)
        {
            this.lineEndingStyle = lineEndingStyle;
            // The array is stored by reference, so points, InitialPoints and ChangingPoints all
            // refer to the same array; it must hold at least four values or the indexing below
            // throws.
            this.points = points;
            InitialPoints = points;
            ChangingPoints = points;
            var x1 = Math.Min(points[0], points[2]);
            var y1 = Math.Min(points[1], points[3]);
            var x2 = Math.Max(points[0], points[2]);
            var y2 = Math.Max(points[1], points[3]);
            this.StartingPoint.X = x1;
            this.StartingPoint.Y = y1;
            this.EndingPoint.X = x2;
            this.EndingPoint.Y = y2;
            PageNumber = pageNumber;
            // Here the bounds come from the caller and not from UpdateBounds, so nothing checks
            // them against the points.
            SetBounds(bounds);
            InitialBounds = this.BoundingBox;
            ChangingBounds = this.BoundingBox;
        }
        #endregion

       
        /// <summary>
        /// Initializes a new instance of the <see cref="LineAnnotation"/> class.
        /// </summary>
        /// <param name="points">Specifies the points.</param>
        /// <param name="thickness">Specifies the thickness.</param>
        /// <param name="lineEndingStyle">Specifies the line ending style.</param>
        internal LineAnnotation(float[] points, float thickness, LineEndingStyle lineEndingStyle)
        {
            this.lineEndingStyle = lineEndingStyle;
            this.points = points;
            // The thickness is set before InitialBounds exists, so the override rebuilds the
            // bounds early; both snapshots are then overwritten from the final box below.
            this.SetThickness(thickness);
            InitialPoints = points;
            ChangingPoints = points;
            var x1 = Math.Min(points[0], points[2]);
            var y1 = Math.Min(points[1], points[3]);
            var x2 = Math.Max(points[0], points[2]);
            var y2 = Math.Max(points[1], points[3]);
            this.StartingPoint.X = x1;
            this.StartingPoint.Y = y1;
            this.EndingPoint.X = x2;
            this.EndingPoint.Y = y2;
            this.UpdateBounds();
            InitialBounds = this.BoundingBox;
            ChangingBounds = this.BoundingBox;
        }
        #region Public Properties

        /// <summary>
        /// Gets or sets the start and end points of a line annotation.
        /// </summary>
        public float[] Points
        {
            get
            {
                return points;
            }

            set
            {
                if (points != value)
                {
                    var isCancel = OnPropertyChanging("Points");
                    if (!isCancel)
                    {
                        var oldValue = points;
                        points = value;
                        OnPropertyChanged("Points", oldValue, points);
                        // Bounds are recomputed after the notification, so its handlers still see
                        // the previous BoundingBox.
                        this.UpdateBounds();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the line ending style for the annotation.
        /// </summary>
        public LineEndingStyle LineEndingStyle
        {
            get
            {
                return lineEndingStyle;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the border thickness.
        /// </summary>
        /// <param name="thickness">Specifies the thickness.</param>
        internal override void SetThickness(float thickness)
        {
            var firstThickness = BorderWidth;
            base.SetThickness(thickness);
            // The bounds are rebuilt only when the width was 0 before the call, so the padding is
            // applied once, on the first real thickness.
            if (firstThickness == 0)
            {
                this.UpdateBounds();
                // ChangingBounds follows the new box only while it still equals InitialBounds,
                // which leaves a box already changed elsewhere untouched.
                if(InitialBounds == ChangingBounds)
                {
                    ChangingBounds = this.BoundingBox;
                }                
            }
        }

        internal void UpdateBounds()
        {
            var startX = Math.Min(points![0], points[2]);
            var startY = Math.Min(points[1], points[3]);
            var endX = Math.Max(points[0], points[2]);
            var endY = Math.Max(points[1], points[3]);
            // An open ending adds two arrowhead wings at the end point, each ten border widths
            // long and 30 degrees off the line. For a line from (0,0) to (100,0) with width 2, the
            // wings land near (82.7,-10) and (82.7,10), and after padding the bounds become
            // (-2,-12,104,24).
            if (this.LineEndingStyle == LineEndingStyle.Open)
            {
                var lineAngle = (float)Math.Atan2(points[3] - points[1], points[2] - points[0]);
                var arrowHeadAngle = (float)(Math.PI / 6);
                var arrowheadLength = (float)(BorderWidth * 10);
                var arrowheadX1 = (float)(points[2] - arrowheadLength * Math.Cos(lineAngle + arrowHeadAngle));
                var arrowheadY1 = (float)(points[3] - arrowheadLength * Math.Sin(lineAngle + arrowHeadAngle));
                var arrowheadX2 = (float)(points[2] - arrowheadLength * Math.Cos(lineAngle - arrowHeadAngle));
                var arrowheadY2 = (float)(points[3] - arrowheadLength * Math.Sin(lineAngle - arrowHeadAngle));
                var minX = Math.Min(arrowheadX1, arrowheadX2);
                var minY = Math.Min(arrowheadY1, arrowheadY2);
                var maxX = Math.Max(arrowheadX1, arrowheadX2);
                var maxY = Math.Max(arrowheadY1, arrowheadY2);
                startX = Math.Min(startX, minX);
                startY = Math.Min(startY, minY);
                endX = Math.Max(endX, maxX);
                endY = Math.Max(endY, maxY);
            }
            // Padding by the border width on each side keeps the whole stroke inside the box.
            startX -= BorderWidth;
            startY -= BorderWidth;
            endX += BorderWidth;
            endY += BorderWidth;
            SetBounds(new RectF(startX, startY, endX - startX, endY - startY));
        }
        #endregion
    }
}
