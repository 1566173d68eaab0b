using Syncfusion.Maui.Core.Internals;
using System.ComponentModel;

#if ANDROID
using Size = Microsoft.Maui.Graphics.Size;
#endif

#if WINDOWS
using Microsoft.Maui.Platform;
#endif
using Microsoft.Maui.Controls.Shapes;

namespace Syncfusion.Maui.PdfViewer
{
    internal partial class SinglePageViewContainer : HorizontalStackLayout
    {
        private PdfDocumentManager m_documentManager;
        private AnnotationsLoader m_annotationLoader;
        private List<int> m_currentPagesInLayout;
        private TextSelectionChangedEventArgs m_selectionChangedEventArgs;
        private SelectionEndHelper m_selectionEndHelper;
        private TextInfoManager m_textInfoManager;
        private TextSearchManager m_textSearchManager;
        internal ViewportManager m_viewportManager { get; set; }
        internal bool IsRerenderingRequired { get; set; }
        internal int PageCount { get; set; }
        internal int CurrentPageNumber { get; set; } = 1;
        internal SinglePageScrollView[] Pages { get; private set; }
        double m_previousWidth = -1;
        internal bool IsMovedByScrollHead { get; set; }
        bool m_isAsyncOperationRunning = false;
        SfPdfViewer pdfViewer;

        internal SinglePageViewContainer(double viewportWidth, double viewportHeight, double minZoomFactor, double maxZoomFactor, SfPdfViewer viewer)
        {
            pdfViewer = viewer;
            Pages = new SinglePageScrollView[3];
            for (var i = 0; i < Pages.Length; i++)
            {
                Pages[i] = new SinglePageScrollView(viewportWidth, viewportHeight);
                Pages[i].MinZoomFactor = minZoomFactor;
                Pages[i].MaxZoomFactor = maxZoomFactor;
                Pages[i].PropertyChanged += SinglePage_PropertyChanged;
                Pages[i].ZoomEnded += SinglePageViewContainer_ZoomEnded;
                Pages[i].FlowDirection = viewer.FlowDirection;
                Children.Add(Pages[i]);
            }
            FlowDirection = FlowDirection.LeftToRight;
            WidthRequest = Pages.Length * Pages[0].WidthRequest;
            SizeChanged += OnSizeChanged;
        }

        private void SinglePageViewContainer_ZoomEnded(object sender, ZoomEventArgs e)
        {
            m_annotationLoader?.RefreshAnnotations();
        }

        private void SinglePage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var s = sender as SinglePageScrollView;
            if (s != null)
            {
                if (e.PropertyName == nameof(SinglePageScrollView.ZoomFactor))
                {
                    pdfViewer.ZoomFactor = s.ZoomFactor;
                }
                else if (e.PropertyName == nameof(SinglePageScrollView.ViewportWidth) || e.PropertyName == nameof(SinglePageScrollView.ViewportHeight))
                    pdfViewer.AdjustZoomForZoomMode(pdfViewer.ZoomMode);
            }
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            ResizeChildren();
            PositionChildren();
            m_previousWidth = Children[0].Width;
        }

        internal void PdfViewerSizeAllocated(double width, double height)
        {
            foreach (var child in Pages)
            {
                child.WidthRequest = width;
                child.HeightRequest = height;
            }
            WidthRequest = 3 * width;
            HeightRequest = height;
        }

        internal void Activate()
        {
            foreach (var item in Pages)
                item.Activate();
        }

        internal void AssignTextInfoManager(TextInfoManager textInfoManager)
        {
            m_textInfoManager = textInfoManager;
        }

        private void OnWordSelected(object sender, EventArgs e)
        {
            TextInfoManager? textInfoManager = sender as TextInfoManager;
            if (textInfoManager == null)  return;
            if (m_selectionEndHelper == null)
            {
                m_selectionEndHelper = new SelectionEndHelper();
                if (m_textInfoManager != null)
                    m_selectionEndHelper.AssignTextInfoManager(m_textInfoManager);
            }
            PdfPageView? pdfPageView = GetPage(CurrentPageNumber);
            if (pdfPageView != null)
            {
                pdfPageView?.AddSelectionEnds(m_selectionEndHelper);
                textInfoManager.IsSelectionBubbleBased = true;
            }
        }

