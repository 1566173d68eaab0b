/*
 * Converts points between the scrolled, zoomed viewer surface and PDF page space, finds which page
 * a client point falls on, maps rectangles and points through page rotations, and computes
 * bounding boxes. The two point conversions read offsets, zoom and per-page bounds from
 * ViewportManager and look up a page at pageNumber - 1 in PagesBoundsInfo. They return (-1, -1)
 * for a page number below 1 or when the bounds are missing. The rotation helpers depend only on
 * their arguments: AdjustForRotation maps bounds into rotated space, and ReverseRotation undoes
 * that with the opposite quarter turn and the page width and height swapped.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Platform;
using Syncfusion.Drawing;
using Syncfusion.Maui.Core;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Parsing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Color = Microsoft.Maui.Graphics.Color;
using Point = Microsoft.Maui.Graphics.Point;
using PointF = Microsoft.Maui.Graphics.PointF;
using Rect = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;
using Thickness = Microsoft.Maui.Thickness;

namespace Syncfusion.Maui.PdfViewer
{
    internal class ConversionUtil
    {
        #region Methods

        #region Internal Methods

        internal static PointF ConvertClientPointToPagePoint(PointF clientPoint, int pageNumber, Size pageSize, double displayScale, ViewportManager viewportManager, double unitToPointRatio, PageLayoutMode pageLayoutMode)
        {
            if (pageNumber <= 0 || viewportManager.PagesBoundsInfo == null)
            {
                return new PointF(-1, -1);
            }

            var hOffset = viewportManager.HorizontalOffset;
            var vOffset = viewportManager.VerticalOffset;
            var boundsInfo = viewportManager.PagesBoundsInfo;
            // PagesBoundsInfo is keyed by zero-based page index.
            Rect pageBounds = boundsInfo[pageNumber - 1];

            if(pageLayoutMode == PageLayoutMode.Single)
            {
                // Rect is a struct, so this zeroes Y only on the local copy; in single-page layout
                // the page is measured from the top, and PagesBoundsInfo itself is not changed.
                pageBounds.Y = 0;                
            }

            double pageTop = pageBounds.Top / unitToPointRatio;
            // Horizontal centering gap: half the width left over when the zoomed page is narrower
            // than the viewport, clamped to 0 once the page fills it. For example, a width of 400
            // with a page of 300 at zoom 1 gives 50.
            var hOffsetClient = (pageSize.Width - pageBounds.Width * viewportManager.ZoomFactor) / 2.0;
            hOffsetClient = Math.Max(hOffsetClient, 0);
            // The vertical gap uses displayScale times zoom as the content height and is clamped
            // to 0 the same way.
            var vOffsetClient = (pageSize.Height - (displayScale * viewportManager.ZoomFactor)) / 2.0;
            vOffsetClient = Math.Max(vOffsetClient, 0);
            // Removes the gap, adds the scroll offset, then divides by the unit ratio and the
            // zoom: client X 150, gap 50, offset 0, ratio 1 and zoom 2 give 50.
            double pageX = (clientPoint.X - hOffsetClient + hOffset) / (unitToPointRatio * viewportManager.ZoomFactor);
            // The page's top, already in page units, is subtracted so that Y is relative to this
            // page.
            double pageY = (clientPoint.Y - vOffsetClient + vOffset) / (unitToPointRatio * viewportManager.ZoomFactor) - pageTop;

            return new PointF((float)pageX, (float)pageY);

        }

        /// <summary>
        /// Inverse of ConvertClientPointToPagePoint, but it reads extents from the scroll view and
        /// takes the page top as 0 in single-page view.
        /// </summary>
        internal static PointF ConvertPagePointToClientPoint(PointF pageClientPoint, int pageNumber, SfInteractiveScrollViewExt scrollView, double displayScale, ViewportManager viewportManager, double unitToPointRatio)
        {
            if (pageNumber <= 0 || viewportManager.PagesBoundsInfo == null)
            {
                return new PointF(-1, -1);
            }
            var pageExtent = scrollView.ContentSize;
            // When ExtentSize is set, it replaces ContentSize as the page extent used for the
            // vertical gap.
            if (scrollView.ExtentSize != null)
                    pageExtent = scrollView.ExtentSize.Value;
            var clientExtent = scrollView.ContentSize;
            var hOffset = viewportManager.HorizontalOffset;
            var vOffset = viewportManager.VerticalOffset;
            var boundsInfo = viewportManager.PagesBoundsInfo;
            Rect pageBounds = boundsInfo[pageNumber - 1];

            double pageTop = viewportManager.IsSinglePageView ? 0 : pageBounds.Top / unitToPointRatio;
            var hOffsetClient = (clientExtent.Width - pageBounds.Width * viewportManager.ZoomFactor) / 2.0;
            hOffsetClient = Math.Max(hOffsetClient, 0);
            // The vertical gap is half the difference between the content and page heights,
            // clamped at 0.
            var vOffsetClient = (clientExtent.Height - pageExtent.Height) / 2.0;
            vOffsetClient = Math.Max(vOffsetClient, 0);

            double pointX = pageClientPoint.X * unitToPointRatio * viewportManager.ZoomFactor - hOffset + hOffsetClient;
            // The page top is added before scaling; then the scroll offset is removed and the gap
            // added. Page Y 10, top 100, ratio 1, zoom 2, offset 150 and gap 0 give (10 + 100) * 2
            // - 150 = 70.
            double pointY = (pageClientPoint.Y + pageTop) * unitToPointRatio * viewportManager.ZoomFactor - vOffset + vOffsetClient;

            return new PointF((float)pointX, (float)pointY);

        }

        /// <summary>
        /// Returns a one-based page number, or -1 when the point is on no page listed in the
        /// viewport info.
        /// </summary>
        internal static int GetPageNumberFromClientPoint(PointF position, ViewportManager viewportManager, PageLayoutMode pageLayoutMode)
        {
            var boundsInfo = viewportManager.PagesBoundsInfo;
            var currentIndex = viewportManager.CurrentPageNumber - 1;
            double top = viewportManager.VerticalOffset;
            if (boundsInfo != null && boundsInfo.ContainsKey(currentIndex) && pageLayoutMode == PageLayoutMode.Single)
            {
                // In single-page layout, the current page's Y stands in for the vertical scroll
                // offset.
                top = boundsInfo[currentIndex].Y;
            }
            var topOffset = top / viewportManager.ZoomFactor;
            // The client Y and the offset are both divided by zoom, which gives a position in
            // unzoomed layout units.
            var topOffsetInPoint = position.Y / viewportManager.ZoomFactor + topOffset;
            var viewportInfo = viewportManager.GetViewPortInfo();
            if (viewportInfo != null && boundsInfo != null)
            {
                // Only pages in the viewport info are tested, and the first whose bounds strictly
                // contain the Y is returned, so a Y exactly on a page edge matches that page on
                // neither side.
                foreach (var item in viewportInfo)
                {
                    if (boundsInfo[item.Key].Top < topOffsetInPoint && boundsInfo[item.Key].Bottom > topOffsetInPoint)
                    {
                        return item.Key + 1;
                    }
                }
            }

            return -1;
        }

        internal static Rect AdjustForRotation(double pageWidth, double pageHeight, PdfPageRotateAngle rotationAngle, Rect bounds)
        {
            if (rotationAngle == PdfPageRotateAngle.RotateAngle90)
            {
                // 90 degrees: on a page 800 high, bounds (100, 200, 50, 30) become (800 - 200 -
                // 30, 100, 30, 50) = (570, 100, 30, 50).
                var x = pageHeight - bounds.Y - bounds.Height;
                var y = bounds.X;
                var width = bounds.Height;
                var height = bounds.Width;

                return new Rect(x, y, width, height);
            }
            else if (rotationAngle == PdfPageRotateAngle.RotateAngle180)
            {
                // 180 degrees mirrors both axes and keeps the size.
                var x = pageWidth - bounds.X - bounds.Width;
                var y = pageHeight - bounds.Y - bounds.Height;
                var width = bounds.Width;
                var height = bounds.Height;

                return new Rect(x, y, width, height);
            }
            else if (rotationAngle == PdfPageRotateAngle.RotateAngle270)
            {
                // 270 degrees: x takes the old Y, y is measured back from pageWidth, and width and
                // height swap.
                var x = bounds.Y;
                var y = pageWidth - bounds.X - bounds.Width;
                var width = bounds.Height;
                var height = bounds.Width;
                return new Rect(x, y, width, height);
            }
            else
            {
                // Any other angle, including no rotation, returns the bounds unchanged.
                return bounds;
            }
        }

        internal static Point AdjustForRotation(double pageWidth, double pageHeight, PdfPageRotateAngle rotationAngle, double x, double y)
        {
            if (rotationAngle == PdfPageRotateAngle.RotateAngle90)
            {
                // The same mapping as the rectangle overload for a point of zero size.
                var newX = pageHeight - y;
                double newY = x;

                return new Point(newX, newY);
            }
            else if (rotationAngle == PdfPageRotateAngle.RotateAngle180)
            {
                var newX = pageWidth - x;
                var newY = pageHeight - y;

                return new Point(newX, newY);
            }
            else if (rotationAngle == PdfPageRotateAngle.RotateAngle270)
            {
                var newX = y;
                var newY = pageWidth - x;

                return new Point(newX, newY);
            }
            else
            {
                return new Point(x, y);
            }
        }

        /// <summary>
        /// The rotated page has width and height swapped, so 90 is undone by 270 with swapped
        /// dimensions and 270 by 90; 180 undoes itself. For example, (570, 100, 30, 50) from a
        /// 90-degree turn on a page 800 high maps back to (100, 200, 50, 30).
        /// </summary>
        internal static Rect ReverseRotation(double pageWidth, double pageHeight, PdfPageRotateAngle rotationAngle, Rect bounds)
        {
            var angle = rotationAngle;
            if (rotationAngle == PdfPageRotateAngle.RotateAngle90)
            {
                angle = PdfPageRotateAngle.RotateAngle270;
                return AdjustForRotation(pageHeight, pageWidth, angle, bounds);
            }
            else if (rotationAngle == PdfPageRotateAngle.RotateAngle270)
            {
                angle = PdfPageRotateAngle.RotateAngle90;
                return AdjustForRotation(pageHeight, pageWidth, angle, bounds);

            }
            else
                return AdjustForRotation(pageWidth, pageHeight, angle, bounds);
        }

        /// <summary>
        /// Point counterpart: at 90 degrees on a page 800 high, (10, 20) goes to (780, 10), and
        /// this maps it back to (10, 20).
        /// </summary>
        internal static Point ReverseRotation(double pageWidth, double pageHeight, PdfPageRotateAngle rotationAngle, double x, double y)
        {
            var angle = rotationAngle;
            if (rotationAngle == PdfPageRotateAngle.RotateAngle90)
            {
                angle = PdfPageRotateAngle.RotateAngle270;
                return AdjustForRotation(pageHeight, pageWidth, angle, x, y);
            }
            else if (rotationAngle == PdfPageRotateAngle.RotateAngle270)
            {

                angle = PdfPageRotateAngle.RotateAngle90;
                return AdjustForRotation(pageHeight, pageWidth, angle, x, y);

            }
            else
                return AdjustForRotation(pageWidth, pageHeight, angle, x, y);
        }

        /// <summary>
        /// Any angle other than the three quarter turns yields 0.
        /// </summary>
        internal static double ConvertPdfRotateAngleToDouble(PdfPageRotateAngle rotationAngle)
        {
            double rotationValue = 0;
            if (rotationAngle == PdfPageRotateAngle.RotateAngle90)
                rotationValue = 90;
            if (rotationAngle == PdfPageRotateAngle.RotateAngle180)
                rotationValue = 180;
            if (rotationAngle == PdfPageRotateAngle.RotateAngle270)
                rotationValue = 270;
            return rotationValue;
        }

        internal static Microsoft.Maui.Graphics.RectF ConvertRectangleFToRectF(RectangleF rectf)
        {
            return (Microsoft.Maui.Graphics.RectF)new Microsoft.Maui.Graphics.Rect(rectf.X, rectf.Y, rectf.Width, rectf.Height);
        }

        /// <summary>
        /// Union of all rectangles: the smallest left and top and the largest right and bottom. An
        /// empty list gives Rect.Zero, and (0, 0, 10, 10) with (5, 5, 10, 10) gives (0, 0, 15, 15).
        /// </summary>
        internal static Microsoft.Maui.Graphics.RectF GetBoundingBox(List<Microsoft.Maui.Graphics.RectF> rects)
        {
            if (rects.Count > 0)
            {
                double minX = rects[0].X;
                double minY = rects[0].Y;
                double maxX = rects[0].Right;
                double maxY = rects[0].Bottom;

                for (int i = 1; i < rects.Count; i++)
                {
                    minX = Math.Min(rects[i].X, minX);
                    minY = Math.Min(rects[i].Y, minY);
                    maxX = Math.Max(rects[i].Right, maxX);
                    maxY = Math.Max(rects[i].Bottom, maxY);
                }
                return (Microsoft.Maui.Graphics.RectF)new Microsoft.Maui.Graphics.Rect(minX, minY, maxX - minX, maxY - minY);
            }
            return (Microsoft.Maui.Graphics.RectF)Microsoft.Maui.Graphics.Rect.Zero;
        }
        #endregion

        #endregion
    }
}
