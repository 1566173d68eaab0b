using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// The zooming and scrolling host of one page in the single page layout; a horizontal swipe over an unzoomed page moves to the next or previous page.
    /// </summary>
    internal class SinglePageScrollView : SfInteractiveScrollViewExt, ITouchListener
    {
        #region Fields

        /// <summary>The horizontal distance a swipe must cover to change the page.</summary>
        private const double SwipeThreshold = 50;

        private Point? swipeStart;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SinglePageScrollView"/> class.
        /// </summary>
        /// <param name="viewportWidth">The width of the viewport.</param>
        /// <param name="viewportHeight">The height of the viewport.</param>
        internal SinglePageScrollView(double viewportWidth, double viewportHeight)
        {
            WidthRequest = viewportWidth;
            HeightRequest = viewportHeight;
            ScrollChanged += OnSinglePageScrollChanged;
            TouchListenerExtension.AddTouchListener(this, this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the zero-based index of the page this view shows.
        /// </summary>
        internal int PageIndex { get; set; }

        /// <summary>
        /// Gets the viewport manager that keeps the scroll offsets of the current page.
        /// </summary>
        internal ViewportManager? ViewportManager { get; private set; }

        /// <summary>
        /// Gets the scroll view of the page, which is this view.
        /// </summary>
        internal SinglePageScrollView ScrollView => this;

        /// <summary>
        /// Gets or sets the vertical scroll offset; setting it scrolls the page.
        /// </summary>
        internal new double ScrollY
        {
            get => base.ScrollY;
            set => ScrollTo(ScrollX, value, false);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Assigns the viewport manager that keeps the scroll offsets of the current page.
        /// </summary>
        internal void AssignSinglePageViewPort(ViewportManager viewportManager)
        {
            ViewportManager = viewportManager;
        }

        /// <summary>
        /// Follows a horizontal swipe and changes the page when it is long enough.
        /// </summary>
        void ITouchListener.OnTouch(Syncfusion.Maui.Core.Internals.PointerEventArgs e)
        {
            var container = Parent as SinglePageViewContainer;
            if (container == null)
                return;
            if (e.Action == PointerActions.Pressed)
            {
                swipeStart = CanSwipe() ? e.TouchPoint : null;
                return;
            }
            if (swipeStart == null)
                return;
            double dx = e.TouchPoint.X - swipeStart.Value.X;
            double dy = e.TouchPoint.Y - swipeStart.Value.Y;
            bool horizontal = Math.Abs(dx) > SwipeThreshold && Math.Abs(dx) > 2 * Math.Abs(dy);
            if (e.Action == PointerActions.Moved)
            {
                if (horizontal && Content is PdfPageView movingPage)
                    movingPage.IsSinglePageSwipeStarted = true;
                return;
            }
            swipeStart = null;
            if (Content is PdfPageView page)
                page.IsSinglePageSwipeStarted = false;
            if (e.Action != PointerActions.Released || !horizontal)
                return;
            bool forward = FlowDirection == FlowDirection.RightToLeft ? dx > 0 : dx < 0;
            if (forward)
                _ = container.GoToNextPage((float)container.TranslationX);
            else
                _ = container.GoToPreviousPage((float)container.TranslationX);
        }

        /// <summary>
        /// Gets whether a swipe may change the page: the page is not zoomed in, scrolling is not paused and no annotation tool is active.
        /// </summary>
        private bool CanSwipe()
        {
            if (ZoomFactor > 1 || Orientation == ScrollOrientation.Neither)
                return false;
            Element? element = Parent;
            while (element != null && element is not SfPdfViewer)
                element = element.Parent;
            return element is not SfPdfViewer viewer || viewer.AnnotationMode == AnnotationMode.None;
        }

        /// <summary>
        /// Keeps the scroll offsets of the viewport manager on those of the current page.
        /// </summary>
        private void OnSinglePageScrollChanged(object? sender, ScrollChangedEventArgs e)
        {
            if (ViewportManager != null && PageIndex + 1 == ViewportManager.CurrentPageNumber)
                ViewportManager.SetScrollDataForSinglePageView(ScrollX, ScrollY);
        }

        #endregion
    }
}