        private void OnSelectionClearRequested(object sender, EventArgs e)
        {
            TextInfoManager? textInfoManager = sender as TextInfoManager;
            if (textInfoManager == null) return;
            PdfPageView? pdfPageView = GetPage(CurrentPageNumber);
            if (pdfPageView != null)
            {
                pdfPageView.ClearSelectionRectangles();
                pdfPageView.ClearContextMenu();
                pdfPageView.RemoveSelectionEnds();
                textInfoManager.IsSelectionBubbleBased = false;
            }
        }

        internal void ShowContextMenu(TextSelectionChangedEventArgs args)
        {
            m_selectionChangedEventArgs = args;
            if (m_textInfoManager == null) return;
            var view = GetPage(CurrentPageNumber);
            if(view != null && !args.Handled)
            view.ShowContextMenu();
        }

        internal void UnwireSelectionAndTextSearchEvents()
        {
            if (m_textInfoManager != null)
            {
                m_textInfoManager.SelectionClearRequested -= OnSelectionClearRequested;
                m_textInfoManager.WordSelected -= OnWordSelected;
            }
            if (m_textSearchManager != null)
            {
                m_textSearchManager.SearchEnded -= OnSearchEnded;
                m_textSearchManager.CurrentMatchChanged -= OnCurrentMatchChanged;
                m_textSearchManager.SearchStarted -= OnSearchStarted;
            }
        }

        internal void WireSelectionEvents()
        {
            if (m_textInfoManager != null)
            {
                m_textInfoManager.SelectionClearRequested += OnSelectionClearRequested;
                m_textInfoManager.WordSelected += OnWordSelected;
            }
        }

        private PdfPageView? GetPage(int pageNumber)
        {
            foreach (var item in Pages)
            {
                var page = item.Content as PdfPageView;
                if (page != null && page.PageNumber == pageNumber)
                    return page;
            }
            return null;
        }

        private void ResizeChildren()
        {
            if (this.Children.Count > 0)
            {
                for (var i = 0; i < this.Children.Count; i++)
                {
                    var child = this.Children[i] as View;
                    if (child != null)
                        child.WidthRequest = this.Children[0].Width;
                }
            }
        }

        private void PositionChildren()
        {
            TranslationX = 0;
            var widthFactor = Width / m_previousWidth;
            TranslationX *= widthFactor;
            if (CurrentPageNumber == 1)
            {
                WidthRequest = Pages.Length * Children[0].Width;
                TranslationX = Children[0].Width;
            }
            else if (CurrentPageNumber != m_viewportManager?.PageCount && CurrentPageNumber != 1)
            {
                TranslationX = 0;
            }
            else if (CurrentPageNumber == m_viewportManager?.PageCount)
            {
                TranslationX = -Pages[0].WidthRequest;
            }
        }

        internal void AssignViewportManager(ViewportManager viewportManager)
        {
            m_viewportManager = viewportManager;
            if (m_viewportManager != null)
            {
                m_viewportManager.IsSinglePageView = true;
                foreach (var item in Pages)
                {
                    item.AssignViewportManager(m_viewportManager);
                    item.AssignSinglePageViewPort(m_viewportManager);
                }
                if (m_viewportManager != null)
                {
                    m_viewportManager.PageContentsRequested += OnPageContentsRequested;
                    m_viewportManager.ViewportChanged += OnViewportChanged;
                }
            }
        }

        private void OnViewportChanged(object sender, EventArgs e)
        {
            SinglePageScrollView view = default;
            if (m_currentPagesInLayout == null)
                return;

            for (var i = 0; i < m_currentPagesInLayout.Count; i++)
            {
                var childIndex = GetChildIndex(m_currentPagesInLayout[i]);
                if (childIndex != -1 && Children.Count > childIndex && Children[childIndex] is SinglePageScrollView)
                {
                    view = Children[childIndex] as SinglePageScrollView;
                    var page = view?.Content as PdfPageView;
                    if (page != null && page != null && CurrentPageNumber == page.PageNumber && page.IsViewportRenderingRequired)
                        page?.RenderViewportRegion();
                }
            }
        }

        internal void Unload()
        {
            m_currentPagesInLayout?.Clear();
            DispatcherUtils.Dispatch(this, () => UnloadChildren());
        }

        private void UnloadChildren()
        {
            var count = Children.Count;
            for (var i = count - 1; i >= 0; i--)
            {
                var view = Children[i] as SinglePageScrollView;
                if (view != null)
                {
                    var page = view.Content as PdfPageView;
                    if (page != null)
                    {
                        page.Unload();
                        view.Content.HeightRequest = 0;
                        view.Content.WidthRequest = 0;
                    }
                }
            }
        }

