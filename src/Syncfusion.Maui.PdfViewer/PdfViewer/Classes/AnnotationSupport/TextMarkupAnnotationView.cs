/*
 * Renders a highlight, underline, strike-out or squiggly annotation as a set of child shapes, one
 * per text bound rectangle. The constructor calls DrawMarkupAnnotations. That method scales the
 * annotation's bounding box and each text rectangle by AnnotationConstants.PageSizeMultiplier and
 * the zoom factor, and makes each rectangle relative to the padded, zoomed bounding box.
 * GetTransformedBounds adjusts each rectangle for page rotation and, for squiggly, for the wave's
 * own offset. The matching Create method then builds the shape and places it with AbsoluteLayout
 * bounds. Each rectangle's zoom-free bounds are also kept in ChildPlacedPageBounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Pdf;
using Path = Microsoft.Maui.Controls.Shapes.Path;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the view of the text markup annotation.
    /// </summary>
    internal class TextMarkupAnnotationView : TextMarkupView,IAnnotationView
    {
        /// <summary>
        /// Collection of the child size.
        /// </summary>
        private List<Microsoft.Maui.Graphics.Rect> childPlacedPageBounds = new List<Microsoft.Maui.Graphics.Rect>();
        /// <summary>
        /// References the annotations setting.
        /// </summary>
        private AnnotationSettings annotationSettings;
        
        /// <summary>
        /// Gets or sets the annotation.
        /// </summary>
        public Annotation Annotation { get; set; }

        /// <summary>
        /// Has one entry per child shape, added in the same order as the children. Each entry is
        /// scaled by PageSizeMultiplier with the zoom divided back out.
        /// </summary>
        internal List<Microsoft.Maui.Graphics.Rect> ChildPlacedPageBounds { get => childPlacedPageBounds; }

        /// <summary>
        /// Gets the selector color.
        /// </summary>
        internal override Microsoft.Maui.Graphics.Color SelectorColor
        {
            // With no settings the selector is Transparent. Otherwise CanEdit picks between the
            // normal selector color and the locked color.
            get
            {
                if (annotationSettings != null)
                {
                    if (annotationSettings.CanEdit(this.Annotation))
                        return annotationSettings.Selector.Color;
                    else
                        return annotationSettings.Selector.LockedColor;
                }
                else
                {
                    return Microsoft.Maui.Graphics.Colors.Transparent;
                }
            }
        }

        /// <summary>
        /// Gets the available zOrder value.
        /// </summary>
        internal override int OriginalZIndex
        {
            get { return this.Annotation.ZOrder; }
        }

        /// <summary>
        /// Gets the alpha value for the annotation.
        /// </summary>
        internal override float Opacity { get { return this.Annotation.Opacity; } }

        /// <summary>
        /// Initializes the new instance of <see cref="TextMarkupAnnotationView" /> class.
        /// </summary>
        /// <param name="e">Specifies the annotation.</param>
        /// <param name="i">Specifies the annotation settings.</param>
        internal TextMarkupAnnotationView(Annotation e,AnnotationSettings i)
        {
            // Anchoring at the top-left makes any scale or rotation applied to this view pivot on
            // its origin.
            this.AnchorX = 0;
            this.AnchorY = 0;
            this.Annotation= e;
            // This runs after Annotation is set, because it reads the annotation's runtime type.
            SetAutomationId();
            annotationSettings = i;
            // The children are created once, here in the constructor, using the ZoomFactor in
            // effect at that moment.
            this.DrawMarkupAnnotations(e);
        }

        /// <summary>
        /// Initializes the automation id for the annotaion.
        /// </summary>
        public void SetAutomationId()
        {
            if (string.IsNullOrEmpty(this.AutomationId))
            {
                this.AutomationId = this.Annotation.GetType().ToString().Replace("Syncfusion.Maui.PdfViewer.", string.Empty);
            }
        }
       
        /// <summary>
        /// Draws the shape if annotation is textmarkup annotation.
        /// </summary>
        /// <param name="e">Specifies the annotation.</param>
        internal void DrawMarkupAnnotations(Annotation e)
        {
            double zoomValue = 1;
            // A zoom factor of 1 or less is treated as 1, so zooming out never shrinks the shapes.
            // Only zooming in scales them.
            if (AnnotationConstants.ZoomFactor > 1)
            {
                zoomValue = AnnotationConstants.ZoomFactor;
            }
            Microsoft.Maui.Graphics.Rect pageBounds = e.BoundingBox;
            // The X and Y algebra works out to X*PageSizeMultiplier*zoom minus
            // SelectionBorderMargin. The origin therefore shifts by the fixed margin at any zoom,
            // while width and height grow by 2*SelectionBorderMargin*zoom.
            Microsoft.Maui.Graphics.Rect zoomedPageBounds = new Microsoft.Maui.Graphics.Rect(
                (pageBounds.X * AnnotationConstants.PageSizeMultiplier - AnnotationConstants.SelectionBorderMargin / zoomValue) * zoomValue,
                (pageBounds.Y * AnnotationConstants.PageSizeMultiplier - AnnotationConstants.SelectionBorderMargin / zoomValue) * zoomValue,
                (pageBounds.Width * AnnotationConstants.PageSizeMultiplier + 2 * AnnotationConstants.SelectionBorderMargin) * zoomValue,
                (pageBounds.Height * AnnotationConstants.PageSizeMultiplier + 2 * AnnotationConstants.SelectionBorderMargin) * zoomValue
            );
            var fillColor = e.Color;
            var alpha = e.Opacity;
            // These defaults apply when the annotation is none of the four markup types. In that
            // case bounds stays empty and no children are created.
            TextMarkupAnnotationType type = TextMarkupAnnotationType.Highlight;
            List<Microsoft.Maui.Graphics.RectF> bounds = new List<Microsoft.Maui.Graphics.RectF>();
            PdfPageRotateAngle rotation = PdfPageRotateAngle.RotateAngle0;
            // Each markup type supplies its own text rectangles and page rotation. The first
            // matching type wins.
            if (e is HighlightAnnotation highlight)
            {
                bounds = highlight.TextBoundsCollection;
                rotation = highlight.Rotation;
                type = TextMarkupAnnotationType.Highlight;
            }
            else if (e is UnderlineAnnotation underline)
            {
                bounds = underline.TextBoundsCollection;
                rotation = underline.Rotation;
                type = TextMarkupAnnotationType.Underline;
            }
            else if (e is StrikeOutAnnotation strikeout)
            {
                bounds = strikeout.TextBoundsCollection;
                rotation = strikeout.Rotation;
                type = TextMarkupAnnotationType.StrikeOut;
            }
            else if (e is SquigglyAnnotation squiggly)
            {
                bounds = squiggly.TextBoundsCollection;
                rotation = squiggly.Rotation;
                type = TextMarkupAnnotationType.Squiggly;
            }
     
            // Each rectangle in TextBoundsCollection becomes exactly one child shape and one
            // ChildPlacedPageBounds entry.
            for (int slice = 0; slice < bounds.Count; slice++)
            {
                double underlineOffset = 0;
                Microsoft.Maui.Graphics.RectF bound = bounds[slice];
                // The rectangle is scaled the same way as the bounding box, by PageSizeMultiplier
                // times zoom, but without the border margin.
                bound = new Microsoft.Maui.Graphics.Rect(bound.X * AnnotationConstants.PageSizeMultiplier * zoomValue, bound.Y * AnnotationConstants.PageSizeMultiplier * zoomValue, bound.Width * AnnotationConstants.PageSizeMultiplier * zoomValue, bound.Height *  AnnotationConstants.PageSizeMultiplier * zoomValue);
                // The thickness is taken from the rectangle's extent across the text. For
                // unrotated text that is its height: a scaled height of 20 gives
                // 20*PageSizeMultiplier*0.05. For 90 and 270 degrees it is the width.
                if (rotation == PdfPageRotateAngle.RotateAngle0 || rotation == PdfPageRotateAngle.RotateAngle180)
                {
                    underlineOffset = bound.Height * AnnotationConstants.PageSizeMultiplier * 0.05;
                }
                else
                {
                    underlineOffset = bound.Width * AnnotationConstants.PageSizeMultiplier * 0.05;
                }
                // The rectangle becomes relative to the padded box's origin, with the extra
                // positioning that squiggly needs applied on top.
                Microsoft.Maui.Graphics.Rect rotatedBound = GetTransformedBounds(bound, zoomedPageBounds, type, rotation, underlineOffset);
 
                if (type == TextMarkupAnnotationType.Highlight)
                {
                    // A highlight fills the entire rotated rectangle, so rotation needs no special
                    // handling here.
                    Path path = CreateHighlightPath(fillColor, alpha);
                    SetLayoutBounds(path,rotatedBound);
 
                    this.Children.Add(path);
                }
                else if (type == TextMarkupAnnotationType.Underline)
                {
                    // The line is lengthened along the text direction by half the thickness. For
                    // rotated pages that direction is vertical, so the height grows instead of the
                    // width.
                    if (rotation == PdfPageRotateAngle.RotateAngle90 || rotation == PdfPageRotateAngle.RotateAngle270)
                    {
                        rotatedBound.Height = rotatedBound.Height + underlineOffset / 2;
                    }
                    else
                    {
                        rotatedBound.Width = rotatedBound.Width + underlineOffset / 2;
                    }
            
                    // The lengthened rectangle is used both to build the line and to lay it out,
                    // so the two stay consistent.
                    Line line = CreateUnderline(fillColor, alpha, underlineOffset, rotatedBound, rotation);
                    SetLayoutBounds(line,rotatedBound);
                    this.Children.Add(line);
                }
                else if (type == TextMarkupAnnotationType.StrikeOut)
                {
                    if (rotation == PdfPageRotateAngle.RotateAngle90 || rotation == PdfPageRotateAngle.RotateAngle270)
                    {
                        rotatedBound.Height = rotatedBound.Height + underlineOffset / 2;
                    }
                    else
                    {
                        rotatedBound.Width = rotatedBound.Width + underlineOffset / 2;
                    }
                   
                    var strikeoutLine = CreateStrikeoutLine(fillColor, alpha, underlineOffset, rotatedBound, rotation);
                    SetLayoutBounds(strikeoutLine,rotatedBound);
                    this.Children.Add(strikeoutLine);
                }
                else if (type == TextMarkupAnnotationType.Squiggly)
                {
                    // The squiggly path rotates itself for 90 and 270 degrees. Its bounds were
                    // already swapped and shifted in GetTransformedBounds.
                    var geometry = CreateSquigglyPath(fillColor, alpha, rotatedBound, rotation);
                    SetLayoutBounds(geometry,rotatedBound);
                    this.Children.Add(geometry);
                }
 
                // The zoom is divided back out, leaving bounds scaled only by PageSizeMultiplier.
                // For example, a zoom of 2 turns a width of 40 back into 20.
                bound = new Microsoft.Maui.Graphics.Rect(bound.X / zoomValue, bound.Y / zoomValue, bound.Width / zoomValue, bound.Height / zoomValue);
                ChildPlacedPageBounds.Add(bound);
            }
        }
        /// <summary>
        /// Obtains the transformed bounds.
        /// </summary>
        private Microsoft.Maui.Graphics.Rect GetTransformedBounds(Microsoft.Maui.Graphics.Rect originalBound, Microsoft.Maui.Graphics.Rect zoomedPageBound, TextMarkupAnnotationType type, PdfPageRotateAngle rotation, double offset)
        {
            // Subtracting the padded box's origin makes the position relative to this view's own
            // coordinate space. Width and height are left unchanged.
            Microsoft.Maui.Graphics.Rect normalizedBound = new Microsoft.Maui.Graphics.Rect(originalBound.X - zoomedPageBound.X, originalBound.Y - zoomedPageBound.Y, originalBound.Width, originalBound.Height);
                if (type == TextMarkupAnnotationType.Squiggly)
                {
                    // For 90 and 270 degrees this swaps the axes so the wave can be built
                    // horizontally and rotated afterwards.
                    normalizedBound = GetZeroDegreeSquigglyPosition(normalizedBound, rotation);
                }
                return GetRotatedTextMarkUpPosition(normalizedBound, type, rotation, offset);
        }

 
        /// <summary>
        /// Draws the path using highlight annotation data.
        /// </summary>
        /// <param name="fillColor">Represents the fill color of the annotation.</param>
        /// <param name="alpha">Represents the alpha value of the annotation.</param>
        private Path CreateHighlightPath(Microsoft.Maui.Graphics.Color fillColor, double alpha)
        {
            Path rectPath = new Path();
            // The fill uses 30% of the annotation's opacity. An opacity of 1 gives an alpha
            // multiplier of 0.3, and 0.5 gives 0.15.
            Microsoft.Maui.Graphics.Color semiTransparentColor = fillColor.MultiplyAlpha((float)alpha * 0.3f);
            rectPath.Fill = semiTransparentColor;
            rectPath.BackgroundColor = semiTransparentColor;
            return rectPath;
        }
 
        /// <summary>
        ///Draws the underline for the underline annotation.
        /// </summary>
        /// <param name="fillColor">Represents the fill color of the annotation.</param>
        /// <param name="alpha">Represents the alpha value of the annotation.</param>
        /// <param name="strokeThickness">Represents the holding the strokethickness value, that depends upon the zoom value.</param>
        /// <param name="bound">Represents the bounds of the line.</param>
        /// <param name="rotation">Represents the page rotation.</param>
        private Line CreateUnderline(Microsoft.Maui.Graphics.Color fillColor, double alpha, double strokeThickness, Microsoft.Maui.Graphics.Rect bound, PdfPageRotateAngle rotation)
        {
            Line underline = new Line();
            //To rotate 0 degree
            if (rotation == PdfPageRotateAngle.RotateAngle0)
            {
                underline.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.End;
                underline.HeightRequest = strokeThickness;
            }
            //To rotate 180 degree
            else if (rotation == PdfPageRotateAngle.RotateAngle180)
            {
                underline.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Start;
                underline.HeightRequest = strokeThickness;
            }
            // To rotate 90 degree
            else if (rotation == PdfPageRotateAngle.RotateAngle90)
            {
                underline.HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Start;
                underline.WidthRequest = strokeThickness;
            }
            // To rotate 270 degree
            else
            {
                underline.HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.End;
                underline.WidthRequest = strokeThickness;
            }
            underline.BackgroundColor = fillColor.MultiplyAlpha((float)alpha);
            underline.Fill = fillColor.MultiplyAlpha((float)alpha);
            // The thickness never drops below 0.5, even when the text rectangle is very small.
            underline.StrokeThickness = Math.Max(0.5, strokeThickness); ;
            return underline;
        }
 
 
    /// <summary>
    ///Draws the underline for the strike out annotation.
    /// </summary>
    /// <param name="fillColor">Represents the fill color of the annotation.</param>
    /// <param name="alpha">Represents the alpha value of the annotation.</param>
    /// <param name="strokeThickness">Represents the holding the strokethickness value, that depends upon the zoom value.</param>
    /// <param name="bound">Represents the bounds of the line.</param>
    /// <param name="rotation">Represents the page rotation.</param>
    private Line CreateStrikeoutLine(Microsoft.Maui.Graphics.Color fillColor, double alpha, double strokeThickness, Microsoft.Maui.Graphics.Rect bound, PdfPageRotateAngle rotation)
    {
        Line strikeoutLine = new Line();
        // The strip is centered across the text: vertically for 0 and 180 degrees, horizontally
        // for 90 and 270.
        if (rotation == PdfPageRotateAngle.RotateAngle0 || rotation == PdfPageRotateAngle.RotateAngle180)
        {
            strikeoutLine.VerticalOptions = Microsoft.Maui.Controls.LayoutOptions.Center;
            strikeoutLine.HeightRequest = strokeThickness;
        }
        else
        {
            strikeoutLine.HorizontalOptions = Microsoft.Maui.Controls.LayoutOptions.Center;
            strikeoutLine.WidthRequest = strokeThickness;
        }
        strikeoutLine.BackgroundColor = fillColor.MultiplyAlpha((float)alpha);
        strikeoutLine.Fill = fillColor.MultiplyAlpha((float)alpha);
        strikeoutLine.StrokeThickness = Math.Max(0.5, strokeThickness);
        return strikeoutLine;
    }
 
    /// <summary>
    ///Draws the squiggly annotation.
    /// </summary>
    /// <param name="fillColor">Represents the stroke color of the annotation.</param>
    /// <param name="alpha">Represents the alpha value of the annotation.</param>
    /// <param name="bound">Represents the bounds of the squiggly line.</param>
    /// <param name="rotation">Represents the page rotation.</param>
    internal Path CreateSquigglyPath(Microsoft.Maui.Graphics.Color fillColor, double alpha, Microsoft.Maui.Graphics.Rect bound, PdfPageRotateAngle rotation)
    {
        double zoomValue = 1;
 
        // A zoom below 1 is treated as 1, so the stroke is never thinner than 0.5.
        if ((AnnotationConstants.ZoomFactor) >= 1)
        {
            zoomValue = AnnotationConstants.ZoomFactor;
        }
 
        else
        {
            zoomValue = 1;
        }
 
        // The wave starts inset by 13% of the height on both axes and runs horizontally for the
        // full width. The amplitude passed in is the rectangle's height.
        Path calculatedPath = GetSquigglyGeometry(new Microsoft.Maui.Graphics.Point(bound.Height * 0.13, bound.Height * 0.13),
            new Microsoft.Maui.Graphics.Point(bound.Height * 0.13 + bound.Width, bound.Height * 0.13), bound.Height);
     
        calculatedPath.Stroke = fillColor.MultiplyAlpha((float)alpha);
        calculatedPath.StrokeThickness = 0.5;
        // The base stroke of 0.5 scales with zoom. At a zoom of 3 it becomes 1.5.
        calculatedPath.StrokeThickness *= zoomValue;
 
        // The wave is always built horizontally. For vertical text it is rotated about its
        // top-left corner by the angle ConversionUtil derives from the page rotation.
        if (rotation == PdfPageRotateAngle.RotateAngle90 || rotation == PdfPageRotateAngle.RotateAngle270)
        {
            calculatedPath.AnchorX = 0;
            calculatedPath.AnchorY = 0;
            calculatedPath.Rotation = ConversionUtil.ConvertPdfRotateAngleToDouble(rotation);
        }
        return calculatedPath;
    }
    
    #region Helper methods
    private void SetLayoutBounds(View child, Microsoft.Maui.Graphics.Rect bounds)
    {
        // This only sets the AbsoluteLayout attached bounds on the child. Positioning happens when
        // the parent lays out its children.
        AbsoluteLayout.SetLayoutBounds(child, bounds);
    }
    #endregion
    #region Squiggly position properties
 
    private Microsoft.Maui.Graphics.Rect GetZeroDegreeSquigglyPosition(Microsoft.Maui.Graphics.Rect bound, PdfPageRotateAngle rotation)
    {
        Microsoft.Maui.Graphics.Rect newBound = bound;
        // Swapping both position and size turns a vertical text rectangle into the horizontal one
        // that the wave is built from. Other rotations pass through unchanged.
        if ((rotation == PdfPageRotateAngle.RotateAngle90) || (rotation == PdfPageRotateAngle.RotateAngle270))
        {
            newBound.X = bound.Y;
            newBound.Y = bound.X;
            newBound.Width = bound.Height;
            newBound.Height = bound.Width;
        }
 
        return newBound;
    }
 
    private Microsoft.Maui.Graphics.Rect GetRotatedTextMarkUpPosition(Microsoft.Maui.Graphics.Rect bound, TextMarkupAnnotationType type, PdfPageRotateAngle rotation, double offset)
    {
        if (type == TextMarkupAnnotationType.Squiggly)
        {
            // All the 0.13 shifts cancel the wave's built-in start inset of 0.13*height. Only
            // squiggly is adjusted; other types are returned as given.
            if (rotation == PdfPageRotateAngle.RotateAngle0)
            {
                // Moving left by the inset puts the wave's start on the text's left edge. Placing
                // Y at bottom minus the inset lands the wave's baseline on the text's bottom edge,
                // so the wave swings between the bottom and 13% of the height above it.
                bound.X = bound.X - (bound.Height * 0.13);
                bound.Y = bound.Bottom - bound.Height * 0.13;
            }
 
            else if (rotation == PdfPageRotateAngle.RotateAngle180)
            {
                // Only X is corrected here. Y keeps the top edge, so the wave runs along the top
                // of the text.
                bound.X = bound.X - (bound.Height * 0.13);
            }
 
            else if (rotation == PdfPageRotateAngle.RotateAngle90)
            {
                // For 90 degrees the swapped coordinates are moved back. The shift accounts for
                // the later rotation about the top-left corner, which turns the inset in a
                // different direction.
                var ofsetX = bound.X;
                bound.X = bound.Y + (bound.Height * 0.13);
                bound.Y = ofsetX - (bound.Height * 0.13);
            }
 
            else if (rotation == PdfPageRotateAngle.RotateAngle270)
            {
                var offsetX = bound.X;
                // For 270 degrees the rotation pivot is moved to the far corner, one height along
                // X and one width along Y, before the inset correction is applied.
                bound.X = bound.Y + bound.Height - (bound.Height * 0.13);
                bound.Y = offsetX + bound.Width + (bound.Height * 0.13);
            }
 
            return bound;
        }
        else
            return bound;
    }
    #endregion
 
    #region Geometry generation
    /// <summary>
    /// Gets the geometry path using the start and end point.
    /// </summary>
    /// <param name="start">Specifies the start point.</param>
    /// <param name="end">Specifies the end point.</param>
    /// <param name="strokeHeight">Specifies the stroke height</param>
    /// <returns>Represents the geometry path builder</returns>
    private Path GetSquigglyGeometry(Microsoft.Maui.Graphics.Point start, Microsoft.Maui.Graphics.Point end, double strokeHeight)
    {
        double a = start.X - end.X;
        double b = start.Y - end.Y;
        // This is the straight-line distance between start and end. Both points share the same Y
        // here, so it equals the width.
        double distance = Math.Sqrt(a * a + b * b);
 
        double x = start.X;
        double y = start.Y;
 
        PathGeometry geometry = new PathGeometry();
        PathFigure pathFigure = new PathFigure();
        pathFigure.StartPoint = start;
        pathFigure.IsClosed = false;
 
        LineSegment segment;
        bool isToggle = false;
        // Each step advances by 13% of the height and alternates between that height above the
        // baseline and the baseline itself. A height of 10 gives 1.3.
        double strokeToggleHeight = strokeHeight * 0.13;
        Path geometryPath = new Path();
 
        List<Microsoft.Maui.Graphics.Point> points = new List<Microsoft.Maui.Graphics.Point>();
 
        // Steps are added only while a full step still fits. For example, with a height of 10 and
        // a width of 4, i takes the values 0, 1.3 and 2.6, giving three points at x = 2.6, 3.9 and
        // 5.2 measured from the start inset.
        for (double i = 0; i + strokeToggleHeight < distance; i += strokeToggleHeight)
        {
            // The first segment rises, because isToggle starts false. The segments then alternate
            // between rising and returning to the baseline.
            if (isToggle)
            {
 
                segment = new LineSegment();
                segment.Point = new Microsoft.Maui.Graphics.Point(x + i + strokeToggleHeight, y);
            }
            else
            {
                segment = new LineSegment();
                segment.Point = new Microsoft.Maui.Graphics.Point(x + i + strokeToggleHeight, y - strokeToggleHeight);
            }
 
            points.Add(new Microsoft.Maui.Graphics.Point(segment.Point.X, segment.Point.Y));
            isToggle = !isToggle;
            pathFigure.Segments.Add(segment);
        }
 
        // The figure is left open so the wave is stroked but never closed back to its start. A
        // width no larger than one step produces a figure with only a start point.
        geometry.Figures.Add(pathFigure);
        geometryPath.Data = geometry;
        return geometryPath;
    }
    #endregion
    }
}
