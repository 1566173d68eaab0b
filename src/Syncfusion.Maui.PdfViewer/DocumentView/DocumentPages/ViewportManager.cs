/*
 * Tracks the document view's scroll offsets, viewport size, zoom factor and current page, and
 * works out which part of each page is visible, in unzoomed page coordinates. Navigation and
 * scroll calls (GoToPage, GoToPageAndBounds, UpdateScrollData) first store offsets through
 * SetScrollData, then pick a page, then call SetCurrentPageNumber. SetCurrentPageNumber rebuilds
 * the visible-page map with GetViewPortInfo, raises PagesRequested, and raises
 * PageContentsRequested and ViewportChanged unless told not to. PagesBoundsInfo holds each page's
 * unzoomed layout rectangle keyed by zero-based index, while offsets and viewport size are zoomed
 * pixels, so they are divided or multiplied by ZoomFactor before comparison. Single page mode
 * looks only at the current page, with its Y treated as zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
    internal partial class ViewportManager : INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// The height of the viewport.
        /// </summary>
        private double m_viewportHeight;

        /// <summary>
        /// The width of the viewport.
        /// </summary>
        private double m_viewportWidth;

        /// <summary>
        /// Current page number. Page number is the page index plus one.
        /// </summary>
        private int m_currentPageNumber = 0;
        
        /// <summary>
        /// Current zoom factor. Zoom factor is the zoom percent of the viewport.
        /// </summary>
        private double m_zoomFactor = 1;

        /// <summary>
        /// One instance is reused for every PagesRequested raise. It is created lazily in
        /// CreatePageChangedEventArgs, emptied after each raise and set to null by Unload.
        /// </summary>
        private PagesChangedEventArgs m_pagesChangedEventArgs;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the current horizontal offset of the viewport.
        /// </summary>
        internal double HorizontalOffset { get; private set; }

        /// <summary>
        /// Gets the current vertical offset of the viewport.
        /// </summary>
        internal double VerticalOffset { get; private set; }

        /// <summary>
        /// Gets or sets the bounds of each page, keyed by page index.
        /// </summary>
        internal Dictionary<int, Rect> PagesBoundsInfo { get; set; }

        /// <summary>
        /// Gets the starting page number.
        /// </summary>
        internal int StartingPageNumber { get; private set; } = 0;

        /// <summary>
        /// Gets or sets whether the current view mode is <see cref="ViewMode.SinglePage"/>
        /// </summary>
        internal bool IsSinglePageView { get; set; } = false;

        /// <summary>
        /// Gets or sets the page count.
        /// </summary>
        internal double PageCount { get; set; }

        /// <summary>
        /// Gets the collection of pages in the overlapping viewport region with their sizes.
        /// </summary>
        internal Dictionary<int, Rect> CurrentViewportInfo
        {
            get;
            // Only InvokePagesRequest assigns this, replacing it with the latest GetViewPortInfo
            // result. Keys are page indexes; values are the visible part of each page, with Y made
            // relative to the page top.
            private set;
        }

        /// <summary>
        /// Gets current zoom factor.
        /// </summary>
        internal double ZoomFactor 
        { 
            get
            {
                return m_zoomFactor;
            }
            // Raises PropertyChanged on every assignment, even when the value is unchanged;
            // UpdateZoomData checks for equality before setting it.
            set
            {
                m_zoomFactor = value;
                NotifyPropertyChanged(nameof(ZoomFactor));
            }
        }

        /// <summary>
        /// Gets current page number.
        /// </summary>
        internal int CurrentPageNumber
        {
            get
            {
                return m_currentPageNumber;
            }
            // Unlike ZoomFactor, this setter raises PropertyChanged only when the number actually
            // changes.
            set
            {
                if (m_currentPageNumber != value)
                {
                    m_currentPageNumber = value;
                    NotifyPropertyChanged(nameof(CurrentPageNumber));
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised by GoToPage and, in continuous mode, by GoToPageAndBounds, after the target
        /// offsets are already stored in HorizontalOffset and VerticalOffset.
        /// </summary>
        internal event EventHandler<EventArgs> ScrollRequested;

        public event PropertyChangedEventHandler PropertyChanged;

        internal event EventHandler<EventArgs> SinglePageScrollRequested;

        internal event EventHandler<EventArgs> ZoomStarted;

        internal event EventHandler<EventArgs> ZoomEnded;

        internal event EventHandler<EventArgs> ZoomChanged;

        internal event EventHandler<EventArgs> ScrollChanged;

        internal event EventHandler<EventArgs> PageContentsRequested;

        internal event EventHandler<PagesChangedEventArgs> PagesRequested;

        internal event EventHandler<EventArgs> ViewportChanged;

        internal event EventHandler<EventArgs> PauseScrollRequested;

        internal event EventHandler<EventArgs> ResumeScrollRequested;

        internal void RequestToPauseScroll()
        {
            PauseScrollRequested?.Invoke(this, null);
        }

        internal void RequestToResumeScroll()
        {
            ResumeScrollRequested?.Invoke(this, null);
        }
       
        #endregion

        #region Methods

        /// <summary>
        /// An empty property name, the default here, means all properties changed under the
        /// INotifyPropertyChanged convention.
        /// </summary>
        private void NotifyPropertyChanged(string e = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(e));
        }

        /// <summary>
        /// Gets the sizes of the pages in the current visible region of the viewport.
        /// </summary>
        internal Dictionary<int, Rect> GetViewPortInfo()
        {
            // Maps the zoomed viewport into unzoomed layout space. For example, offsets (0, 1500)
            // at zoom 1.5 with a 600x900 viewport give the rectangle (0, 1000, 400, 600).
            Rect viewport = new(HorizontalOffset / ZoomFactor, VerticalOffset / ZoomFactor, m_viewportWidth /ZoomFactor, m_viewportHeight / ZoomFactor);
            // Reset so the Check methods can record the smallest visible 1-based page number; zero
            // here means no page was found.
            StartingPageNumber = 0;
            Dictionary<int, Rect> viewPortInfo = new Dictionary<int, Rect>();
            if (IsSinglePageView)
            {
                CheckSinglePageBackward(viewport, viewPortInfo);
            }
            else
            {
                // CurrentPageNumber is 1-based, so the forward scan starts at the page after the
                // current one and the backward scan starts at the current page. For current page
                // 3, the forward scan begins at index 3 and the backward scan at index 2. The two
                // scans never add the same key. When CurrentPageNumber is 0, only the forward scan
                // runs, starting from index 0.
                CheckForward(viewport, viewPortInfo);
                CheckBackward(viewport, viewPortInfo);
            }
            return viewPortInfo;
        }

        /// <summary>
        /// Convert the gesture point to page point.
        /// </summary>
        internal Point ConvertGesturePointToPagePoint(Point point, int pageIndex)
        {
            Point convertedPoint = point;

            if (PagesBoundsInfo != null)
            {
                // The dictionary indexer requires pageIndex to have an entry.
                Rect pageBounds = PagesBoundsInfo[pageIndex];
                // The gesture point is relative to the page, in every layout.
                pageBounds.Location = Point.Zero;
                // Converts the zoomed gesture point to unzoomed page units. For example, (300,
                // 150) at zoom 1.5 becomes (200, 100), which falls inside a 600x800 page.
                convertedPoint.Y = convertedPoint.Y / ZoomFactor;
                convertedPoint.X = convertedPoint.X / ZoomFactor;

                // Callers get Point.Zero both for a point outside the page and for a hit exactly
                // at the page's top-left corner.
                if (!pageBounds.Contains(convertedPoint))
                    return Point.Zero;
                convertedPoint.Y -= pageBounds.Y;
                return convertedPoint;
            }
                
            else
                return Point.Zero;
        }

        /// <summary>
        /// Walks from the current page towards index 0. Pages that miss the viewport before any hit
        /// are skipped. Once a page has been added, the first page that misses ends the scan, and
        /// so does the first index without bounds.
        /// </summary>
        private void CheckBackward(Rect viewport, Dictionary<int, Rect> viewPortInfo)
        {
            if (CurrentPageNumber < 1)
                return;

            for (var index = CurrentPageNumber - 1; index >= 0; index--)
            {
                if (PagesBoundsInfo == null || !PagesBoundsInfo.ContainsKey(index))
                    return;
                
                var bounds = PagesBoundsInfo[index];
                var intersectingRect = viewport.Intersect(bounds);

                if (!intersectingRect.IsEmpty)
                {
                    // Makes the Y of the visible strip relative to the page top, while X stays in
                    // layout coordinates. For example, with page Y 1000 and viewport Y 1200, the
                    // strip's Y becomes 200.
                    intersectingRect.Y -= bounds.Y;
                    viewPortInfo.Add(index, intersectingRect);
                    // Keeps the smallest 1-based page number seen across both scans. Zero is the
                    // "none yet" marker, so the first hit is taken as is.
                    StartingPageNumber = StartingPageNumber == 0 ? index + 1 : Math.Min(StartingPageNumber, index + 1);
                }
                else if (viewPortInfo.Count > 0)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Handles only the current page. Its bounds get Y = 0 before the intersection, so the
        /// viewport, which in this mode scrolls within the lone page, is compared against the page
        /// as if it sat at the top.
        /// </summary>
        private void CheckSinglePageBackward(Rect viewport, Dictionary<int, Rect> viewPortInfo)
        {
            if (CurrentPageNumber < 1)
                return;

            var index = CurrentPageNumber - 1;
            if (PagesBoundsInfo == null || !PagesBoundsInfo.ContainsKey(index))
                return;
                
            var bounds = PagesBoundsInfo[index];
            bounds.Y = 0;
            var intersectingRect = viewport.Intersect(bounds);

            if (!intersectingRect.IsEmpty && index == CurrentPageNumber - 1)
            {
                // Initially, for each page, the page content is rendered from the page's original top offset point, regardless of the page's Y-position interms of single page view mode.
                // As a result, when the "-bounds.Y" operation is performed, if the page's Y-position exceeds the viewport offset coordinates, then contents are not rendered. Therefore, setting the Y-position to 0 resolves this problem.
                intersectingRect.Y -= bounds.Y;
                viewPortInfo.Add(index, intersectingRect);
                StartingPageNumber = StartingPageNumber == 0 ? index + 1 : Math.Min(StartingPageNumber, index + 1);
            }
        }

        /// <summary>
        /// Bounded by PageCount rather than by the dictionary size. Like CheckBackward, it stops at
        /// a missing index or at the first miss after a hit.
        /// </summary>
        private void CheckForward(Rect viewport, Dictionary<int, Rect> viewPortInfo)
        {
            for (var index = CurrentPageNumber; index < PageCount; index++)
            {
                if (PagesBoundsInfo == null || !PagesBoundsInfo.ContainsKey(index))
                    return;

                var bounds = PagesBoundsInfo[index];
                var intersectingRect = viewport.Intersect(bounds);
                if (!intersectingRect.IsEmpty)
                {
                    intersectingRect.Y -= bounds.Y;
                    viewPortInfo.Add(index, intersectingRect);
                    StartingPageNumber = StartingPageNumber == 0 ? index + 1 : Math.Min(StartingPageNumber, index + 1);
                }
                else if (viewPortInfo.Count > 0)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Finds the page whose zoomed vertical span contains the viewport's vertical midpoint. For
        /// example, at zoom 2 with viewport height 800 and offset 3000, the midpoint is 3400, which
        /// matches a page spanning 1600 to 1800 unzoomed (3200 to 3600 zoomed). It returns -1 only
        /// when there are no bounds; otherwise, if nothing matches, it returns the current index.
        /// </summary>
        private int GetCurrentPageIndex(bool forceGetPageFromRenderer)
        {
            // CurrentPageNumber 0, meaning no page yet, is clamped to index 0.
            int currentPageindex = Math.Max(0, CurrentPageNumber - 1);
            if (PagesBoundsInfo == null || PagesBoundsInfo.Count == 0)
            {
                return -1;
            }

            if (forceGetPageFromRenderer)
            {
                // This branch reads each index up to Count minus one directly, so it relies on
                // keys running contiguously from zero.
                for (int i = currentPageindex; i < PagesBoundsInfo.Count; i++)
                {
                    Rect currentPageRect = PagesBoundsInfo[i];
                    if (RectContainsY(currentPageRect, VerticalOffset + (m_viewportHeight / 2)))
                    {
                        return i;
                    }
                }
            }
            else
            {
                // Only the current page and earlier ones are checked. If the midpoint lies below
                // them, the current index is returned unchanged.
                for (int i = currentPageindex; i >= 0; i--)
                {
                    if (PagesBoundsInfo.ContainsKey(i))
                    {
                        var currentPageRect = PagesBoundsInfo[i];
                        if (RectContainsY(currentPageRect, VerticalOffset + (m_viewportHeight / 2)))
                        {
                            return i;
                        }
                    }
                }
            }
            return currentPageindex;
        }

        /// <summary>
        /// The rect is unzoomed and y is zoomed, so the rect is scaled before comparing. Both ends
        /// are inclusive, so a y on a shared border matches whichever page is scanned first.
        /// </summary>
        private bool RectContainsY(Rect rect, double y)
        {
            if (rect.Top * ZoomFactor <= y && (rect.Bottom * ZoomFactor) >= y)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Refills the cached instance instead of allocating a new one for each raise.
        /// </summary>
        private void CreatePageChangedEventArgs(List<int> viewportInfo = null)
        {
            (m_pagesChangedEventArgs ?? (m_pagesChangedEventArgs = new PagesChangedEventArgs())).SetData(viewportInfo);
        }

        /// <summary>
        /// To check whether the rect inside the viewport.
        /// </summary>
        internal bool IsRectInsideViewport(Rect rect, int index)
        {
            // The rect is page-relative. In continuous mode it is shifted by the page origin into
            // layout space; in single page mode it is used as is. It must lie wholly inside the
            // viewport, so a partly visible rect returns false.
            if (PagesBoundsInfo != null && PagesBoundsInfo.ContainsKey(index))
            {
                Rect viewport = new(HorizontalOffset / ZoomFactor, VerticalOffset / ZoomFactor, m_viewportWidth /ZoomFactor, m_viewportHeight / ZoomFactor);

                if (!IsSinglePageView)
                {
                    rect.X += PagesBoundsInfo[index].X;
                    rect.Y += PagesBoundsInfo[index].Y;
                }

                if (viewport.Contains(rect))
                    return true;
            }

            return false;
               
        }

        /// <summary>
        /// Save the scroll data.
        /// </summary>
        internal void SetScrollDataForSinglePageView(double horizontalOffset = 0, double verticalOffset = 0)
        {
            // Changes only the offsets, keeping the stored viewport size, and raises nothing.
            SetScrollData(horizontalOffset, verticalOffset, m_viewportWidth, m_viewportHeight);
        }

        /// <summary>
        /// Navigate to the specified page.
        /// </summary>
        internal void GoToPage(int pageindex)
        {
            if (PagesBoundsInfo == null || !PagesBoundsInfo.ContainsKey(pageindex))
                return;
            double pageOffsetY = PagesBoundsInfo[pageindex].Y;
            if (IsSinglePageView)
            {
                // In single page mode a page is shown alone, so any page whose layout Y exceeds
                // its own height scrolls to 0. For example, a page at Y 1700 with height 800 goes
                // to 0, while the first page at Y 0 keeps 0.
                if (PagesBoundsInfo[pageindex].Y > PagesBoundsInfo[pageindex].Height)
                {
                    pageOffsetY = 0;
                }
            }
            // Bounds are unzoomed, so they are scaled up to scroll pixels before being stored.
            SetScrollData(PagesBoundsInfo[pageindex].X * ZoomFactor, pageOffsetY * ZoomFactor, m_viewportWidth, m_viewportHeight);
            ScrollRequested?.Invoke(this, null);
            
            // Passing true skips PageContentsRequested and ViewportChanged; passing false raises
            // them after the visible pages are recomputed.
            if(IsSinglePageView)
            {
                SetCurrentPageNumber(pageindex + 1, true);
            }

            else
                SetCurrentPageNumber(pageindex + 1, false);
            // Raised last, after the page number and CurrentViewportInfo reflect the new position.
            InvokeScrollChanged();
        }

        /// <summary>
        /// Navigate to the specified page and bounds.
        /// </summary>
        internal void GoToPageAndBounds(int pageindex, Rect rect, DisplayPosition position = DisplayPosition.Auto)
        {
            if (PagesBoundsInfo == null || !PagesBoundsInfo.ContainsKey(pageindex))
                return;
            
            // Target offsets are computed in zoomed pixels. For example, a page at (20, 1000) with
            // rect (50, 100) at zoom 2 gives (140, 2200).
            double horizontalOffset = (PagesBoundsInfo[pageindex].X + rect.X) * ZoomFactor;
            double verticalOffset = (PagesBoundsInfo[pageindex].Y + rect.Y) * ZoomFactor;
            if (IsSinglePageView)
            {
                // In single page mode the rect is already relative to the lone page, so the page
                // origin is ignored.
                horizontalOffset = rect.X * ZoomFactor;
                verticalOffset = rect.Y * ZoomFactor;
            }

            if (position == DisplayPosition.Center)
            {
                // Centres the rect. For example, with viewport height 800 and a 100-high rect at
                // zoom 2 (200 pixels), the vertical offset moves back by 300.
                horizontalOffset -= (m_viewportWidth - rect.Width * ZoomFactor) / 2;
                verticalOffset -= (m_viewportHeight - rect.Height * ZoomFactor) / 2;
            }
            else if (position == DisplayPosition.End)
            {
                // Aligns the rect's right and bottom edges with the viewport's far edges.
                horizontalOffset -= m_viewportWidth - rect.Width * ZoomFactor;
                verticalOffset -= m_viewportHeight - rect.Height * ZoomFactor;
            }
            else if (position == DisplayPosition.Auto)
            {
                // When the target lies before the current offset, it is aligned to the far edge;
                // otherwise it is left at the top-left. No clamping is done, so the resulting
                // offsets can be negative.
                if (horizontalOffset < HorizontalOffset)
                    horizontalOffset -= m_viewportWidth - rect.Width * ZoomFactor;

                if (verticalOffset < VerticalOffset)
                    verticalOffset -= m_viewportHeight - rect.Height * ZoomFactor;
            }

            SetScrollData(horizontalOffset, verticalOffset, m_viewportWidth, m_viewportHeight);
            if (IsSinglePageView)
            {
                SinglePageScrollRequested?.Invoke(this, null);
            }
            else
            {
                ScrollRequested?.Invoke(this, null);
            }
            
            // IsSinglePageView is passed as the suppress flag, which gives the same event
            // behaviour as GoToPage.
            SetCurrentPageNumber(pageindex + 1, IsSinglePageView);
        }

        internal void InvokeZoomStarted()
        {
            ZoomStarted?.Invoke(this, EventArgs.Empty);
        }

        internal void InvokeZoomEnded()
        {
            ZoomEnded?.Invoke(this, EventArgs.Empty);
        }

        internal void InvokeZoomChanged()
        {
            ZoomChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void InvokeScrollChanged()
        {
            ScrollChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Recomputes and stores the visible pages, then raises PagesRequested only in continuous
        /// mode. The args are cleared straight afterwards, so handlers must read the page list
        /// during the event.
        /// </summary>
        internal void InvokePagesRequest()
        {
            var viewportInfo = GetViewPortInfo();            
            List<int> rerenderRegionInfo = viewportInfo?.Keys.ToList();
            CurrentViewportInfo = viewportInfo;

            CreatePageChangedEventArgs(rerenderRegionInfo);
            if(!IsSinglePageView)
                PagesRequested?.Invoke(this, m_pagesChangedEventArgs);
            m_pagesChangedEventArgs?.ClearData();
        }

        /// <summary>
        /// PageContentsRequested always fires before ViewportChanged.
        /// </summary>
        internal void InvokePageContentsRequest()
        {
            PageContentsRequested?.Invoke(this, EventArgs.Empty);
            ViewportChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Save the scroll data.
        /// </summary>
        internal void SetScrollData(double horizontalOffset, double verticalOffset, double viewportWidth, double viewportHeight)
        {
            // Stores the values only and raises no events; the navigation methods raise their own
            // events after calling this.
            HorizontalOffset = horizontalOffset;
            VerticalOffset = verticalOffset;
            m_viewportWidth = viewportWidth;
            m_viewportHeight = viewportHeight;
        }

        /// <summary>
        /// Save the current page number when page changed.
        /// </summary>
        internal void SetCurrentPageNumber(int pageNumber, bool invokeEvents = false)
        {
            // Assigning through the property raises PropertyChanged. InvokePagesRequest runs even
            // when the number is unchanged, so scrolling within a page still refreshes the visible
            // regions.
            if(pageNumber != CurrentPageNumber)
                CurrentPageNumber = pageNumber;

            InvokePagesRequest();
            // A true value here suppresses PageContentsRequested and ViewportChanged instead of
            // raising them.
            if (!invokeEvents)
                InvokePageContentsRequest();
        }

        /// <summary>
        /// Update the scroll data based on the scroll changed.
        /// </summary>
        internal void UpdateScrollData(double horizontalOffset, double verticalOffset, double viewportWidth, double viewportHeight, bool invokeEvents, bool forceGetPageFromRenderer = false)
        {
            SetScrollData(horizontalOffset, verticalOffset, viewportWidth, viewportHeight);
            // A result of -1 means no page bounds are known, and then only the offsets are stored.
            var currentPageindex = GetCurrentPageIndex(forceGetPageFromRenderer);
            if (currentPageindex >= 0)
            {
                // In single page mode scrolling stays within one page, so the current page number
                // is kept and the found index is ignored. ViewportChanged is raised alone when
                // invokeEvents is false.
                if (IsSinglePageView)
                {
                    SetCurrentPageNumber(CurrentPageNumber, true);
                    if (!invokeEvents)
                        ViewportChanged?.Invoke(this, EventArgs.Empty);
                }
                else
                    SetCurrentPageNumber(currentPageindex + 1, invokeEvents);
            }
               
        }

        /// <summary>
        /// To check whether the page in view port requires rerendering based on zooming.
        /// </summary>
        internal bool IsViewportRenderingRequired(int pageindex)
        {
            // Compares the page's zoomed size with the viewport size on a linear scale: the square
            // root of the area ratio. For example, a 600x800 page at zoom 4 against a 1000x1500
            // viewport gives sqrt(7,680,000 / 1,500,000) ≈ 2.26, which is above 2, so the result
            // is true. At zoom 3 it gives about 1.70, which is false.
            if (PagesBoundsInfo == null || !PagesBoundsInfo.ContainsKey(pageindex))
                return false;
            Rect viewport = PagesBoundsInfo[pageindex];
            double pageArea = viewport.Width * viewport.Height * Math.Pow(ZoomFactor, 2);
            double viewPortArea = m_viewportWidth * m_viewportHeight;

            double areaRatio = Math.Sqrt(pageArea / viewPortArea);
            if (areaRatio > 2)
                return true;
            return false;
        }

        /// <summary>
        /// Update the zoom factor.
        /// </summary>
        internal void UpdateZoomData(double totalZoomPercentage)
        {
            // The value is stored unchanged and used as a multiplier everywhere, so 1 means
            // unscaled. The equality check avoids a redundant PropertyChanged.
            if (ZoomFactor != totalZoomPercentage)
            {
                ZoomFactor = totalZoomPercentage;
            }
        }

        /// <summary>
        /// Reset the viewport.
        /// </summary>
        internal void Unload()
        {
            // Resets the counters and cached data but keeps PagesBoundsInfo, the offsets and the
            // viewport size. The ZoomFactor setter raises PropertyChanged, and the
            // CurrentPageNumber setter does so if the page was nonzero.
            PageCount = 0;
            ZoomFactor = 1;
            CurrentPageNumber = 0;
            CurrentViewportInfo?.Clear();
            if (m_pagesChangedEventArgs != null)
            { 
                m_pagesChangedEventArgs.ClearData(); 
                m_pagesChangedEventArgs = null;
            }
            StartingPageNumber = 0;
        }
        #endregion
    }
}