        internal void AssignDocumentManager(PdfDocumentManager pdfDocumentManager)
        {
            m_documentManager = pdfDocumentManager;
            m_annotationLoader = m_documentManager?.annotationsLoader;
        }

        internal void AssignTextSearchManager(TextSearchManager textSearchManager)
        {
            m_textSearchManager = textSearchManager;
            if (m_textSearchManager != null)
            {
                m_textSearchManager.SearchStarted += OnSearchStarted;
                m_textSearchManager.SearchEnded += OnSearchEnded;
            }
        }

        internal async Task GoToNextPage(float previousX)
        {
            if (CurrentPageNumber < m_documentManager?.PageCount && m_viewportManager != null && !m_isAsyncOperationRunning)
            {
                var pX = previousX - (float)Children[0].Width;
                m_isAsyncOperationRunning = true;
                if (IsMovedByScrollHead)
                {
                    this.TranslationX = pX;
                }
                else if (Y != 0)
                {
                    await this.TranslateTo(pX, 0, 100);
                }
                else
                    await this.TranslateTo(pX, Y, 100);
                   
                if (CurrentPageNumber > 1 && CurrentPageNumber < m_documentManager.PageCount - 1)
                {
                    ArrangeChildren(true);
                    var translationY = Math.Round(TranslationX) + Math.Round(Children[0].Width);
                    TranslationX = translationY;
                }
                m_isAsyncOperationRunning = false;
                CurrentPageNumber = CurrentPageNumber + 1;
                ChangeCurrentPagesInLayout(CurrentPageNumber);
                m_viewportManager.SetCurrentPageNumber(CurrentPageNumber, true);
                if (pdfViewer.ZoomMode == ZoomMode.Default)
                    ResetZoomState(CurrentPageNumber - 1);
                ResetScrollData();
            }
        }

        internal async Task GoToPreviousPage(float previousX)
        {
            if (CurrentPageNumber > 1 && m_viewportManager != null && !m_isAsyncOperationRunning)
            {
                float pX = previousX + (float)Children[0].Width;
                m_isAsyncOperationRunning = true;
                if (IsMovedByScrollHead)
                {
                    this.TranslationX = pX;
                }
                else if (Y != 0)
                {
                    await this.TranslateTo(pX, 0, 100);
                }
                else
                    await this.TranslateTo(pX, Y, 100);
               
                if (CurrentPageNumber > 2 && CurrentPageNumber < m_documentManager?.PageCount)
                {
                    ArrangeChildren(false);
                    var translationX = Math.Round(TranslationX) - Math.Round(Children[0].Width);
                    TranslationX =  translationX;
                }
                m_isAsyncOperationRunning = false;
                CurrentPageNumber = CurrentPageNumber - 1;
                m_viewportManager.SetCurrentPageNumber(CurrentPageNumber, true);
                ChangeCurrentPagesInLayout(CurrentPageNumber);
                if (pdfViewer.ZoomMode == ZoomMode.Default)
                    ResetZoomState(CurrentPageNumber + 1);
                ResetScrollData();
            }
        }

        private void ResetScrollData()
        {
            foreach(var i in Pages)
            {
                if(i.ScrollY > 0)
                i.ScrollToAsync(0, 0, false);
            }
        }

        private void ChangeCurrentPagesInLayout(int currentPageNumber)
        {
            if (m_currentPagesInLayout != null && currentPageNumber > 2 && currentPageNumber - 1 < m_viewportManager?.PageCount)
            {
                m_currentPagesInLayout.Clear();
                m_currentPagesInLayout.Add(currentPageNumber - 2);
                m_currentPagesInLayout.Add(currentPageNumber - 1);
                m_currentPagesInLayout.Add(currentPageNumber);
            }
        }

        internal void ResetZoomState(int pageNumber)
        {
            SinglePageScrollView page = default;
            foreach (var item in Pages)
            {
                if (item is not null && (page = item) is not null)
                {
                    if (page.Content is PdfPageView pageView)
                    {
                        if (pageView.PageNumber == pageNumber && page.ZoomFactor != 1)
                        page.ZoomTo(1, new Microsoft.Maui.Graphics.Point(page.ScrollX, page.ScrollY));
                    }
                    page.Focus();
                }
            }
        }

        private void ArrangeChildren(bool isGoToNextPage)
        {
            if (this.Children.Count > 0 && m_viewportManager != null)
            {
                if (isGoToNextPage)
                {
                    var child = GetUpdateContent(0);
                    Children.Add(child);
                }
                else
                {
                    var child = GetUpdateContent(this.Children.Count - 1);
                    Children.Insert(0, child);
                }
            }
        }

