/*
 * Writes a viewer annotation into a PDF page as a library annotation, either by building a new PDF
 * annotation or by updating one already loaded from the document. SaveToPage first branches on the
 * viewer annotation's type to set geometry and type-specific fields, converting coordinates with
 * ConversionUtil.ReverseRotation and the page size and rotation. A shared tail then copies name,
 * author, subject, custom data, colors, opacity and flags. It adds the annotation to the page when
 * it is not already there and regenerates its appearance for most kinds. The caller gets back the
 * same object it should keep pairing with this viewer annotation on later saves.
 */
using Syncfusion.Pdf;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using System;
using Syncfusion.Drawing;
using Annotation = Syncfusion.Maui.PdfViewer.Annotation;
using PointF = Microsoft.Maui.Graphics.PointF;
using FreeTextAnnotation = Syncfusion.Maui.PdfViewer.FreeTextAnnotation;
using System.Collections.Generic;
using PdfPageRotateAngle = Syncfusion.Pdf.PdfPageRotateAngle;
using System.Globalization;
using StampAnnotation = Syncfusion.Maui.PdfViewer.StampAnnotation;
using Color = Syncfusion.Drawing.Color;
using System.IO;
using RectangleF = Syncfusion.Drawing.RectangleF;
using SquareAnnotation = Syncfusion.Maui.PdfViewer.SquareAnnotation;
using Rect = Microsoft.Maui.Graphics.Rect;
using RectF = Microsoft.Maui.Graphics.RectF;
using HighlightAnnotation = Syncfusion.Maui.PdfViewer.HighlightAnnotation;
using StrikeOutAnnotation = Syncfusion.Maui.PdfViewer.StrikeOutAnnotation;
using UnderlineAnnotation = Syncfusion.Maui.PdfViewer.UnderlineAnnotation;
using SquigglyAnnotation = Syncfusion.Maui.PdfViewer.SquigglyAnnotation;
using Point = Microsoft.Maui.Graphics.Point;
using StickyNoteAnnotation = Syncfusion.Maui.PdfViewer.StickyNoteAnnotation;
using LineAnnotation = Syncfusion.Maui.PdfViewer.LineAnnotation;
using CircleAnnotation = Syncfusion.Maui.PdfViewer.CircleAnnotation;
using InkAnnotation = Syncfusion.Maui.PdfViewer.InkAnnotation;
using PolygonAnnotation = Syncfusion.Maui.PdfViewer.PolygonAnnotation;
using PolylineAnnotation = Syncfusion.Maui.PdfViewer.PolylineAnnotation;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Holds the extension that maps each viewer annotation kind onto its PDF counterpart; it keeps
    /// no state, so every call depends only on its arguments.
    /// </summary>
    internal static class AnnotationExtension
    {
        /// <summary>
        /// Pass null for pdfAnnotation to create a new annotation, or the previously loaded or
        /// created one to update it in place. isPreserved forces flattening just like
        /// FlattenOnSave. The result is null only when pdfAnnotation was null and the viewer type
        /// matched no creating branch.
        /// </summary>
        internal static PdfAnnotation SaveToPage(this Annotation viewerAnnotation, PdfLoadedPage page, PdfAnnotation pdfAnnotation, bool isPreserved = false)
        {
            // The viewer bounding box goes through ReverseRotation with the page width, height and
            // rotation. Every branch that needs page-space bounds uses this single result, and so
            // does the shared tail at the end.
            var rectBounds = ConversionUtil.ReverseRotation(page.Size.Width, page.Size.Height, page.Rotation, viewerAnnotation.BoundingBox);
            RectangleF bounds = new RectangleF((float)rectBounds.X, (float)rectBounds.Y, (float)rectBounds.Width, (float)rectBounds.Height);
            if (viewerAnnotation is SquareAnnotation square)
            {
                if (pdfAnnotation is null)
                {
                    PdfSquareAnnotation annotation = new PdfSquareAnnotation(bounds);
                    annotation.Border.BorderWidth = (int)square.BorderWidth;

                    // The flatten rule used throughout: flatten when FlattenOnSave or isPreserved
                    // is set, but never when the annotation is hidden. A hidden annotation is
                    // therefore left as an annotation and not burned into the page.
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                        annotation.Flatten = true;

                    PdfBorderEffect borderEffect = annotation.BorderEffect;
                    borderEffect.Style = (PdfBorderEffectStyle)square.BorderStyle;
                    // A fixed intensity of 2 is written whatever border style is chosen; the style
                    // value is cast straight from the viewer enum, so the two enums must keep
                    // matching values.
                    borderEffect.Intensity = 2;
                    annotation.BorderEffect = borderEffect;
                    pdfAnnotation = annotation;
                }
                else if (pdfAnnotation is PdfLoadedSquareAnnotation loadedSquareAnnotation)
                {
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                        loadedSquareAnnotation.Flatten = true;

                    // A loaded square stores its width through BorderLineWidth, whereas a new one
                    // uses BorderWidth. The (int) cast truncates, so a width of 2.7 is written as
                    // 2.
                    loadedSquareAnnotation.Border.BorderLineWidth = (int)square.BorderWidth;
                    PdfBorderEffect borderEffect = loadedSquareAnnotation.BorderEffect;
                    borderEffect.Style = (PdfBorderEffectStyle)square.BorderStyle;
                    borderEffect.Intensity = 2;
                    loadedSquareAnnotation.BorderEffect = borderEffect;
                }
                else if (pdfAnnotation is PdfLoadedRectangleAnnotation loadedRectangleAnnotation)
                {
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                        loadedRectangleAnnotation.Flatten = true;

                    // Loaded rectangles keep the width in three places, LineBorder's two width
                    // fields and Border.Width. All three are set so that whichever one the library
                    // reads agrees.
                    loadedRectangleAnnotation.LineBorder.BorderWidth = (int)square.BorderWidth;
                    loadedRectangleAnnotation.Border.Width = (int)square.BorderWidth;
                    loadedRectangleAnnotation.LineBorder.BorderLineWidth = (int)square.BorderWidth;
                    PdfBorderEffect borderEffect = loadedRectangleAnnotation.BorderEffect;
                    borderEffect.Style = (PdfBorderEffectStyle)square.BorderStyle;
                    borderEffect.Intensity = 2;
                    loadedRectangleAnnotation.BorderEffect = borderEffect;
                }
            }
            else if (viewerAnnotation is CircleAnnotation circle)
            {
                if (pdfAnnotation is null)
                {
                    PdfCircleAnnotation annotation = new PdfCircleAnnotation(bounds);
                    annotation.Border.BorderWidth = (int)circle.BorderWidth;
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                        annotation.Flatten = true;
                    pdfAnnotation = annotation;
                }
                else if (pdfAnnotation is PdfLoadedCircleAnnotation loadedCircleAnnotation)
                {
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                        loadedCircleAnnotation.Flatten = true;

                    loadedCircleAnnotation.Border.BorderWidth = (int)circle.BorderWidth;
                }
                else if (pdfAnnotation is PdfLoadedEllipseAnnotation loadedEllipseAnnotation)
                {
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                        loadedEllipseAnnotation.Flatten = true;

                    // As with rectangles, the ellipse width is written to every border field it
                    // exposes, including the styled border when the cast succeeds.
                    loadedEllipseAnnotation.Border.BorderLineWidth = (int)circle.BorderWidth;
                    loadedEllipseAnnotation.Border.BorderWidth = (int)circle.BorderWidth;
                    var loadedEllipseAnnotationStyledBorder = loadedEllipseAnnotation as PdfLoadedStyledAnnotation;
                    if (loadedEllipseAnnotationStyledBorder != null)
                        loadedEllipseAnnotationStyledBorder.Border.Width = (int)circle.BorderWidth;
                }
            }
            else if (viewerAnnotation is LineAnnotation line)
            {
                // Line points become an x1, y1, x2, y2 integer array in PDF space, with Y measured
                // up from the bottom of the page. Exactly four entries are read from line.Points.
                int[] points = new int[4];
                var floatPoints = new float[] { line.Points[0], line.Points[1], line.Points[2], line.Points[3] };
                var point1 = new Point(floatPoints[0], floatPoints[1]);
                var point2 = new Point(floatPoints[2], floatPoints[3]);
                point1 = ConversionUtil.ReverseRotation(page.Size.Width, page.Size.Height, page.Rotation, point1.X, point1.Y);
                point2 = ConversionUtil.ReverseRotation(page.Size.Width, page.Size.Height, page.Rotation, point2.X, point2.Y);
                // The rotated coordinates are truncated to whole numbers here and again when
                // copied into points. For example, x 100.7 becomes 100.
                floatPoints[0] = (int)point1.X;
                floatPoints[1] = (int)point1.Y;
                floatPoints[2] = (int)point2.X;
                floatPoints[3] = (int)point2.Y;
                points[0] = (int)floatPoints[0];
                // Y is flipped against the page height. On a 792-high page, a rotated y of 100
                // becomes 692. The bounding box is not flipped, only these points.
                points[1] = (int)(page.Size.Height - floatPoints[1]);
                points[2] = (int)floatPoints[2];
                points[3] = (int)(page.Size.Height - floatPoints[3]);
                // An already loaded line is updated in place; its end style is left as it is in
                // the file.
                if (pdfAnnotation is PdfLoadedLineAnnotation loadedLineAnnotation)
                {
                    loadedLineAnnotation.LinePoints = points;
                    loadedLineAnnotation.LineBorder.BorderLineWidth = (int)line.BorderWidth;
                    loadedLineAnnotation.Border.Width = (int)line.BorderWidth;
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                        loadedLineAnnotation.Flatten = true;
                }
                else if (pdfAnnotation is null || pdfAnnotation is PdfLineAnnotation)
                {
                    PdfLineAnnotation lineAnnotation = null;
                    if (pdfAnnotation is null)
                    {
                        lineAnnotation = new PdfLineAnnotation(bounds);
                        pdfAnnotation = lineAnnotation;
                    }
                    else
                    {
                        lineAnnotation = pdfAnnotation as PdfLineAnnotation;
                    }

                    if (lineAnnotation != null)
                    {
                        lineAnnotation.lineBorder.BorderWidth = (int)line.BorderWidth;
                        lineAnnotation.LinePoints = points;
                        // Only the Open ending maps to an arrow; every other viewer ending style
                        // writes None.
                        lineAnnotation.EndLineStyle = line.LineEndingStyle == LineEndingStyle.Open ? PdfLineEndingStyle.OpenArrow : PdfLineEndingStyle.None;
                        if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                            lineAnnotation.Flatten = true;
                    }
                }
            }
            else if (viewerAnnotation is PolylineAnnotation polyLine)
            {
                var polylinePoints = polyLine.Points;
                // Vertices are packed as alternating x, y integers: vertex j goes to indices 2j
                // and 2j+1. For example, three vertices fill six slots.
                var pointValue = new int[polylinePoints.Count * 2];
                var polylinePointCollection = new List<PointF>();
                for (int j = 0; j < polylinePoints.Count; j++)
                {
                    var point = new Point(polylinePoints[j].X, polylinePoints[j].Y);
                    point = ConversionUtil.ReverseRotation(page.Size.Width, page.Size.Height, page.Rotation, point.X, point.Y);
                    polylinePointCollection.Add(new PointF((float)point.X, (float)(page.Size.Height - point.Y)));
                    var index = (j * 2);
                    pointValue[index] = (int)point.X;
                    // Height and Y are truncated separately before subtracting, so on a 792.5-high
                    // page a y of 100.4 gives 792 − 100 = 692.
                    pointValue[index + 1] = (int)page.Size.Height - (int)point.Y;
                }

                if (pdfAnnotation is PdfLoadedPolyLineAnnotation loadedPolyLineAnnotation)
                {
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                        loadedPolyLineAnnotation.Flatten = true;

                    loadedPolyLineAnnotation.PolylinePoints = pointValue;
                    // BorderWidth is assigned here without an int cast, unlike the square and
                    // circle branches.
                    loadedPolyLineAnnotation.Border.Width = polyLine.BorderWidth;
                    loadedPolyLineAnnotation.LineBorder.BorderLineWidth = polyLine.BorderWidth;
                }
                else if (pdfAnnotation is null || pdfAnnotation is PdfPolyLineAnnotation)
                {
                    PdfPolyLineAnnotation polyLineAnnotation = null;
                    if (pdfAnnotation is null)
                    {
                        // A new polyline is built directly from the packed vertex array rather
                        // than from the rotated bounds; the shared tail later still assigns bounds
                        // if the annotation reports non-empty ones.
                        polyLineAnnotation = new PdfPolyLineAnnotation(pointValue, "");
                        pdfAnnotation = polyLineAnnotation;
                    }
                    else
                    {
                        polyLineAnnotation = pdfAnnotation as PdfPolyLineAnnotation;
                    }

                    if (polyLineAnnotation != null)
                    {
                        if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                            polyLineAnnotation.Flatten = true;

                        polyLineAnnotation.Border.BorderLineWidth = polyLine.BorderWidth;
                        polyLineAnnotation.Border.BorderWidth = (int)polyLine.BorderWidth;
                        polyLineAnnotation.PolylinePoints = pointValue;
                    }
                }
            }
            else if (viewerAnnotation is PolygonAnnotation polygon)
            {
                var polygonPoints = polygon.Points;
                // Vertices are packed exactly as in the polyline branch: rotated, truncated, and Y
                // flipped against the page height.
                var pointValue = new int[polygonPoints.Count * 2];
                var polygonPointCollection = new List<PointF>();
                for (int j = 0; j < polygonPoints.Count; j++)
                {
                    var point = new Point(polygonPoints[j].X, polygonPoints[j].Y);
                    point = ConversionUtil.ReverseRotation(page.Size.Width, page.Size.Height, page.Rotation, point.X, point.Y);
                    polygonPointCollection.Add(new PointF((float)point.X, (float)(page.Size.Height - point.Y)));
                    var index = (j * 2);
                    pointValue[index] = (int)point.X;
                    pointValue[index + 1] = (int)page.Size.Height - (int)point.Y;
                }

                if (pdfAnnotation is PdfLoadedPolygonAnnotation loadedPolygonAnnotation)
                {
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                        loadedPolygonAnnotation.Flatten = true;

                    loadedPolygonAnnotation.PolygonPoints = pointValue;
                    // The border object is read, changed and assigned back so the loaded polygon
                    // receives both widths together.
                    var border = loadedPolygonAnnotation.Border;
                    border.BorderWidth = (int)polygon.BorderWidth;
                    border.BorderLineWidth = (int)polygon.BorderWidth;
                    loadedPolygonAnnotation.Border = border;
                }
                else if (pdfAnnotation is null || pdfAnnotation is PdfPolygonAnnotation)
                {
                    PdfPolygonAnnotation polygonAnnotation = null;
                    if (pdfAnnotation is null)
                    {
                        polygonAnnotation = new PdfPolygonAnnotation(pointValue, "");
                        // For polygons, flattening is decided only when a new one is created here;
                        // an existing created polygon passed back in keeps its earlier Flatten
                        // value.
                        if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                            polygonAnnotation.Flatten = true;
                        pdfAnnotation = polygonAnnotation;
                    }
                    else
                    {
                        polygonAnnotation = pdfAnnotation as PdfPolygonAnnotation;
                    }

                    if (polygonAnnotation != null)
                    {
                        polygonAnnotation.Border.BorderLineWidth = polygon.BorderWidth;
                        polygonAnnotation.Border.BorderWidth = (int)polygon.BorderWidth;
                        polygonAnnotation.PolygonPoints = pointValue;
                        // The border effect is read, changed and reassigned, as in the square
                        // branch, with the style cast from the viewer enum and intensity fixed at
                        // 2.
                        PdfBorderEffect borderEffect = polygonAnnotation.BorderEffect;
                        borderEffect.Style = (PdfBorderEffectStyle)polygon.BorderStyle;
                        borderEffect.Intensity = 2;
                        polygonAnnotation.BorderEffect = borderEffect;
                    }
                }
            }
            else if (viewerAnnotation is InkAnnotation ink)
            {
                // Each stroke in PointsCollection is a flat list of alternating x, y values. An
                // odd count would make point[j + 1] read past the end, so strokes must hold whole
                // pairs.
                var inkPoints = ink.PointsCollection;
                List<List<float>> array = new List<List<float>>();
                List<List<float>> points = new List<List<float>>();
                // First pass: rotate each point with ReverseRotation, keeping the stroke structure
                // and pair order.
                foreach (var point in inkPoints)
                {
                    var pointsList = new List<float>();
                    for (int j = 0; j < point.Count; j += 2)
                    {
                        var inkPoint = new Point(point[j], point[j + 1]);
                        inkPoint = ConversionUtil.ReverseRotation(page.Size.Width, page.Size.Height, page.Rotation, inkPoint.X, inkPoint.Y);
                        pointsList.Add((float)inkPoint.X);
                        pointsList.Add((float)inkPoint.Y);
                    }
                    array.Add(pointsList);
                }

                // Second pass: flip each rotated Y against the page height, leaving X unchanged.
                // On a 792-high page, a rotated y of 50 becomes 742.
                foreach (var point in array)
                {
                    var pointsList = new List<float>();
                    for (int j = 0; j < point.Count; j += 2)
                    {
                        pointsList.Add(point[j]);
                        pointsList.Add((float)page.Size.Height - (float)point[j + 1]);
                    }
                    points.Add(pointsList);
                }

                if (pdfAnnotation is PdfLoadedInkAnnotation loadedInkAnnotation)
                {
                    // Loaded ink receives the flipped strokes and the truncated width in all three
                    // width properties.
                    loadedInkAnnotation.InkPointsCollection = points;
                    loadedInkAnnotation.Border.Width = (int)ink.BorderWidth;
                    loadedInkAnnotation.BorderLineWidth = (int)ink.BorderWidth;
                    loadedInkAnnotation.BorderWidth = (int)ink.BorderWidth;
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden && loadedInkAnnotation != null)
                        loadedInkAnnotation.Flatten = true;
                }
                else if (pdfAnnotation is null || pdfAnnotation is PdfInkAnnotation)
                {
                    PdfInkAnnotation annot = null;
                    if (pdfAnnotation is null)
                    {
                        annot = new PdfInkAnnotation();
                        if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                            annot.Flatten = true;
                        // A new ink annotation has no bounds constructor, so the rotated bounds
                        // are set explicitly before anything else uses them.
                        annot.Bounds = bounds;
                        pdfAnnotation = annot;
                    }
                    else
                    {
                        annot = pdfAnnotation as PdfInkAnnotation;
                    }

                    if (annot != null)
                    {
                        annot.InkPointsCollection = points;
                        annot.Border.Width = (int)ink.BorderWidth;
                        annot.BorderLineWidth = (int)ink.BorderWidth;
                        annot.BorderWidth = (int)ink.BorderWidth;
                        // Signatures are marked with an IsSignature key in the annotation
                        // dictionary. Non form-field signatures are always flattened, even without
                        // FlattenOnSave. The Hidden check runs last so that a hidden signature
                        // ends up unflattened either way.
                        if (ink.IsSignature)
                        {
                            annot.Dictionary.SetBoolean("IsSignature", true);
                            if (!ink.IsFormFieldSignature)
                            {
                                pdfAnnotation.Flatten = true;
                            }
                            if (ink.Hidden)
                            {
                                pdfAnnotation.Flatten = false;
                            }
                        }
                    }
                }
            }
            else if (viewerAnnotation is StampAnnotation stamp)
            {
                if (pdfAnnotation is null)
                {
                    // The position comes from the rotated bounds, but the width and height are the
                    // viewer's unrotated box size. On a page turned 90 degrees, the stamp keeps
                    // its viewer width and height and is rotated by the Rotate angle instead.
                    RectangleF boundsValue = new RectangleF(bounds.X, bounds.Y, viewerAnnotation.BoundingBox.Width, viewerAnnotation.BoundingBox.Height);
                    // The annotation angle defaults to the enum's zero value and is raised to 90,
                    // 180 or 270 only when the page has that rotation.
                    Syncfusion.Pdf.Interactive.PdfAnnotationRotateAngle rotationAngle = new Syncfusion.Pdf.Interactive.PdfAnnotationRotateAngle(); ;
                    if (page.Rotation == PdfPageRotateAngle.RotateAngle90)
                        rotationAngle = Syncfusion.Pdf.Interactive.PdfAnnotationRotateAngle.RotateAngle90;
                    else if (page.Rotation == PdfPageRotateAngle.RotateAngle180)
                        rotationAngle = Syncfusion.Pdf.Interactive.PdfAnnotationRotateAngle.RotateAngle180;
                    else if (page.Rotation == PdfPageRotateAngle.RotateAngle270)
                        rotationAngle = Syncfusion.Pdf.Interactive.PdfAnnotationRotateAngle.RotateAngle270;

                    if (stamp.IsCustomStamp)
                    {
                        PdfRubberStampAnnotation annotation = new PdfRubberStampAnnotation(boundsValue);

                        // A custom stamp without a stream is still created, but with an empty
                        // normal appearance. The image is drawn at the origin of the appearance,
                        // scaled to the viewer box size.
                        if (stamp.Stream != null)
                        {
                            Stream imageStream = stamp.Stream;
                            PdfBitmap image = new PdfBitmap(imageStream);
                            annotation.Rotate = rotationAngle;

                            annotation.Appearance.Normal.Graphics.DrawImage(image, new Syncfusion.Drawing.RectangleF(0, 0, viewerAnnotation.BoundingBox.Width, viewerAnnotation.BoundingBox.Height));
                        }
                        // For stamps, a hidden annotation gets Flatten explicitly set to false
                        // instead of just being left alone when flattening is requested.
                        if ((viewerAnnotation.FlattenOnSave || isPreserved) && annotation != null)
                        {
                            if (viewerAnnotation.Hidden)
                                annotation.Flatten = false;
                            else
                                annotation.Flatten = true;
                        }
                        pdfAnnotation = annotation;
                        // Signature stamps follow the same order as ink signatures: mark the
                        // dictionary, flatten unless it is a form-field signature, then unflatten
                        // if hidden.
                        if (stamp.IsSignature)
                        {
                            annotation?.Dictionary?.SetBoolean("IsSignature", true);
                            if (pdfAnnotation != null)
                            {
                                if (!stamp.IsFormFieldSignature)
                                {
                                    pdfAnnotation.Flatten = true;
                                }

                                if (stamp.Hidden)
                                    pdfAnnotation.Flatten = false;
                            }
                        }
                    }
                    else
                    {
                        PdfRubberStampAnnotation annotation = new PdfRubberStampAnnotation(boundsValue);
                        // Built-in stamps cast StampType straight to the library icon enum, so the
                        // two enums must keep matching values.
                        annotation.Icon = (PdfRubberStampAnnotationIcon)stamp.StampType;
                        annotation.Rotate = rotationAngle;
                        if ((viewerAnnotation.FlattenOnSave || isPreserved) && annotation != null)
                        {
                            if (viewerAnnotation.Hidden)
                                annotation.Flatten = false;
                            else
                                annotation.Flatten = true;
                        }
                        pdfAnnotation = annotation;
                    }
                }
                else if (pdfAnnotation is PdfRubberStampAnnotation rubberStampAnnotation)
                {
                    if (stamp.IsCustomStamp)
                    {
                        if (stamp.Stream != null)
                        {
                            Stream imageStream = stamp.Stream;
                            PdfBitmap image = new PdfBitmap(imageStream);

                            rubberStampAnnotation.Rotate = (PdfAnnotationRotateAngle)page.Rotation;

                            rubberStampAnnotation.Appearance.Normal.Graphics.DrawImage(image, new Syncfusion.Drawing.RectangleF(0, 0, viewerAnnotation.BoundingBox.Width, viewerAnnotation.BoundingBox.Height));
                        }
                    }

                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden && rubberStampAnnotation != null)
                        rubberStampAnnotation.Flatten = true;
                }
            }
            else if (viewerAnnotation is HighlightAnnotation || viewerAnnotation is StrikeOutAnnotation || viewerAnnotation is UnderlineAnnotation || viewerAnnotation is SquigglyAnnotation)
            {
                // The list starts empty, so if no markup subtype matched, the annotation would get
                // no rectangles.
                var textBoundsCollection = new List<RectF>();
                // Picks the rectangle list and markup type from whichever of the four markup kinds
                // the viewer annotation is; exactly one of the casts can succeed because the outer
                // test guarantees one of them.
                PdfTextMarkupAnnotationType type = new PdfTextMarkupAnnotationType();
                HighlightAnnotation highlight = viewerAnnotation as HighlightAnnotation;
                if (highlight != null)
                {
                    textBoundsCollection = highlight.TextBoundsCollection;
                    type = PdfTextMarkupAnnotationType.Highlight;
                }
                else
                {
                    StrikeOutAnnotation strikeOut = viewerAnnotation as StrikeOutAnnotation;
                    if (strikeOut != null)
                    {
                        textBoundsCollection = strikeOut.TextBoundsCollection;
                        type = PdfTextMarkupAnnotationType.StrikeOut;
                    }
                    else
                    {
                        UnderlineAnnotation underline = viewerAnnotation as UnderlineAnnotation;
                        if (underline != null)
                        {
                            textBoundsCollection = underline.TextBoundsCollection;
                            type = PdfTextMarkupAnnotationType.Underline;
                        }
                        else
                        {
                            SquigglyAnnotation squiggly = viewerAnnotation as SquigglyAnnotation;
                            if (squiggly != null)
                            {
                                textBoundsCollection = squiggly.TextBoundsCollection;
                                type = PdfTextMarkupAnnotationType.Squiggly;
                            }
                        }
                    }
                }

                if (pdfAnnotation is null)
                {
                    PdfTextMarkupAnnotation textMarkupAnnotation = new PdfTextMarkupAnnotation();
                    List<RectangleF> boundsCollection = new List<RectangleF>();
                    // Each highlighted text rectangle is converted separately with
                    // ReverseRotation, so a multi-line selection keeps one rectangle per line.
                    foreach (var point in textBoundsCollection)
                    {
                        Point location = new Point(point.X, point.Y);
                        Rect textRect = new Rect((float)location.X, (float)location.Y, point.Width, point.Height);
                        Rect rotatedRect = ConversionUtil.ReverseRotation(page.Size.Width, page.Size.Height, page.Rotation, textRect);
                        boundsCollection.Add(new RectangleF((float)rotatedRect.X, (float)rotatedRect.Y, (float)rotatedRect.Width, (float)rotatedRect.Height));
                    }

                    textMarkupAnnotation.BoundsCollection = boundsCollection;
                    textMarkupAnnotation.TextMarkupAnnotationType = type;
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden && textMarkupAnnotation != null)
                        textMarkupAnnotation.Flatten = true;
                    pdfAnnotation = textMarkupAnnotation;
                }
                else if (pdfAnnotation is PdfLoadedTextMarkupAnnotation loadedTextMarkupAnnotation)
                {
                    // An updated markup annotation gets fresh rectangles but keeps its original
                    // markup type from the file.
                    List<RectangleF> boundsCollection = new List<RectangleF>();
                    foreach (var point in textBoundsCollection)
                    {
                        Point location = new Point(point.X, point.Y);
                        Rect textRect = new Rect((float)location.X, (float)location.Y, point.Width, point.Height);
                        Rect rotatedRect = ConversionUtil.ReverseRotation(page.Size.Width, page.Size.Height, page.Rotation, textRect);
                        boundsCollection.Add(new RectangleF((float)rotatedRect.X, (float)rotatedRect.Y, (float)rotatedRect.Width, (float)rotatedRect.Height));
                    }

                    loadedTextMarkupAnnotation.BoundsCollection = boundsCollection;
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden && loadedTextMarkupAnnotation != null)
                        loadedTextMarkupAnnotation.Flatten = true;
                }
            }
            else if (viewerAnnotation is StickyNoteAnnotation noteAnnotation)
            {
                // Only new sticky notes are built here; loaded popups are updated in the shared
                // tail, where the cast to StickyNoteAnnotation assumes the viewer annotation is
                // one.
                if (pdfAnnotation is null)
                {
                    PdfPopupAnnotation annotation = new PdfPopupAnnotation(bounds);
                    annotation.Icon = (PdfPopupIcon)noteAnnotation.Icon;
                    annotation.Text = noteAnnotation.Text;
                    CultureInfo cultureInfo = CultureInfo.CurrentCulture;
                    // The stored date string must match the current culture's short date pattern,
                    // a space, and its short time pattern. ParseExact throws FormatException
                    // otherwise, which aborts the whole save for this annotation.
                    string dateFormat = cultureInfo.DateTimeFormat.ShortDatePattern + ' ' + cultureInfo.DateTimeFormat.ShortTimePattern;
                    annotation.ModifiedDate = DateTime.ParseExact(noteAnnotation.DateTime, dateFormat, cultureInfo);
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                    {
                        // Flattened notes are switched to the Paragraph icon, and the popup is
                        // later kept for appearance regeneration in the final step.
                        annotation.Icon = PdfPopupIcon.Paragraph;
                        annotation.Flatten = true;
                    }
                    pdfAnnotation = annotation;
                }
            }
            else if (viewerAnnotation is FreeTextAnnotation freeText)
            {
                // Only new free text is built here; loaded free text, along with font, colors and
                // rotation for both cases, is handled in the shared tail.
                if (pdfAnnotation is null)
                {
                    PdfFreeTextAnnotation annot = new PdfFreeTextAnnotation(bounds);
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                        annot.Flatten = true;
                    annot.Border.Width = freeText.BorderWidth;
                    annot.MarkupText = freeText.Text;
                    pdfAnnotation = annot;
                }
            }

            // Runs whenever an annotation exists after the type branches, whether created,
            // updated, or passed in with a type none of them handled.
            if (pdfAnnotation is not null)
            {
                // Stamps keep the bounds built from the viewer size in the stamp branch. An
                // annotation whose current Bounds are empty is not given the rotated bounds.
                if (pdfAnnotation is not PdfRubberStampAnnotation && pdfAnnotation.Bounds != RectangleF.Empty)
                    pdfAnnotation.Bounds = bounds;

                // Name, author and subject are copied only when non-empty, so an empty viewer
                // value never clears one already stored in the file.
                if (!string.IsNullOrEmpty(viewerAnnotation.Name))
                {
                    pdfAnnotation.Name = viewerAnnotation.Name;
                }

                if (!string.IsNullOrEmpty(viewerAnnotation.Author))
                {
                    pdfAnnotation.Author = viewerAnnotation.Author;
                }

                if (!string.IsNullOrEmpty(viewerAnnotation.Subject))
                {
                    pdfAnnotation.Subject = viewerAnnotation.Subject;
                }

                pdfAnnotation.SetValues("CustomData", viewerAnnotation.CustomData);

                // Each color channel from 0 to 1 is scaled to a byte and truncated, so 0.5 becomes
                // 127 and 1.0 becomes 255.
                var a1 = (byte)(viewerAnnotation.Color.Alpha * 255);
                var r1 = (byte)(viewerAnnotation.Color.Red * 255);
                var g1 = (byte)(viewerAnnotation.Color.Green * 255);
                var b1 = (byte)(viewerAnnotation.Color.Blue * 255);
                // Border color stays all zero unless the viewer annotation is free text; only the
                // free text paths below use it.
                byte borderColor_A = 0;
                byte borderColor_R = 0;
                byte borderColor_G = 0;
                byte borderColor_B = 0;
                if (viewerAnnotation is FreeTextAnnotation freeTextAnnotation)
                {
                    pdfAnnotation.Text = freeTextAnnotation.Text;
                    borderColor_A = (byte)(freeTextAnnotation.BorderColor.Alpha * 255);
                    borderColor_R = (byte)(freeTextAnnotation.BorderColor.Red * 255);
                    borderColor_G = (byte)(freeTextAnnotation.BorderColor.Green * 255);
                    borderColor_B = (byte)(freeTextAnnotation.BorderColor.Blue * 255);
                }

                pdfAnnotation.Color = new PdfColor(a1, r1, g1, b1);
                // Text markup draws with TextMarkupColor, so it is kept equal to the stroke color
                // just assigned.
                var defaultTextMarkUp = pdfAnnotation as PdfTextMarkupAnnotation;
                if (defaultTextMarkUp != null)
                {
                    defaultTextMarkUp.TextMarkupColor = pdfAnnotation.Color;
                }
                // A loaded popup gets flattening, text and icon from the viewer annotation here.
                // The direct cast throws if the viewer annotation is not a sticky note.
                PdfLoadedPopupAnnotation loadedPopupAnnotation = pdfAnnotation as PdfLoadedPopupAnnotation;
                if (loadedPopupAnnotation != null)
                {
                    var value = (StickyNoteAnnotation)viewerAnnotation;
                    if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                        loadedPopupAnnotation.Flatten = true;
                    loadedPopupAnnotation.Text = value.Text;
                    loadedPopupAnnotation.Icon = (PdfPopupIcon)value.Icon;
                }

                // The a1 through b1 variables are reused for the fill color, so from here a1 is
                // the fill alpha, not the stroke alpha.
                a1 = (byte)(viewerAnnotation.FillColor.Alpha * 255f);
                r1 = (byte)(viewerAnnotation.FillColor.Red * 255f);
                g1 = (byte)(viewerAnnotation.FillColor.Green * 255f);
                b1 = (byte)(viewerAnnotation.FillColor.Blue * 255f);
                pdfAnnotation.InnerColor = new PdfColor(a1, r1, g1, b1);
                var freeText = pdfAnnotation as PdfFreeTextAnnotation;
                if (freeText != null)
                {
                    freeText.BorderColor = new PdfColor(borderColor_A, borderColor_R, borderColor_G, borderColor_B);
                    var font = (FreeTextAnnotation)viewerAnnotation;
                    freeText.Font = new PdfStandardFont(PdfFontFamily.Helvetica, font.FontSize);

                    // The order matters here. TextMarkupColor takes the viewer's stroke color set
                    // earlier on pdfAnnotation.Color. Only afterwards is Color replaced by the
                    // fill, so swapping these lines would color the text with the fill.
                    freeText.Rotate = (PdfAnnotationRotateAngle)page.Rotation;
                    freeText.TextMarkupColor = pdfAnnotation.Color;
                    // A fill alpha of zero gives a transparent background; any other alpha uses
                    // the fill color.
                    if (a1 == 0)
                        freeText.Color = new PdfColor(Color.Transparent);
                    else
                        freeText.Color = pdfAnnotation.InnerColor;
                }
                else
                {
                    PdfLoadedFreeTextAnnotation loadedPdfFreeTextAnnotation = pdfAnnotation as PdfLoadedFreeTextAnnotation;
                    if (loadedPdfFreeTextAnnotation != null)
                    {
                        // Loaded free text gets the same Helvetica font at the viewer size, the
                        // border width, text color and fill color. This path has no
                        // transparent-fill special case.
                        var font = (FreeTextAnnotation)viewerAnnotation;
                        if ((viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                            loadedPdfFreeTextAnnotation.Flatten = true;
                        loadedPdfFreeTextAnnotation.Font = new PdfStandardFont(PdfFontFamily.Helvetica, font.FontSize);
                        loadedPdfFreeTextAnnotation.Border.Width = font.BorderWidth;
                        loadedPdfFreeTextAnnotation.TextMarkupColor = pdfAnnotation.Color;
                        loadedPdfFreeTextAnnotation.Color = pdfAnnotation.InnerColor;
                        loadedPdfFreeTextAnnotation.BorderColor = new PdfColor(borderColor_A, borderColor_R, borderColor_G, borderColor_B);
                    }
                }

                pdfAnnotation.Opacity = viewerAnnotation.Opacity;

                if (viewerAnnotation is StickyNoteAnnotation)
                {
                    // Sticky notes always carry NoRotate and NoZoom. Locked takes precedence over
                    // Hidden, and a hidden annotation loses the Print flag.
                    if (viewerAnnotation.IsLocked)
                        pdfAnnotation.AnnotationFlags = PdfAnnotationFlags.Locked | PdfAnnotationFlags.NoRotate | PdfAnnotationFlags.NoZoom | PdfAnnotationFlags.Print;
                    else if (viewerAnnotation.Hidden)
                        pdfAnnotation.AnnotationFlags = PdfAnnotationFlags.NoRotate | PdfAnnotationFlags.NoZoom | PdfAnnotationFlags.Hidden;
                    else
                        pdfAnnotation.AnnotationFlags = PdfAnnotationFlags.NoRotate | PdfAnnotationFlags.NoZoom | PdfAnnotationFlags.Print;
                }
                else
                {
                    if (viewerAnnotation.IsLocked)
                        pdfAnnotation.AnnotationFlags = PdfAnnotationFlags.Locked | PdfAnnotationFlags.Print;
                    else if (viewerAnnotation.Hidden)
                        pdfAnnotation.AnnotationFlags = PdfAnnotationFlags.Hidden;
                    else
                        pdfAnnotation.AnnotationFlags = PdfAnnotationFlags.Print;
                }

                // Annotations that are not loaded are added unconditionally. A loaded one is added
                // only if the page does not already contain it, which keeps it from being listed
                // twice.
                if (pdfAnnotation is not PdfLoadedAnnotation || !page.Annotations.Contains(pdfAnnotation))
                {
                    page.Annotations.Add(pdfAnnotation);
                }

                PdfLoadedRubberStampAnnotation loadedRubberStamp = pdfAnnotation as PdfLoadedRubberStampAnnotation;
                // Loaded stamps are flattened only after being placed on the page, following the
                // same flatten rule as the other kinds.
                if (loadedRubberStamp != null && (viewerAnnotation.FlattenOnSave || isPreserved) && !viewerAnnotation.Hidden)
                    loadedRubberStamp.Flatten = true;

                // Appearance is regenerated for every kind except loaded stamps, popups and text
                // markup, whose existing or library-drawn appearance is kept.
                bool flag =
                    pdfAnnotation is not PdfLoadedRubberStampAnnotation &&
                    pdfAnnotation is not PdfPopupAnnotation &&
                    pdfAnnotation is not PdfTextMarkupAnnotation &&
                    pdfAnnotation is not PdfLoadedTextMarkupAnnotation;

                var popupAnnotation = pdfAnnotation as PdfPopupAnnotation;
                // Popups and loaded text markup are exceptions when flattening is requested: their
                // appearance is rebuilt so the flattened result reflects the current values. New
                // text markup is never regenerated here.
                if (popupAnnotation != null && (viewerAnnotation.FlattenOnSave || isPreserved))
                {
                    popupAnnotation.Icon = PdfPopupIcon.Paragraph;
                    flag = true;
                }
                if (pdfAnnotation is PdfLoadedTextMarkupAnnotation)
                {
                    if (viewerAnnotation.FlattenOnSave || isPreserved)
                    {
                        flag = true;
                    }
                }
                // SetAppearance runs last so the generated appearance uses every bound, color,
                // font and flag set above.
                if (flag)
                    pdfAnnotation.SetAppearance(true);                
            }
            // Returning the annotation lets the caller pass the same object back on the next save,
            // so it is updated instead of duplicated.
            return pdfAnnotation;
        }
    }
}