        private void SetAnnotationContainerPageLayoutMode(PdfPageView pageView)
        {
            for (int k = 0; k < pageView.Children.Count; k++)
            {
                var annotationContainerExt = pageView.Children[k] as AnnotationContainerExt;
                if (annotationContainerExt != null)
                    annotationContainerExt.PageLayoutMode = PageLayoutMode.Single;
            }
        }

        internal void SetFlowDirection(FlowDirection direction)
        {
            m_textInfoManager?.UpdateDirection(direction);
        }

        internal SinglePageScrollView GetUpdateContent(int childIndex)
        {
            var child = this.Children[childIndex] as SinglePageScrollView;
            this.Children.Remove(child);
            PdfPageView? page = child?.Content as PdfPageView;

            page?.RemoveContent();
            page?.StartShowBusy();
            page?.ClearAnnotationContainerInstance();
            page?.ClearSelectionRectangles();
            page?.ClearContextMenu();
            page?.RemoveSelectionEnds();
            if (page != null && m_viewportManager != null)
            {
                if (childIndex == 0)
                    page.PageNumber = m_viewportManager.CurrentPageNumber + 2;
                else if(childIndex != 0 && m_viewportManager.CurrentPageNumber > 2)
                    page.PageNumber = m_viewportManager.CurrentPageNumber - 2;
                if (child != null)
                    child.PageIndex = page.PageNumber - 1;
                UpdateContentSize(page, child);
                page.RenderContent();
                if (m_annotationLoader != null)
                {
                    m_annotationLoader.RenderFormFields(page);
                    m_annotationLoader.RenderAnnotations(page);
                }
                SetAnnotationContainerPageLayoutMode(page);
            }
            return child;
        }

        private void UpdateContentSize(PdfPageView page, SinglePageScrollView? child)
        {
            var pageSize = page.Bounds;
            if (m_viewportManager != null && m_viewportManager.PagesBoundsInfo != null)
                pageSize = m_viewportManager.PagesBoundsInfo[page.PageNumber - 1];
            child?.UpdateContentSize(pageSize.Width, pageSize.Height);
            LayoutView(page, pageSize);
        }

        internal void Intialize(int initialPageIndex, bool isScrollHeadMove = false)
        {
            List<int> pageIndexes = new List<int>();
            if (initialPageIndex == 1 || initialPageIndex == 0)
            {
                pageIndexes.Add(0);
                if (m_viewportManager?.PageCount > 1)
                    pageIndexes.Add(1);
                if (m_viewportManager?.PageCount > 2)
                    pageIndexes.Add(2);
            }
            else if(initialPageIndex == m_viewportManager?.PageCount)
            {
                pageIndexes.Add(initialPageIndex - 3);
                if (m_viewportManager?.PageCount > 1)
                {
                    pageIndexes.Add(initialPageIndex - 2);
                    pageIndexes.Add(initialPageIndex - 1);
                }
            }
            else
            {
                pageIndexes.Add(initialPageIndex - 2);
                if (m_viewportManager?.PageCount > 1)
                    pageIndexes.Add(initialPageIndex - 1);
                if (m_viewportManager?.PageCount > 2)
                    pageIndexes.Add(initialPageIndex);
            }
            
            if (initialPageIndex == 0)
                initialPageIndex = 1;
            CurrentPageNumber = initialPageIndex;

            if (m_viewportManager != null)
            {
                PageCount = (int)m_viewportManager.PageCount;
                m_viewportManager.IsSinglePageView = true;
                m_viewportManager.CurrentPageNumber = initialPageIndex;
            }
            if (m_viewportManager != null && m_viewportManager.PageCount > 2)
                RemoveContent();

            DispatcherUtils.Dispatch(this, () =>
            {
                ResetChildrenPosition();
                PositionChildren();
            });
            if (m_currentPagesInLayout != null)
                m_currentPagesInLayout.Clear();
            RequestPages(pageIndexes);
            
            m_viewportManager?.SetCurrentPageNumber(CurrentPageNumber, isScrollHeadMove);
        }

        private void AdjustZoomModeInSinglePage(int pageNumber)
        {
            pdfViewer.AdjustZoomForZoomMode(pdfViewer.ZoomMode);
            foreach (var item in Pages)
            {
                var page = item.Content as PdfPageView;
                if (page != null && page.PageNumber == pageNumber)
                {
                    if (pdfViewer.ZoomMode != ZoomMode.Default)
                        item.ZoomTo(pdfViewer.ZoomFactor, new Microsoft.Maui.Graphics.Point(item.ScrollX, item.ScrollY));
                }
            }
        }

        private void RequestPages(List<int> pageIndexes)
        {
            for (int i = 0; i < pageIndexes.Count; i++)
            {
                Pages[i].PageIndex = pageIndexes[i];
                var pageIndex = pageIndexes[i];
                RequestPage(pageIndex);
            }
            pageIndexes.Clear();
        }

        private void RequestPage(int pageIndex)
        {
            if(m_currentPagesInLayout == null)
            m_currentPagesInLayout = new List<int>();
            m_currentPagesInLayout?.Add(pageIndex);
            DispatcherUtils.Dispatch(this, () => AddChild(pageIndex));
        }

        internal void AddChild(int pageIndex)
        {
            if (m_viewportManager != null && m_viewportManager.PagesBoundsInfo != null && pageIndex >= 0 && pageIndex < m_viewportManager.PagesBoundsInfo.Count)
            {
                var pageSize = m_viewportManager.PagesBoundsInfo[pageIndex];
                pdfViewer.IsSinglePageScrollViewInitializing = true;
                var page = new PdfPageView()
                {
                    PageNumber = pageIndex + 1
                };
                page.StartShowBusy();
                page.AssignViewportManager(m_viewportManager);
                page.AssignDocumentManager(m_documentManager);
                page.AssignTextInfoManager(m_textInfoManager);
                page.AssignAnnotationsLoader(m_annotationLoader);
                if (m_currentPagesInLayout != null)
                {
                    var childIndex = m_currentPagesInLayout.IndexOf(pageIndex);
                    Pages[childIndex].Content = page;
                    Pages[childIndex]?.UpdateContentSize(pageSize.Width, pageSize.Height);
                    if (page != null)
                    {
                        LayoutView(page, pageSize);
                        page.ChildAdded += Page_ChildAdded;
                    }
                }

                if (m_documentManager != null && m_documentManager.LoadedDocument != null && page != null)
                {
                    var pageBase = m_documentManager.LoadedDocument.Pages[pageIndex];
                    page.PdfPageRotateAngle = pageBase.Rotation;
                }

                pdfViewer.IsSinglePageScrollViewInitializing = false;
            }
        }

        private void Page_ChildAdded(object? sender, ElementEventArgs e)
        {
            var PdfPageView = sender as PdfPageView;
            if (PdfPageView != null)
            {
                var annotationContainerExt = e.Element as AnnotationContainerExt;
                if (annotationContainerExt != null)
                {
                    annotationContainerExt.PageLayoutMode = PageLayoutMode.Single;
                }
                else if (e.Element is PdfPageContentView && pdfViewer.ZoomMode != ZoomMode.Default)
                {
                   AdjustZoomModeInSinglePage(PdfPageView.PageNumber);
                }
            }
        }

        internal void LayoutView(View view, Rect pageSize)
        {
            AbsoluteLayout.SetLayoutBounds(view, new Rect(0.5, 0.5, pageSize.Width, pageSize.Height));
        }

        private void UpdateViewPortZoomFactor()
        {
            foreach (var child in Pages)
            {
                if (child != null && child.PageIndex + 1 == CurrentPageNumber)
                {
                    if (m_viewportManager != null)
                        m_viewportManager.ZoomFactor = child.ZoomFactor;
                }
            }
        }

        internal void UpdatePageForScrollHeadMove(int pageIndex)
        {
            IsMovedByScrollHead = true;
            Intialize(pageIndex, true);
        }

        internal void OnScrollHeadReleased()
        {
            m_viewportManager?.SetCurrentPageNumber(CurrentPageNumber);
            if (pdfViewer.ZoomMode != ZoomMode.Default)
                pdfViewer.AdjustZoomForZoomMode(pdfViewer.ZoomMode);
        }

        internal void EraseInkPoints(Annotation annotation, PointF point, float thickness)
        {
            var page = GetPage(CurrentPageNumber);
            page?.EraseInkPoints(annotation, point, thickness);
        }

        internal void InkEraserThicknessChanged(int thickness)
        {
            var page = GetPage(CurrentPageNumber);
            page?.UpdateInkEraserThickness();
        }

        private void OnSearchStarted(object sender, EventArgs e)
        {
            if (m_annotationLoader != null)
                m_annotationLoader.IsSearchStarted = true;
            var textSearchManager = sender as TextSearchManager;
            if (textSearchManager != null)
            {
                textSearchManager.CurrentMatchChanged += OnCurrentMatchChanged;
                var currentInstancePageIndex = textSearchManager.CurrentInstancePageIndex;
                if(CurrentPageNumber - 1 != textSearchManager.CurrentInstancePageIndex)
                {
                    Intialize(currentInstancePageIndex + 1);
                    m_viewportManager?.SetCurrentPageNumber(CurrentPageNumber);
                    UpdateViewPortZoomFactor();
                }
                ShowCurrentInstance(currentInstancePageIndex, DisplayPosition.Start);
            }
        }

        internal void InvokeMatchingTextChanged()
        {
            if (m_textSearchManager != null)
                m_textSearchManager.CurrentMatchChanged += OnCurrentMatchChanged;
        }

        private void OnSearchEnded(object sender, EventArgs e)
        {
            if (m_annotationLoader != null)
                m_annotationLoader.IsSearchStarted = false;
            var textSearchManager = sender as TextSearchManager;
            if (textSearchManager != null)
            {
                if (m_currentPagesInLayout != null && m_currentPagesInLayout.Count > 0)
                {
                    DispatcherUtils.Dispatch(this, () =>
                    {
                        for (var i = 0; i < m_currentPagesInLayout.Count; i++)
                        {
                            var page = GetPage(m_currentPagesInLayout[i] + 1);
                            page?.ClearSearchRectangles();
                            page?.SetTextInfoManager();
                        }
                    });
                }
                textSearchManager.CurrentMatchChanged -= OnCurrentMatchChanged;
            }
        }

        private void ShowCurrentInstance(int pageIndex, DisplayPosition displayPosition)
        {           
            if (m_textSearchManager != null && m_textSearchManager.MatchCollection !=null && m_textSearchManager.MatchCollection.ContainsKey(pageIndex))
            {
                var matchCollection = m_textSearchManager.MatchCollection[pageIndex];
                if(matchCollection != null)
                {
                    var rect = matchCollection[m_textSearchManager.CurrentInstanceItemIndex];
                    if (!m_viewportManager?.IsRectInsideViewport(rect, pageIndex) == true)
                    {
                       m_viewportManager?.GoToPageAndBounds(pageIndex, rect, displayPosition);
                    }
                }
            }
        }

        internal void OnSearchProgress(TextSearchProgressEventArgs args)
        {
            var textSearchManager = m_textSearchManager;
            if (textSearchManager != null)
            {
                if (textSearchManager.SearchResults == null || textSearchManager.SearchResults.TotalMatchesCount == 0) return;
                var pageIndex = textSearchManager.SearchResults.CurrentParsedPageIndex;
                DispatcherUtils.Dispatch(this, () =>
                {
                    if (m_currentPagesInLayout != null && m_currentPagesInLayout.Contains(pageIndex) && textSearchManager.MatchCollection[pageIndex] != null)
                    {
                        PdfPageView? page = GetPage(pageIndex + 1);
                       if(page != null && page.IsContentRendered)
                        {
                            HighlightMatches(page);
                            EmphasizeCurrentInstance(page);
                        }
                    }
                });
            }
        }

        private void HighlightMatches(PdfPageView page)
        {  
            List<Rect>? highlightingRegions;
            if (m_textSearchManager != null && m_textSearchManager.MatchCollection.TryGetValue(page.PageNumber - 1, out highlightingRegions) && highlightingRegions != null)
            {
                    var settings = m_textSearchManager.Settings;
                    if (settings != null)
                        page.AddSearchHighlights(highlightingRegions, settings.OtherMatchesHighlightColor);
            }
        }

        private void OnCurrentMatchChanged(object sender, EventArgs e)
        {
            var textsearchmanager = sender as TextSearchManager;
            if (textsearchmanager != null)
            {
                var pageIndex = textsearchmanager.CurrentInstancePageIndex;
                if(CurrentPageNumber != textsearchmanager.CurrentInstancePageIndex + 1)
                {
                    Intialize(pageIndex + 1);
                    m_viewportManager?.SetCurrentPageNumber(pageIndex + 1);
                    UpdateViewPortZoomFactor();
                    if (pdfViewer.ZoomMode != ZoomMode.Default)
                        AdjustZoomModeInSinglePage(pageIndex);
                }
                if(textsearchmanager.IsSearchProgressing)
                {
                    ShowCurrentInstance(pageIndex, DisplayPosition.Auto);
                }
                else
                    ShowCurrentInstance(pageIndex, DisplayPosition.Center);

                PdfPageView? currentInstancepage = GetPage(pageIndex + 1);
                if (currentInstancepage != null)
                    EmphasizeCurrentInstance(currentInstancepage);

                PdfPageView? previousInstancepage = GetPage(textsearchmanager.PreviousInstancePageIndex + 1);
                if (previousInstancepage != null)
                    DeEmphasizePreviousInstance(previousInstancepage);

            }
        }

        private void EmphasizeCurrentInstance(PdfPageView page)
        {
            if (m_textSearchManager == null || m_textSearchManager.Settings == null) return;
            var currentInstancePageIndex = m_textSearchManager.CurrentInstancePageIndex;
            if (currentInstancePageIndex == page.PageNumber - 1)
            {
                page.ChangeMatchColor(m_textSearchManager.CurrentInstanceItemIndex, m_textSearchManager.Settings.CurrentMatchHighlightColor);
            }
        }

        private void DeEmphasizePreviousInstance(PdfPageView page)
        {
            if (m_textSearchManager == null || m_textSearchManager.Settings == null) return;
            var previousInstancePageIndex = m_textSearchManager.PreviousInstancePageIndex;
            if (previousInstancePageIndex == page.PageNumber - 1)
            {
                page.ChangeMatchColor(m_textSearchManager.PreviousInstanceItemIndex, m_textSearchManager.Settings.OtherMatchesHighlightColor);
            }
        }

        private void OnPageContentsRequested(object? sender, EventArgs e)
        {
            if (pdfViewer.PageLayoutMode == PageLayoutMode.Single)
            {
                if(m_currentPagesInLayout != null && m_currentPagesInLayout.Count > 0)
                {
                    RenderPagesContent(m_currentPagesInLayout);
                }
            }
        }

        private void RenderPagesContent(List<int> pagesList)
        {
            for (int i = 0; i < pagesList.Count; i++)
            {
                RenderPage(pagesList[i]);
            }
            IsRerenderingRequired = false;
        }

        private void RenderPage(int pageIndex)
        {
            DispatcherUtils.Dispatch(this, () =>
            {
                var index = GetChildIndex(pageIndex);
                if (index != -1)
                {
                    var view = Children[index] as SinglePageScrollView;
                    if (view != null)
                    {
                        var page = view.Content as PdfPageView;
                        if (page != null)
                        {
                            page.ContentRendered += OnContentRendered;
                            page?.RenderContent();
                            if (!IsRerenderingRequired && page != null)
                            {
                                m_annotationLoader?.RenderFormFields(page);
                                m_annotationLoader?.RenderAnnotations(page);
                                SetAnnotationContainerPageLayoutMode(page);
                            }
                        }
                    }
                }
            });
        }

        private void OnContentRendered(object sender, EventArgs e)
        {
            DispatcherUtils.Dispatch(this, () =>
            {
                var page = sender as PdfPageView;
                if (page != null)
                {
                    page.ContentRendered -= OnContentRendered;
                    if (m_textSearchManager != null && m_textSearchManager.MatchCollection.Count > 0)
                    {
                        HighlightMatches(page);
                        EmphasizeCurrentInstance(page);
                    }
                    if (m_textInfoManager != null && m_textInfoManager.CurrentSelectionPageNumber == page.PageNumber)
                        HighlightSelectedText(page);                   
                }
            });      
        }

        internal void HighlightSelectedText(PdfPageView page)
        {
            if (m_textInfoManager != null)
            {
                var bounds = m_textInfoManager.SelectedTextLineBoundsInPixels;
                page?.AddSelectionHighlights(bounds);
                if (m_textInfoManager.IsSelectionBubbleBased && m_selectionEndHelper != null)
                {
                    page?.AddSelectionEnds(m_selectionEndHelper);
                }
                if(m_selectionChangedEventArgs != null)
                {
                    if (!m_selectionChangedEventArgs.Handled)
                        page?.ShowContextMenu();
                }
            }
        }

        internal void RemoveContent()
        {
            for (int i = 0; i < this.Children.Count; i++)
            {
                var view = this.Children[i] as SinglePageScrollView;
                if (view != null)
                {
                    var page = view.Content as PdfPageView;
                    if (page != null)
                    {
                        page.RemoveContent();
                    }
                }
            }
        }

        private void ResetChildrenPosition()
        {
            foreach (var i in Pages)
                Children.Remove(i);
            this.WidthRequest = Pages.Length * Pages[0].WidthRequest;
            foreach (var i in Pages)
                Children.Add(i);
        }

        private int GetChildIndex(int pageIndex)
        {
            if(m_currentPagesInLayout != null)
             return m_currentPagesInLayout.IndexOf(pageIndex);
            return -1;
        }

        internal void RefreshPages()
        {
            if (m_currentPagesInLayout == null) return;
            for (int i = 0; i < m_currentPagesInLayout.Count; i++)
            {
                RefreshContent(m_currentPagesInLayout[i]);
            }
        }

        private void RefreshContent(int pageIndex)
        {
            if (m_currentPagesInLayout == null) return;
            if(m_currentPagesInLayout.Contains(pageIndex))
            {
                var index = GetChildIndex(pageIndex);
                if(index != -1 && Children.Count >= index + 1 && Children[index] is SinglePageScrollView view)
                {
                    var page = view.Content as PdfPageView;
                    if (page != null)
                    {
                        page.RefreshContent();
                    }
                }
            }
        }

        internal void UnfocusFormFields()
        {
            for (int i = 0; i < this.Children.Count; i++)
            {
                var view = this.Children[i] as SinglePageScrollView;
                if (view != null)
                {
                    var page = view.Content as PdfPageView;
                    if (page != null)
                    {
                        page.RefreshContent();
                    }
                }
            }
        }

        internal void AddAnnotation(Annotation annotation)
        {
            if (m_annotationLoader != null && m_annotationLoader.Annotations != null)
            {
                var pageAnnotations = m_annotationLoader.Annotations.Where(x => x.PageNumber == annotation.PageNumber);
                if (annotation.ZOrder == -1)
                    annotation.ZOrder = pageAnnotations.Count() > 0 ? pageAnnotations.Max(x => x.ZOrder) + 1 : 0;

                DispatcherUtils.Dispatch(this, () =>
                {
                    m_annotationLoader?.Annotations?.Add(annotation);
                    PdfPageView? pdfPageView = GetPage(annotation.PageNumber);
                    pdfPageView?.AddOrQueueAnnotation(annotation);
                    m_annotationLoader?.UpdateRemovedAnnotationCollection(annotation, false);
                });
            }
        }

        internal void RemoveAnnotation(Annotation annotation)
        {
            if (annotation != null)
            {
                m_annotationLoader?.Annotations?.Remove(annotation);
                var pdfPageView = GetPage(annotation.PageNumber);
                pdfPageView?.RemoveAnnotation(annotation);
                m_annotationLoader?.UpdateRemovedAnnotationCollection(annotation, true);
            }
        }

        internal void SelectAnnotation(Annotation annotation)
        {
            annotation.IsSelected = true;
            var page = GetPage(annotation.PageNumber);
            page?.SelectAnnotation(annotation);
        }

        internal void DeselectAnnotation(Annotation annotation)
        {
            if (annotation != null)
            {
                annotation.IsSelected = false;
                var pdfPageView = GetPage(annotation.PageNumber);
                if (pdfPageView != null)
                    pdfPageView?.DeselectAnnotation(annotation);
                else
                {
                    m_annotationLoader?.OnAnnotationDeselected(new AnnotationEventArgs(annotation));
                }
            }
        }

        internal void UpdateAnnotationView(Annotation? annotation, string? annotationPropertyName)
        {
            PdfPageView? pdfPageView = null;
            if (m_documentManager != null && annotation != null)
                pdfPageView = GetPage(annotation.PageNumber);

            if (pdfPageView != null)
            {
                pdfPageView.UpdateAnnotationView(annotation, annotationPropertyName);
            }
            else
            {
                annotation?.SetMarkAnnotationViewDirty(false);
            }
        }

        internal bool IsAnnotationModeNone()
        {
            if (pdfViewer != null)
                return pdfViewer.AnnotationMode == AnnotationMode.None;

            return false;
        }

        internal void Dispose()
        {
            int count = this.Children.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                SinglePageScrollView? view = this.Children[i] as SinglePageScrollView;
                if (view != null)
                {
                    var page = view.Content as PdfPageView;
                    if (page != null)
                    {
                        page.Unload();
                        page.Dispose();
                        view.Content.HeightRequest = 0;
                        view.Content.WidthRequest = 0;
                    }
                }
            }
            if (m_viewportManager != null)
                m_viewportManager = null;
            if (m_documentManager != null)
                m_documentManager = null;
            if (m_annotationLoader != null)
                m_annotationLoader = null;
        }
    }
}
