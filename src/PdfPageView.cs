namespace Syncfusion.Maui.PdfViewer
{
    using Microsoft.Maui;
    using Microsoft.Maui.ApplicationModel.DataTransfer;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Shapes;
    using Microsoft.Maui.Dispatching;
    using Microsoft.Maui.Graphics;
    using Syncfusion.Maui.Core;
    using Syncfusion.Maui.Core.Annotations;
    using Syncfusion.Maui.Core.Internals;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Syncfusion.Pdf;
    using System.Windows.Input;
    using System.Collections.ObjectModel;
    using DevicePlatform = Microsoft.Maui.Devices.DevicePlatform;
    using PointerEventArgs = Syncfusion.Maui.Core.Internals.PointerEventArgs;

    /// <summary>
    /// Hosts one PDF page and stacks its layers as children placed by AbsoluteLayout.LayoutBounds.
    /// While the busy indicator is present it sits at index 0. Indexes 1 to m_numberOfParts hold
    /// full-page images, and the viewport-region image goes right after them at m_numberOfParts +
    /// 1. Link views, the annotation container, highlight rectangles, selection bubbles and the
    /// context menu are appended later, so they draw above the page images. Code that inserts or
    /// removes children by index depends on this order. PageNumber is 1-based, while the content
    /// manager and the viewport manager dictionaries are keyed by PageNumber - 1.
    /// </summary>
    internal class PdfPageView : SfView, ILongPressGestureListener
    {
        /// <summary>
        /// Determines the number of rendered content parts.
        /// </summary>
        int m_numberOfParts = 0;
        /// <summary>
        /// Determines the already rendered zoom factor.
        /// </summary>
        double m_currentRenderedZoomfactor = -1;
        /// <summary>
        /// Determines the search rectangles.
        /// </summary>
        private List<Rectangle> m_searchRectangles = null;
        /// <summary>
        /// Determines the current viewport bounds.
        /// </summary>
        private Rect m_currentViewportBounds;
        /// <summary>
        /// Determines the page rendering cancellation.
        /// </summary>
        CancellationTokenSource m_pageRenderingCancellation;
        /// <summary>
        /// Determines the page content manager
        /// </summary>
        PdfPageContentManager m_pageContentManager;
        /// <summary>
        /// Determines the viewport manager.
        /// </summary>
        private ViewportManager m_viewportManager;
        /// <summary>
        /// Determines the document manager instance.
        /// </summary>
        PdfDocumentManager m_documentManager;
        /// <summary>
        /// Determines the text info manager instance.
        /// </summary>
        TextInfoManager? m_textInfoManager;
        /// <summary>
        /// Defines the annotation loader.
        /// </summary>
        AnnotationsLoader? annotationsLoader;
        /// <summary>
        /// Defines the pending annotations.
        /// </summary>
        private List<Annotation>? pendingAnnotations = new List<Annotation>();

        /// <summary>
        /// Defines the pendingfieldwidgets.
        /// </summary>
        private List<Widget>? pendingFieldWidgets = new List<Widget>();

        /// <summary>
        /// Defines the annotationContainer.
        /// </summary>
        AnnotationContainerExt? annotationContainer;

        /// <summary>
        /// Gets or sets the text search context.
        /// </summary>
        TextSelectionContextMenu? TextSelectionContextMenu { get; set; }

        /// <summary>
        /// Defines the contextMenuItems.
        /// </summary>
        List<string> contextMenuItems;

        /// <summary>
        /// Defines the selectionOptions. 
        /// </summary>
        ObservableCollection<TextSelectionOptions>? selectionOptions = new ObservableCollection<TextSelectionOptions>();

        /// <summary>
        /// Defines the contextMenuBounds.
        /// </summary>
        Rect contextMenuBounds = new Rect();

        /// <summary>
        /// Defines the contextMenuWidth.
        /// </summary>
        double contextMenuWidth = 0;

        /// <summary>
        /// Defines the contextMenuHeight.
        /// </summary>
        double contextMenuHeight = 0;

        /// <summary>
        /// Defines the boundingBox.
        /// </summary>
        internal Rect boundingBox = new Rect();

        /// <summary>
        /// Defines the viewPortRect.
        /// </summary>
        internal Rect viewPortRect = new Rect();

        /// <summary>
        /// To identify the end points to channel the selected text.
        /// </summary>
        internal List<Rectangle>? m_selectionRectangles = null;

        // SelectionEnd is used to find whether the start bubble or the end bubble is being selected.

        /// <summary>
        /// Defines the SelectionEndHelper.
        /// </summary>
        SelectionEndHelper? SelectionEndHelper = null;

        /// <summary>
        /// Determines all information about the busy indicator.
        /// </summary>
        BusyIndicator? BusyIndicator { get; set; }

        /// <summary>
        /// Determines the content view. This has to be updated in the viewport info collection.
        /// </summary>
        private PdfPageContentView? CurrentViewportContent { get; set; }

        /// <summary>
        /// Defines the minGapForSelectionContextMenu.
        /// </summary>
        double minGapForSelectionContextMenu = 10;

        /// <summary>
        /// Gets or sets  PageNumber.
        /// </summary>
        internal int PageNumber { get; set; }

        /// <summary>
        /// Defines the longPressedPoint.
        /// </summary>
        Point longPressedPoint = Point.Zero;

        /// <summary>
        /// Defines the isBoundingBoxIntersectsViewport.
        /// </summary>
        bool isBoundingBoxIntersectsViewport = false;

        /// <summary>
        /// Gets or sets a value indicating whether IsViewportRenderingRequired.
        /// </summary>
        internal bool IsViewportRenderingRequired { get; private set; }

        /// <summary>
        /// Defines the line X points for Render Selection Start bubble highlight.
        /// </summary>
        internal bool IsSelectionStartBubblePressed { get; set; } = false;

        /// <summary>
        /// Defines the line X points for Render Selection End bubble highlight.
        /// </summary>
        internal bool IsSelectionEndBubblePressed { get; set; } = false;

        /// <summary>
        /// Defines the IsContentRendered.
        /// </summary>
        internal bool IsContentRendered { get; private set; } = false;

        /// <summary>
        /// Defines the PointerPressedPosition.
        /// </summary>
        private Point? pointerPressedPosition = null;

        /// <summary>
        /// Defines the current pointer position accommodated with zoom factor.
        /// </summary>
        internal Point? PointerPressedPosition { get => pointerPressedPosition; set => pointerPressedPosition = value; }

        /// <summary>
        /// Defines the current page rotation angle.
        /// </summary>
        internal PdfPageRotateAngle PdfPageRotateAngle { get; set; }

        /// <summary>
        /// Determines whether single page swipe has started event with signature control on canvas.
        /// </summary>
        internal bool IsSinglePageSwipeStarted { get; set; } = false;

        /// <summary>
        /// Determines whether zooming is initiated.
        /// </summary>
        internal bool IsZoomStarted { get; set; } = false;

        /// <summary>
        /// Occurs when the page content has been rendered.
        /// </summary>
        internal event EventHandler<EventArgs> ContentRendered;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfPageView"/> class.
        /// </summary>
        internal PdfPageView()
        {
            this.InitializeComponent();
            // Page content is laid out left to right regardless of the app's flow direction.
            this.FlowDirection = FlowDirection.LeftToRight;
        }

        /// <summary>
        /// Initializes the static component.
        /// </summary>
        private void InitializeComponent()
        {
            this.BackgroundColor = Colors.White;
            this.BusyIndicator = new BusyIndicator();
            this.Children.Add(BusyIndicator);
        }

        /// <summary>
        /// Shows busy indicator.
        /// </summary>
        internal void StartShowBusy()
        {
            if (this.BusyIndicator != null)
            {
                // A ZIndex equal to the child count puts the indicator above every current child.
                this.BusyIndicator.ZIndex = this.Children.Count;
                this.BusyIndicator.CanShowBusy(true);
            }
        }

        /// <summary>
        /// Disposes the given pdf page view instance.
        /// </summary>
        /// <param name="contentView">View object to be disposed.</param>
        private void RemoveImage(PdfPageContentView? contentView)
        {
            if (contentView != null && this.Children.Contains(contentView))
            {
                this.Children.Remove(contentView);
                contentView.DisposeSource();
                contentView.Handler = null;
                contentView = null;
            }
        }

        /// <summary>
        /// Creates an instance for Page content view.
        /// </summary>
        /// <returns> pdf page content view that contains stream that holds the pdf page collection.</returns>
        private PdfPageContentView? GetContentView(Rect bounds, double zoomFactor,  bool isViewport = false)
        {
            Stream? page = GetContent(bounds, zoomFactor, isViewport);
            if (page == null)
                return null;
            return CreateContentView(page, bounds);
        }

        /// <summary>
        /// Creates an instance for Page content view asynchronously.
        /// </summary>
        /// <returns> pdf page content view that contains stream that holds the pdf page collection.</returns>
        private async Task<PdfPageContentView?> GetContentViewAsync(Rect bounds , double zoomFactor)
        {
            Stream? page = await GetContentAsync(bounds, zoomFactor);
            if (page == null)
                return null;
            return CreateContentView(page,bounds);
        }

        /// <summary>
        /// Sets the source and display image. 
        /// </summary>
        /// <param name="stream">Input Stream.</param>
        /// <param name="bounds">Layout bounds of the image.</param>
        /// <returns>Pdf page content view.</returns>
        private PdfPageContentView CreateContentView(Stream stream, Rect bounds)
        {
            var pageStream = stream;
            PdfPageContentView image = new PdfPageContentView();
            image.SetValue(AbsoluteLayout.LayoutBoundsProperty, bounds);
            AutomationProperties.SetIsInAccessibleTree(image, false);
            // Fill stretches the image to its layout bounds. SetSource goes through
            // DispatcherUtils because callers reach here after an await.
            image.Aspect = Aspect.Fill;
            DispatcherUtils.Dispatch(this, () =>
            {
                image.SetSource(pageStream);
            });
            return image;
        }

        /// <summary>
        /// Creates an instance for Page content view.
        /// </summary>
        /// <returns> pdf page content view that contains stream that holds the pdf page collection.</returns>
        private async Task<PdfPageContentView?> GetContentWithRegionAsync(Rect bounds, double zoomFactor, bool isViewport = false)
        {
            // A null stream, from a missing content manager or a region under 1 unit, yields no
            // view.
            Stream? page = await GetContentRegionAsync(bounds, zoomFactor, isViewport);
            if (page == null)
                return null;
            return CreateContentView(page, bounds);
        }

        /// <summary>
        /// Get the given region of the image stream.
        /// </summary>
        /// <param name="region">Region. </param>
        /// <param name="requiredZoomFactor">Zoom Factor.</param>
        /// <param name="isViewport">Whether only the viewport region is rendered.</param>
        /// <returns>Image content.</returns>
        internal Task<Stream?> GetContentRegionAsync(Rect region, double requiredZoomFactor, bool isViewport = false)
        {
            if (m_pageContentManager == null)
                return Task.FromResult<Stream?>(null);
            // A source cancelled by RemoveContent is replaced here; otherwise every render after a
            // page is unloaded and shown again would start with a token that is already cancelled.
            RestorePageRenderingCancellation();
            if (isViewport)
            {
                Rect bounds = region;
                if (m_documentManager != null)
                {
                    // The region arrives in layout units, which are page points scaled by
                    // PageSizeMultiplier. It is divided back to page points and the zoom is
                    // multiplied by the same factor, so region size times zoom is unchanged.
                    // Example: with multiplier 2, region (100, 200, 400, 300) at zoom 1.5 becomes
                    // (50, 100, 200, 150) at zoom 3, and 400 × 1.5 = 200 × 3.
                    bounds.X /= m_documentManager.PageSizeMultiplier;
                    bounds.Y /= m_documentManager.PageSizeMultiplier;
                    bounds.Width /= m_documentManager.PageSizeMultiplier;
                    bounds.Height /= m_documentManager.PageSizeMultiplier;
                    double zoomFactor = (requiredZoomFactor * m_documentManager.PageSizeMultiplier);
                    // Ideally this should > 0 for validation
                    if (bounds.Width >= 1 && bounds.Height >= 1)
                    {
                        if (m_pageRenderingCancellation != null)
                            return m_pageContentManager.GetPageRegionAsync(PageNumber - 1, bounds, zoomFactor, m_pageRenderingCancellation.Token);
                        else
                            return m_pageContentManager.GetPageRegionAsync(PageNumber - 1, bounds, zoomFactor, default);
                    }
                    else
                    {
                        return Task.FromResult<Stream?>(null);
                    }
                }
                else
                {
                    return Task.FromResult<Stream?>(null);
                }
            }
            else
            {
                // Ideally this should > 0 for restricting the value for min value rendering, when page view with in the viewport.
                if (region.Width >= 1 && region.Height >= 1)
                {
                    // Only region.Size is passed; the origin is not used for whole-page renders.
                    if (m_pageRenderingCancellation != null)
                        return m_pageContentManager.GetPageAsync(PageNumber - 1, region.Size, requiredZoomFactor, m_pageRenderingCancellation.Token);
                    else
                        return m_pageContentManager.GetPageAsync(PageNumber - 1, region.Size, requiredZoomFactor, default);
                }
                else
                {
                    return Task.FromResult<Stream?>(null);
                }
            }
        }

        /// <summary>
        /// Get the given region of the image stream.
        /// </summary>
        /// <param name="bounds">Region. </param>
        /// <param name="zoomFactor">Zoom Factor.</param>
        /// <returns>Image content.</returns>
        private Task<Stream?> GetContentAsync(Rect bounds, double zoomFactor)
        {
            if (m_pageContentManager == null)
                return Task.FromResult<Stream?>(null);
            RestorePageRenderingCancellation();
            if (m_pageRenderingCancellation != null)
                return m_pageContentManager.GetPageAsync(PageNumber - 1, bounds.Size, zoomFactor, m_pageRenderingCancellation.Token);
            else
                return m_pageContentManager.GetPageAsync(PageNumber - 1, bounds.Size, zoomFactor, default);
        }

        /// <summary>
        /// Restores the cancellation to proceed further rendering.
        /// </summary>
        private void RestorePageRenderingCancellation()
        {
            // Covers both first use and reuse after Cancel, and the old source is disposed before
            // it is replaced. After Unload the field is null, and the next request creates a fresh
            // source.
            if (m_pageRenderingCancellation == null || m_pageRenderingCancellation.IsCancellationRequested)
            {
                m_pageRenderingCancellation?.Dispose();
                m_pageRenderingCancellation = new CancellationTokenSource();
            }
        }

        /// <summary>
        /// Get the given region of the image stream.
        /// </summary>
        /// <param name="region">Region. </param>
        /// <param name="zoomFactor">Zoom Factor.</param>
        /// <param name="isViewport">Whether only the viewport region is rendered.</param>
        /// <returns>Image content.</returns>
        private Stream? GetContent(Rect region, double zoomFactor,  bool isViewport = false)
        {
            if (m_pageContentManager == null)
                return null;
            Stream? contentStream;
            if (isViewport)
            {
                Rect bounds = region;
                if (m_documentManager != null)
                {
                    bounds.X /= m_documentManager.PageSizeMultiplier;
                    bounds.Y /= m_documentManager.PageSizeMultiplier;
                    bounds.Width /= m_documentManager.PageSizeMultiplier;
                    bounds.Height /= m_documentManager.PageSizeMultiplier;
                }
                contentStream = m_pageContentManager.GetPageRegion(PageNumber - 1, bounds, zoomFactor);
            }
            else
                contentStream = m_pageContentManager.GetPage(PageNumber - 1, region.Size, zoomFactor);
            return contentStream;
        }

        /// <summary>
        /// assigns the viewport manager to the current page view instance.
        /// </summary>
        /// <param name="viewportManager"> view port manager instance.</param>
        internal void AssignViewportManager(ViewportManager viewportManager)
        {
            m_viewportManager = viewportManager;
        }

        /// <summary>
        /// Method to add or queue field widgets based on container state
        /// </summary>
        internal void AddOrQueueFormWidget(Widget widget)
        {
            // Until RenderContent creates the annotation container, widgets wait in
            // pendingFieldWidgets and are replayed by AddPendingFormWidgets.
            if (annotationContainer != null)
                annotationContainer?.AddFormWidget(widget);
            else
                pendingFieldWidgets?.Add(widget);
        }

        /// <summary>
        /// Method to add or queue annotations based on container state
        /// </summary>
        internal void AddOrQueueAnnotation(Annotation annotation)
        {
            // Until the container exists, annotations wait in pendingAnnotations and are replayed
            // by AddPendingAnnotations.
            if (annotationContainer != null)
                annotationContainer?.AddAnnotation(annotation);
            else
                pendingAnnotations?.Add(annotation);
            // Adding any text markup annotation clears the current text selection, its bubbles and
            // any scroll pause, whether or not the container exists yet.
            if (annotation is HighlightAnnotation || annotation is StrikeOutAnnotation || annotation is UnderlineAnnotation || annotation is SquigglyAnnotation)
                ClearTextSelectionTraces();
        }

        /// <summary>
        /// Determines the current ink eraser thickness.
        /// </summary>
        internal void UpdateInkEraserThickness()
        {
            if (annotationContainer != null)
                annotationContainer?.InkEraserThicknessChanged();
        }

        /// <summary>
        /// Erases the ink points.
        /// </summary>
        internal void EraseInkPoints(Annotation annotation, Microsoft.Maui.Graphics.PointF position, float thickness)
        {
            if (annotationContainer != null)
            {
                annotationContainer?.EraseInk(annotation, position, thickness);
            }
        }

        /// <summary>
        /// Determines whether PolylineOrPolygonTappedOnSamePage.
        /// </summary>
        /// <param name="initiatedPageNumber">Defines the initiatedPageNumber.</param>
        /// <returns>The polyline or polygon tapped status.</returns>
        internal void CheckPolylineOrPolygonTappedOnSamePage(int initiatedPageNumber)
        {
            if (annotationsLoader != null)
            {
                // The first tap of a polyline or polygon records its page, and later taps only
                // report whether they hit that same page.
                if (!annotationsLoader.IsPolylineOrPolygonStarted)
                {
                    annotationsLoader.IsPolylineOrPolygonStarted = true;
                    annotationsLoader.PreviouslyTappedPageNumber = initiatedPageNumber;
                    // Here the tapped Status is set as true since tapping on the same sheet for the first time. 
                    annotationsLoader.TappedOnSamePage = true;
                }
                else
                {
                    // Here the previously tapped page number is compared whether it is on the same page or not.
                    annotationsLoader.TappedOnSamePage = (annotationsLoader.PreviouslyTappedPageNumber == initiatedPageNumber);
                }
            }
        }

        /// <summary>
        /// Resets the polyline and polygon status.
        /// </summary>
        internal void ResetPolylineAndPolygonStatus()
        {
            if (annotationsLoader != null)
            {
                annotationsLoader.IsPolylineOrPolygonStarted = false;
                annotationsLoader.TappedOnSamePage = false;
                annotationsLoader.PreviouslyTappedPageNumber = 0;
            }
        }

        /// <summary>
        /// Determines whether GetPolygonOrPolylineTappedStatus.
        /// </summary>
        /// <returns>The polyline or polygon is tapped of not.</returns>
        internal bool GetPolylineOrPolygonTappedStatus()
        {
            if (annotationsLoader != null)
                return annotationsLoader.TappedOnSamePage;
            return false;
        }

        /// <summary>
        /// Removes the annotation.
        /// </summary>
        /// <param name="annotation">Defines the annotation.</param>
        internal void RemoveAnnotation(Annotation annotation)
        {
            annotationContainer?.RemoveAnnotation(annotation);
        }

        /// <summary>
        /// Select a given annotation.
        /// </summary>
        /// <param name="annotation">Defines the annotation.</param>
        internal void SelectAnnotation(Annotation annotation)
        {
            annotationContainer?.SelectAnnotation(annotation);
            // Without a container the selection event is still raised so listeners see it.
            if (annotationContainer == null)
            {
                var args = new AnnotationEventArgs(annotation);
                annotationsLoader?.OnAnnotationSelected(args);
            }
        }

        /// <summary>
        /// Deselects a given annotation.
        /// </summary>
        /// <param name="annotation">Defines the annotation.</param>
        internal void DeselectAnnotation(Annotation annotation)
        {
            annotationContainer?.DeselectAnnotation(annotation);
        }

        /// <summary>
        /// Determines the CloseAllComboBoxListView.
        /// </summary>
        internal void CloseAllComboBoxListView()
        {
            annotationContainer?.CloseAllComboBoxListView();
        }

        /// <summary>
        /// Determines the UnfocusFormFields.
        /// </summary>
        internal void UnfocusFormFields()
        {
            annotationContainer?.UnfocusFormFields();
        }

        /// <summary>
        /// Assigns the annotations loader.
        /// </summary>
        /// <param name="loader">Defines the annotationsLoader.</param>
        internal void AssignAnnotationsLoader(AnnotationsLoader loader)
        {
            if (loader != null)
            {
                annotationsLoader = loader;
                // Each call adds a handler, and loader changes reach the container through
                // AnnotationsLoader_PropertyChanged.
                this.annotationsLoader.PropertyChanged += AnnotationsLoader_PropertyChanged;
            }
        }

        /// <summary>
        /// Determines the AnnotationsLoader_PropertyChanged.
        /// </summary>
        /// <param name="sender">Defines the sender.</param>
        /// <param name="e">Defines the e.</param>
        private void AnnotationsLoader_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes that arrive before the container exists are ignored;
            // InitializeAnnotationContainer applies the current mode when it creates one.
            if (this.annotationsLoader != null && this.annotationContainer != null)
            {
                if (e.PropertyName == nameof(AnnotationsLoader.AnnotationMode))
                {
                    this.annotationContainer.SetAnnotationMode(annotationsLoader.AnnotationMode);
                }
                else if (e.PropertyName == nameof(AnnotationsLoader.PageLayoutMode))
                {
                    this.annotationContainer.PageLayoutMode = annotationsLoader.PageLayoutMode;
                }
            }
        }

        /// <summary>
        /// Determines whether searching is in progress.
        /// </summary>
        /// <returns>Determines whether IsSearchInProgress.</returns>
        internal bool IsSearchInProgress()
        {
            if (m_documentManager != null && m_documentManager.annotationsLoader != null)
                return m_documentManager.annotationsLoader.IsSearchStarted;
            return false;
        }

        /// <summary>
        /// Restricts the search process.
        /// </summary>
        /// <param name="isSearchInProgress">Defines the isSearchInProgress.</param>
        internal void RestrictSearchProcess(bool isSearchInProgress)
        {
            if (m_documentManager != null && m_documentManager.annotationsLoader != null)
                m_documentManager.annotationsLoader.IsSearchStarted = isSearchInProgress;
        }

        /// <summary>
        /// Assigns the TextInfoManager.
        /// </summary>
        /// <param name="textInfoManager">Defines the textInfoManager.</param>
        internal void AssignTextInfoManager(TextInfoManager? textInfoManager)
        {
            m_textInfoManager = textInfoManager;
        }

        /// <summary>
        /// Assigns the document manager.
        /// </summary>
        /// <param name="documentManager">This holds the document manager information.</param>
        internal void AssignDocumentManager(PdfDocumentManager? documentManager)
        {
            if (documentManager != null)
            {
                m_documentManager = documentManager;
                m_pageContentManager = documentManager.PageContentManager;
            }
        }

        /// <summary>
        /// Renders the byte array into images.
        /// </summary>
        internal async void RenderContent()
        {
            if (m_viewportManager == null)
                return;
            var controlBounds = GetValue(AbsoluteLayout.LayoutBoundsProperty);

            if (m_viewportManager.IsViewportRenderingRequired(PageNumber - 1))
            {
                IsViewportRenderingRequired = true;
                RenderViewportRegion();
                // Shutting down busy indicator display.
                this.BusyIndicator?.CanShowBusy(false);
                double requiredZoomFactor = 1;
                // In the viewport case the region render above runs asynchronously, and a
                // whole-page image at zoom 1 is rendered synchronously as a low-resolution base.
                // It goes at index m_numberOfParts, below the viewport image placed at
                // m_numberOfParts + 1.
                PdfPageContentView image = GetContentView(new Rect(Point.Zero, ((Rect)controlBounds).Size), requiredZoomFactor);
                if (image != null)
                {
                    m_currentRenderedZoomfactor = requiredZoomFactor;
                    m_numberOfParts += 1;
                    this.Children.Insert(m_numberOfParts, image);
                }
            }
            else
            {
                if (m_viewportManager == null)
                    return;
                var requiredZoomFactor = m_viewportManager.ZoomFactor;
                // Ideally this should > 0 for validation
                requiredZoomFactor = Math.Max(1, requiredZoomFactor);
                // Zoom factors under 1 are raised to 1, so a zoomed-out page keeps a zoom-1 image.
                // For example, 0.5 renders at 1 and 2.5 renders at 2.5.
                PdfPageContentView image = await GetContentViewAsync(new Rect(Point.Zero, ((Rect)controlBounds).Size), requiredZoomFactor);
                if (image != null)
                {
                    m_currentRenderedZoomfactor = requiredZoomFactor;
                    // The count is raised before the insert, so the image lands at index
                    // m_numberOfParts, directly above the busy indicator at 0. An index equal to
                    // Count appends.
                    m_numberOfParts += 1;
                    // Insert the image only if the view has not been cleared meanwhile; otherwise dispose it.
                    if (this.Children.Count >= m_numberOfParts)
                        this.Children.Insert(m_numberOfParts, image);
                    else
                        image.DisposeSource();
                }

                // Shutting down busy indicator display.
                this.BusyIndicator?.CanShowBusy(false);
            }
            // Everything below runs on every render pass. Link views are added, the annotation
            // container is created only on the first pass because InitializeAnnotationContainer
            // returns when one exists, ContentRendered is raised, and text for selection is
            // prepared.
            IsContentRendered = true;
            if (annotationsLoader != null)
                annotationsLoader.RenderLinkAnnotations(this);
            InitializeAnnotationContainer();
            this.ContentRendered?.Invoke(this, EventArgs.Empty);
            SetTextInfoManager();
        }

        /// <summary>
        /// Render the new annotation container.
        /// </summary>
        private void InitializeAnnotationContainer()
        {
            if (annotationContainer == null && annotationsLoader != null && annotationsLoader.Settings != null)
            {
                // Created after the first render, so it is added to Children after the page images
                // and draws above them. The zoom events are subscribed here, so sticky note and
                // free text zoom handling only starts once a container exists.
                annotationContainer = new AnnotationContainerExt(PageNumber, annotationsLoader.Settings);
                if (m_viewportManager != null)
                {
                    annotationContainer.AssignViewportManager(m_viewportManager);
                    m_viewportManager.ZoomStarted += OnZoomStarted;
                    m_viewportManager.ZoomEnded += OnZoomEnded;
                    m_viewportManager.ZoomChanged += OnZoomChanged;
                }
                annotationContainer.AnnotationViewAdded += AnnotationContainer_AnnotationAdded;
                annotationContainer.AnnotationViewSelected += AnnotationContainer_AnnotationSelected;
                annotationContainer.AnnotationViewDeselected += AnnotationContainer_AnnotationDeselected;
                annotationContainer.AnnotationViewEdited += AnnotationContainer_AnnotationEdited;
                annotationContainer.InkErased += AnnotationContainer_InkErased;
                annotationContainer.AnnotationDragBegan += AnnotationContainer_AnnotationDragBegan;
                annotationContainer.AnnotationDragEnded += AnnotationContainer_AnnotationDragEnded;
                annotationContainer.Tapped += AnnotationContainer_Tapped;
                annotationContainer.Touched += AnnotationContainer_Touched;
                annotationContainer.OnTapToAddSignature += AnnotationContainer_OnTapToAddSignature;
                this.Children.Add(annotationContainer);

                // Set current annotation mode to the newly created container.
                if (annotationsLoader.AnnotationMode != AnnotationMode.Ink)
                {
                    this.annotationContainer.SetAnnotationMode(annotationsLoader.AnnotationMode);
                }
                else
                {
                    // In ink mode, an unconfirmed ink stroke on this page is handed to the new
                    // container together with the mode. Only the first match for this page is
                    // used.
                    InkAnnotation? ink = null;
                    if (annotationsLoader.UnconfirmedInks != null)
                        ink = annotationsLoader.UnconfirmedInks.Where(ink => ink.PageNumber == PageNumber).FirstOrDefault();
                    annotationContainer.SetAnnotationMode(annotationsLoader.AnnotationMode, ink);
                }

                // Widgets and annotations queued before the container existed are replayed now,
                // with widgets going in before annotations.
                AddPendingFormWidgets();
                AddPendingAnnotations();
            }
        }

        /// <summary>
        /// Method to add pending form widgets after container creation
        /// </summary>
        private void AddPendingFormWidgets()
        {
            if (pendingFieldWidgets?.Count > 0)
            {
                foreach (var widget in pendingFieldWidgets)
                {
                    annotationContainer?.AddFormWidget(widget);
                }
                pendingFieldWidgets.Clear();
            }
        }

        /// <summary>
        /// Method to add pending annotations after container creation
        /// </summary>
        private void AddPendingAnnotations()
        {
            if (pendingAnnotations?.Count > 0)
            {
                foreach (var annotation in pendingAnnotations)
                {
                    annotationContainer?.AddAnnotation(annotation);
                }
                pendingAnnotations.Clear();
            }
        }

        /// <summary>
        /// This event arises when the signature draw on the canvas.
        /// </summary>
        /// <param name="sender">Defines the sender.</param>
        /// <param name="e">Defines the e.</param>
        private void AnnotationContainer_OnTapToAddSignature(object? sender, TapEventArgs e)
        {
            // Converts the tap from view units to page points by dividing out both the zoom and
            // the page size multiplier. Example: tap (300, 150) at zoom 2 with multiplier 1.5
            // gives (100, 50).
            float pageX = (float)(e.TapPoint.X / (AnnotationConstants.ZoomFactor * AnnotationConstants.PageSizeMultiplier));
            float pageY = (float)(e.TapPoint.Y / (AnnotationConstants.ZoomFactor * AnnotationConstants.PageSizeMultiplier));
            var pagePoint = new Syncfusion.Drawing.PointF(pageX, pageY);
            annotationsLoader?.OnTapToAddSignature(PageNumber, pagePoint);
        }

        internal void InvokeContentRendered()
        {
            this.ContentRendered?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Sets the given text info manager to the page view.
        /// </summary>
        internal void SetTextInfoManager()
        {
            // Runs only when text selection is enabled; it starts text storage for this page and
            // listens for selection changes.
            if(m_textInfoManager?.EnableTextSelection != true)
                return;
            m_textInfoManager.StoreTextAsync(PageNumber);
            m_textInfoManager.SelectionInfoChanged += OnTextSelectionInfoChanged;
        }

        private void AnnotationContainer_Touched(object sender, PointerEventArgs e)
        {
            OnTouch(e);
        }

        private void AnnotationContainer_Tapped(object? sender, TapEventArgs e)
        {
            this.OnTap(e);
        }

        /// <summary>
        /// This method is based on whether the link has been tapped or not. 
        /// If tapped then the link is redirected based on the link type by using the corresponding Uri.
        /// </summary>
        /// <param name="e">The Tap Event argument is passed over here.</param>
        internal bool OnTapped(TapEventArgs e)
        {
            annotationsLoader?.OnPageTapped(this);
            // The loader hears every tap. Links react only when no annotation mode is active, and
            // the first link under the point wins.
            if (annotationsLoader != null && annotationsLoader.AnnotationMode == AnnotationMode.None)
            {
                var scaledPoint = e.TapPoint;

                //Normalize the location points by the current zoom factor
                scaledPoint = new Point(scaledPoint.X / AnnotationConstants.ZoomFactor, scaledPoint.Y / AnnotationConstants.ZoomFactor);

                var annotCollection = this.Children.Where(child =>
                {
                    if (child is LinkView view)
                        return view.Bounds.Contains(scaledPoint);
                    return false;
                });

                // Collecting the link annotations.
                var listLinkViews = new List<LinkView>();
                foreach (var child in annotCollection)
                {
                    if (child is LinkView view)
                        listLinkViews.Add(view);
                }

                if (listLinkViews != null && listLinkViews.Count() > 0)
                {
                    // Getting the link annotation and invoking the event.
                    var linkViewAnnot = listLinkViews.FirstOrDefault();
                    if (linkViewAnnot != null)
                    {
                        annotationsLoader.OnLinkTapped(linkViewAnnot);
                        return true;
                    }
                }
            }
            return false;
        }

        internal void OnFormFieldTapped(Widget widget)
        {
            annotationsLoader?.OnFormFieldTapped(widget);
        }

        private void AnnotationContainer_AnnotationDeselected(object sender, AnnotationViewEventArgs e)
        {
            if (e != null && e.AnnotationView is IAnnotationView annotationView && annotationView.Annotation.Hidden == false)
            {
                annotationView.Annotation.IsSelected = false;
                if (annotationView.Annotation is StickyNoteAnnotation s)
                    s.Unfocus();
                var args = new AnnotationEventArgs(annotationView.Annotation);
                annotationsLoader?.OnAnnotationDeselected(args);
            }
        }

        /// <summary>
        /// Invoked when ink is erased.
        /// </summary>
        /// <param name="sender">Defines the sender.</param>
        /// <param name="e">Defines the e.</param>
        private void AnnotationContainer_InkErased(object? sender, InkErasedEventArgs e)
        {
            int j = 0;
            foreach (var erasedInkView in e.ErasedInkViews)
            {
                var annotationView = erasedInkView as IAnnotationView;
                if (annotationView?.Annotation is InkAnnotation inkAnnotation)
                {
                    // e.NewValue is indexed in step with e.ErasedInkViews. j advances for every
                    // entry, including entries that are not ink views, to keep the two lists
                    // aligned.
                    inkAnnotation.PointsCollection = e.NewValue[j];
                }
                j++;
            }

            annotationsLoader?.OnInkErased(e);
        }

        /// <summary>
        /// Invoked when an annotation view gets updated via touch.
        /// </summary>
        /// <param name="sender">Defines the sender.</param>
        /// <param name="e">Defines the e.</param>
        private void AnnotationContainer_AnnotationEdited(object? sender, AnnotationViewEditedEventArgs e)
        {
            if (m_documentManager == null)
                return;
            float multiplier = (float)m_documentManager.PageSizeMultiplier;
            double zoomFactor = AnnotationConstants.ZoomFactor;
            if (e.AnnotationView is IAnnotationView annotationView)
            {
                var oldValue = (Rect)e.OldValue;
                var newValue = (Rect)e.NewValue;
                // The margin is half the stroke width in layout units minus SelectionBorderMargin.
                // Each rect is widened by it on every side and then divided by the multiplier to
                // get page points. Example: border 4 with multiplier 2 gives a margin m of 4 −
                // SelectionBorderMargin, and an old rect (10, 10, 100, 50) becomes ((10 − m)/2,
                // (10 − m)/2, (100 + 2m)/2, (50 + 2m)/2).
                double margin = CalculateTotalMargin(annotationView, multiplier);

                oldValue = new Rect(
                    (oldValue.X - margin) / multiplier,
                    (oldValue.Y - margin) / multiplier,
                    (oldValue.Width + margin * 2) / multiplier,
                    (oldValue.Height + margin * 2) / multiplier);

                // Scale the size by the zoom factor for annotations other than stamp and sticky note.
                if (zoomFactor >= 1 &&
                    !(annotationView.Annotation is StampAnnotation) && !(annotationView.Annotation is StickyNoteAnnotation))
                    newValue = new Rect(
                        (newValue.X - margin) / multiplier,
                        (newValue.Y - margin) / multiplier,
                        (newValue.Width / zoomFactor + margin * 2) / multiplier,
                        (newValue.Height / zoomFactor + margin * 2) / multiplier);
                else
                    newValue = new Rect(
                        (newValue.X - margin) / multiplier,
                        (newValue.Y - margin) / multiplier,
                        (newValue.Width + margin * 2) / multiplier,
                        (newValue.Height + margin * 2) / multiplier);

                // For annotations other than stamp and sticky note, the new width and height were
                // first divided by the zoom when it is at least 1. Example: width 200 at zoom 2
                // with margin 0 and multiplier 2 is stored as (200 / 2) / 2 = 50.
                UpdateAnnotationBounds(annotationView, oldValue, newValue, multiplier);
            }
        }

        private double CalculateTotalMargin(IAnnotationView annotationView, float multiplier)
        {
            int SelectionBorderMargin = AnnotationConstants.SelectionBorderMargin;
            double borderWidth = 0;

            if (annotationView.Annotation is ShapeAnnotation shapeAnnotation)
                borderWidth = shapeAnnotation.BorderWidth;
            else if (annotationView.Annotation is InkAnnotation inkAnnotation)
                borderWidth = inkAnnotation.BorderWidth;

            return ((borderWidth / 2) * multiplier) - SelectionBorderMargin;
        }

        private void UpdateAnnotationBounds(IAnnotationView annotationView, Rect oldValue, Rect newValue, float multiplier)
        {
            // Lines are rewritten from the view's four LinePoints values, each divided by the
            // multiplier, but only when the edit changed the width or height. An edit that keeps
            // the size falls through to UpdateOtherAnnotationBounds.
            if (annotationView.Annotation is LineAnnotation lineAnnotation &&
                annotationView is ShapeDrawableView shapeDrawableView && (newValue.Width != oldValue.Width || newValue.Height != oldValue.Height))
            {
                float[] scaledLinePoints = new float[] {
                shapeDrawableView.LinePoints[0] / multiplier,
                shapeDrawableView.LinePoints[1] / multiplier,
                shapeDrawableView.LinePoints[2] / multiplier,
                shapeDrawableView.LinePoints[3] / multiplier
                };

                lineAnnotation.Points = scaledLinePoints;
            }
            else if (annotationView is ShapeDrawableView drawableView && (annotationView.Annotation is PolylineAnnotation || annotationView.Annotation is PolygonAnnotation))
            {
                UpdatePolylineOrPolygonAnnotationBounds(annotationView, drawableView, multiplier);
            }
            else
            {
                UpdateOtherAnnotationBounds(annotationView, newValue);
            }
        }

        private void UpdatePolylineOrPolygonAnnotationBounds(IAnnotationView annotationView, ShapeDrawableView drawableView, float multiplier)
        {
            List<Microsoft.Maui.Graphics.PointF> points = new List<Microsoft.Maui.Graphics.PointF>(); // original points for getting bounds
            // When the view has no polyline points, an empty list is still assigned to the
            // annotation's Points.
            if (drawableView.PolylinePoints != null)
            {
                for (var i = 0; i < drawableView.PolylinePoints.Count; i++)
                {
                    points.Add(new Microsoft.Maui.Graphics.PointF(drawableView.PolylinePoints[i].X / multiplier, drawableView.PolylinePoints[i].Y / multiplier));
                }
            }

            if (annotationView.Annotation is PolylineAnnotation polylineAnnotation)
                polylineAnnotation.Points = points;
            else if (annotationView.Annotation is PolygonAnnotation polygonAnnotation)
                polygonAnnotation.Points = points;
        }

        private void UpdateOtherAnnotationBounds(IAnnotationView annotationView, Rect newValue)
        {
            // The first matching type wins, and annotation types not listed here keep their bounds
            // unchanged.
            if (annotationView.Annotation is InkAnnotation inkAnnotation)
                inkAnnotation.Bounds = (RectF)newValue;
            else if (annotationView.Annotation is ShapeAnnotation shapeAnnotation)
                shapeAnnotation.Bounds = (RectF)newValue;
            else if (annotationView.Annotation is StampAnnotation stampAnnotation)
                stampAnnotation.Bounds = (RectF)newValue;
            else if (annotationView.Annotation is StickyNoteAnnotation stickyNoteAnnotation)
                stickyNoteAnnotation.Bounds = (RectF)newValue;
            else if (annotationView.Annotation is FreeTextAnnotation freeTextAnnotation)
                freeTextAnnotation.Bounds = (RectF)newValue;
        }

        /// <summary>
        /// Invoked when selection changed.
        /// </summary>
        /// <param name="sender">Defines the sender.</param>
        /// <param name="e">Defines the e.</param>
        private void AnnotationContainer_AnnotationSelected(object sender, AnnotationViewEventArgs e)
        {
            if (e.AnnotationView is IAnnotationView annotationView && annotationView.Annotation != null && !annotationView.Annotation.Hidden)
            {
                var args = new AnnotationEventArgs(annotationView.Annotation);
                annotationView.Annotation.IsSelected = true;
                annotationsLoader?.OnAnnotationSelected(args);
            }
        }

        /// <summary>
        /// Invoked when the annotation drag operation has ended.
        /// </summary>
        /// <param name="sender">Defines the sender.</param>
        /// <param name="e">Defines the e.</param>
        private void AnnotationContainer_AnnotationDragEnded(object? sender, PointerEventArgs e)
        {
            // Panning is turned back on for the same pointer type that ended the drag.
            annotationsLoader?.RequestPanModeChange(true, e.PointerDeviceType);
        }

        /// <summary>
        /// Invoked when the annotation drag operation is started.
        /// </summary>
        /// <param name="sender">Defines the sender.</param>
        /// <param name="e">Defines the e.</param>
        private void AnnotationContainer_AnnotationDragBegan(object? sender, PointerEventArgs e)
        {
            // Dragging an annotation in ink mode ends the ink session on this page, and panning
            // stays off until the drag ends.
            if (annotationsLoader != null)
            {
                if (annotationsLoader.AnnotationMode == AnnotationMode.Ink)
                    annotationsLoader.EndInkSession(PageNumber);
                annotationsLoader.RequestPanModeChange(false, e.PointerDeviceType);
            }
        }

        /// <summary>
        /// This method is used to update the corresponding annotation view to synchronize the properties changed to UI.
        /// </summary>
        /// <param name="annotation">Defines the instance of an annotation.</param>
        /// <param name="propertyName">Defines the property name which is changed in an annotation.</param>
        internal void UpdateAnnotationView(Annotation annotation, string? propertyName)
        {
            annotationContainer?.UpdateAnnotationView(annotation, propertyName);
            // Without a container there is no view to update, so the dirty flag is cleared at
            // once.
            if (annotationContainer == null)
            {
                annotation?.SetMarkAnnotationViewDirty(false);
            }

            if (annotation is HighlightAnnotation && (propertyName == nameof(HighlightAnnotation.Color) || propertyName == nameof(HighlightAnnotation.Opacity)))
                annotationContainer?.ChangeHighlightProperty(annotation);
        }

        /// <summary>
        /// Resets the current ink canvas.
        /// </summary>
        internal void ResetInkCanvas()
        {
            annotationContainer?.ResetInkCanvas();
        }

        /// <summary>
        /// Invoked when new annotation view has added.
        /// </summary>
        /// <param name="sender">Defines the sender.</param>
        /// <param name="e">Defines the e.</param>
        private void AnnotationContainer_AnnotationAdded(object sender, AnnotationViewEventArgs e)
        {
            if (e.AnnotationView is IAnnotationView annotationView)
            {
                annotationView.Annotation.PageNumber = PageNumber;
                annotationsLoader?.OnAnnotationAdded(annotationView.Annotation);
            }
        }

        /// <summary>
        /// Refreshes the whole page content.
        /// </summary>
        internal void RefreshContent()
        {
            if (m_viewportManager == null)
                return;
            // clear the current viewport collection info.
            if (m_viewportManager.IsViewportRenderingRequired(PageNumber - 1))
            {
                RefreshViewportContent();
            }
            else
            {
                RefreshFullPageContent();
            }
        }

        /// <summary>
        /// Refreshes the viewport content.
        /// </summary>
        private void RefreshViewportContent()
        {
            // Clearing the stored bounds makes the next RenderViewportRegion see a change and
            // render again, since that method returns early when the bounds equal the last
            // rendered ones.
            if (!m_currentViewportBounds.IsEmpty) m_currentViewportBounds = Rect.Zero;
            IsViewportRenderingRequired = true;
        }

        /// <summary>
        /// Refreshes the content that rendered already.
        /// </summary>
        private void RefreshFullPageContent()
        {
            PdfPageContentView image = null;
            if (m_pageContentManager == null || m_viewportManager == null)
                return;
            IsViewportRenderingRequired = false;
            // Remove the current viewport content
            DispatcherUtils.Dispatch(this, () =>
            {
                // The viewport image is dropped before the full-page image is refreshed.
                RemoveImage(CurrentViewportContent);
            });
            // Ideally this should > 0 for validation
            var requiredZoomFactor = Math.Max(1, m_viewportManager.ZoomFactor);
            var controlBounds = GetValue(AbsoluteLayout.LayoutBoundsProperty);
            // Nothing is rendered again when the clamped zoom matches that of the image already
            // shown. After RemoveContent the stored zoom is -1, which never equals a clamped zoom
            // of at least 1.
            if (requiredZoomFactor == m_currentRenderedZoomfactor)
                return;
            // This Locks the rendering process.
            var pageStream = m_pageContentManager.GetPage(PageNumber - 1, ((Rect)controlBounds).Size, requiredZoomFactor);
            // The new stream is put into the existing image at index m_numberOfParts rather than
            // added as a new child. It is applied only when that index holds a PdfPageContentView.
            if (pageStream != null) {
                if(this.Children.Count > m_numberOfParts) {
                    image = this.Children[m_numberOfParts] as PdfPageContentView;
                }
            }
            if (image != null)
            {
                m_currentRenderedZoomfactor = requiredZoomFactor;
                image.SetValue(AbsoluteLayout.LayoutBoundsProperty, new Rect(Point.Zero, ((Rect)controlBounds).Size));
                DispatcherUtils.Dispatch(this, () =>
                {
                    image.SetSource(pageStream);
                });
            }
        }

        /// <summary>
        /// Render a region in a page with current zoom factor.
        /// </summary>
        internal async void RenderViewportRegion()
        {
            if (m_viewportManager == null || m_viewportManager.CurrentViewportInfo == null || !m_viewportManager.CurrentViewportInfo.ContainsKey(PageNumber - 1)) return;
            
            var viewportRegion = m_viewportManager.CurrentViewportInfo[PageNumber - 1];
            // Returns when the viewport region is unchanged since the last call, so repeated
            // scroll updates do not render the same area again.
            if (m_currentViewportBounds != viewportRegion)
                m_currentViewportBounds = viewportRegion;
            else
                return;
            // Narrower pages are offset by half the difference from the widest page, and that
            // offset is removed from X before rendering. Example: MaxPageWidth 800 with a page
            // width of 600 subtracts 100.
            double xToReduce = 0d;
            if (m_documentManager != null && m_viewportManager.PagesBoundsInfo != null &&  m_viewportManager.PagesBoundsInfo.ContainsKey(PageNumber - 1))
                xToReduce = (m_documentManager.MaxPageWidth - m_viewportManager.PagesBoundsInfo[PageNumber - 1].Width) / 2;
            viewportRegion.X -= xToReduce;
            var contentView = await GetContentWithRegionAsync(viewportRegion, m_viewportManager.ZoomFactor, true);
            // Get the content control to be rendered in the current page view.
            DispatcherUtils.Dispatch(this, () =>
            {
                // Remove the current viewport content.
                RemoveImage(CurrentViewportContent);
                if (contentView != null)
                {
                    // The viewport image goes right after the full-page images, and the bounds
                    // check keeps Insert within range if the children changed while the render was
                    // awaited. CurrentViewportContent is replaced even when the new content is
                    // null.
                    if ((m_numberOfParts + 1) >= 0 && m_numberOfParts + 1 <= this.Children.Count)
                        this.Children.Insert(m_numberOfParts + 1, contentView);
                }
                CurrentViewportContent = contentView;
            });
        }

        /// <summary>
        /// Clears the annotation container instance.
        /// </summary>
        internal void ClearAnnotationContainerInstance()
        {
            // Only drops the reference, and a later RenderContent creates a new container.
            if (annotationContainer != null)
                annotationContainer = null;
        }

        /// <summary>
        /// Removes the renderd content to reduce memory usage.
        /// </summary>
        internal void RemoveContent()
        {
            // Brings the viewport manager to the page that doesn't have viewport features.
            IsViewportRenderingRequired = false;
            // Resetting the stored viewport bounds lets the next RenderViewportRegion render again
            // when the page returns.
            m_currentViewportBounds = Rect.Zero;
            // Once rendered image, it should be updated in the collection.
            // The first element is the busy indicator of the page view.
            if (this.Children.Count > m_numberOfParts)
            {
                DispatcherUtils.Dispatch(this, () =>
                {
                    // Walks from m_numberOfParts down to 1, so removing a child never shifts the
                    // index of one still to be visited, and index 0, the busy indicator, is
                    // skipped.
                    for (int i = m_numberOfParts; i >= 1; i--)
                    {
                        if (this.Children[i] is PdfPageContentView childview)
                        {
                            RemoveImage(childview);
                        }
                    }
                    // -1 never equals a clamped zoom of at least 1, so the next
                    // RefreshFullPageContent renders.
                    m_currentRenderedZoomfactor = -1;
                });
                m_numberOfParts = 0;
            }
            // Cancels in-flight renders for this page, and RestorePageRenderingCancellation
            // supplies a new source before the next render.
            m_pageRenderingCancellation?.Cancel();
            DispatcherUtils.Dispatch(this, () =>
            {

                RemoveImage(CurrentViewportContent);

                // Remove the annotation container from the page view during unload.
                if (annotationContainer != null && this.Children.Contains(annotationContainer))
                {
                    if (annotationContainer.Children.Count > 0)
                    {
                        for (int i = 0; i < annotationContainer.Children.Count; i++)
                        {
                            // Stamp views have their own children removed before the container's
                            // children are cleared.
                            if (annotationContainer.Children[i] is StampAnnotationView stampView)
                            {
                                stampView.RemoveChildren();
                            }
                        }
                        annotationContainer.Children.Clear();
                    }
                    this.Children.Remove(annotationContainer);
                }
            });
            RemoveLinkAnnotations();
            RemoveSelectionEnds();
        }

        /// <summary>
        /// Removes the Link annotation of corresponding page.
        /// </summary>
        private void RemoveLinkAnnotations()
        {
            if (this.Children.Count > 0)
            {
                // Remove all the linkview present in the page.
                DispatcherUtils.Dispatch(this, () =>
                {
                    // Reverse order keeps the remaining indexes valid while removing, and index 0
                    // is not visited.
                    for (var i = this.Children.Count - 1; i >= 1; --i)
                    {
                        if (this.Children[i] is LinkView child)
                        {
                            this.Children.Remove(child);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Disposes all the underlying pdf page view instances and clears its values.
        /// </summary>
        internal void Unload()
        {
            // Order matters here. RemoveContent cancels the token before the source is disposed,
            // and the viewport manager events are unsubscribed before m_viewportManager is set to
            // null, because the unsubscribe method does nothing once it is null. The container's
            // form widget views are disposed inside UnsubscribeAnnotationContainerEvents.
            RemoveContent();
            m_pageRenderingCancellation?.Dispose();
            m_pageRenderingCancellation = null;
            RemoveBusyIndicator();
            ClearAllTraces();
            ClearPendingItems();
            this.Children.Clear();
            UnsubscribeAnnotationContainerEvents();
            UnsubscribeViewportManagerEvents();
            UnsubscribeTextInfoManagerEvents();
            m_viewportManager = null;
            m_documentManager = null;
            UnsubscribeAnnotationsLoaderEvents();
        }

        /// <summary>
        /// Unsubscribes the event and setting the annotationsLoader value to null.
        /// </summary>
        private void UnsubscribeAnnotationsLoaderEvents()
        {
            if (annotationsLoader != null)
            {
                annotationsLoader.PropertyChanged -= AnnotationsLoader_PropertyChanged;
                annotationsLoader = null;
            }
        }

        /// <summary>
        /// Removes the busy indicator.
        /// </summary>
        private void RemoveBusyIndicator()
        {
            if (this.BusyIndicator != null)
            {
                this.Children.Remove(this.BusyIndicator);
                this.BusyIndicator.Handler = null;
                this.BusyIndicator = null;
            }
        }

        /// <summary>
        /// Clears all search and selection traces.
        /// </summary>
        private void ClearAllTraces()
        {
            ClearSearchRectangles();
            ClearTextSelectionTraces();
            ClearContextMenu();
            IsContentRendered = false;
        }

        /// <summary>
        /// Clears all the pending items.
        /// </summary>
        private void ClearPendingItems()
        {
            pendingAnnotations?.Clear();
            pendingFieldWidgets?.Clear();
        }

        /// <summary>
        /// Unsubscribes the events in the text info manager and assigning its instance to null.
        /// </summary>
        private void UnsubscribeTextInfoManagerEvents()
        {
            if (m_textInfoManager != null)
            {
                m_textInfoManager.SelectionInfoChanged -= OnTextSelectionInfoChanged;
                m_textInfoManager = null;
            }
        }

        /// <summary>
        /// Unsubscribes the events in the viewport manager and assigning its instance to null.
        /// </summary>
        private void UnsubscribeViewportManagerEvents()
        {
            if (m_viewportManager != null)
            {
                m_viewportManager.ZoomStarted -= OnZoomStarted;
                m_viewportManager.ZoomEnded -= OnZoomEnded;
                m_viewportManager.ZoomChanged -= OnZoomChanged;
            }
        }

        /// <summary>
        /// Unsubscribes events in the annotation container and setting all its values to null.
        /// </summary>
        private void UnsubscribeAnnotationContainerEvents()
        {
            if (annotationContainer != null)
            {
                for (int i = 0; i < annotationContainer.Children.Count; i++)
                {

                    // Form widget views are disposed before the container's children are cleared
                    // and its handlers removed.
                    if (annotationContainer.Children[i] != null && annotationContainer.Children[i] is TextBoxWidgetView textBoxView)
                    {
                        textBoxView.Dispose();
                    }
                    else if (annotationContainer.Children[i] is ComboBoxWidgetView comboView)
                    {
                        comboView.Dispose();
                    }
                    else if (annotationContainer.Children[i] is CheckboxWidgetView checkBoxView)
                    {
                        checkBoxView.Dispose();
                    }
                    else if (annotationContainer.Children[i] is RadioButtonWidgetView radioButtonWidgetView)
                    {
                        radioButtonWidgetView.Dispose();
                    }
                    else if (annotationContainer.Children[i] is ButtonItemView buttonItemView)
                    {
                        buttonItemView.Dispose();
                    }
                }
                annotationContainer.Children.Clear();
                this.annotationContainer.AnnotationViewAdded -= AnnotationContainer_AnnotationAdded;
                this.annotationContainer.AnnotationViewSelected -= AnnotationContainer_AnnotationSelected;
                this.annotationContainer.AnnotationViewDeselected -= AnnotationContainer_AnnotationDeselected;
                this.annotationContainer.AnnotationViewEdited -= AnnotationContainer_AnnotationEdited;
                this.annotationContainer.InkErased -= AnnotationContainer_InkErased;
                this.annotationContainer.AnnotationDragBegan -= AnnotationContainer_AnnotationDragBegan;
                this.annotationContainer.AnnotationDragEnded -= AnnotationContainer_AnnotationDragEnded;
                this.annotationContainer.Tapped -= AnnotationContainer_Tapped;
                this.annotationContainer.Touched -= AnnotationContainer_Touched;
                this.annotationContainer.OnTapToAddSignature -= AnnotationContainer_OnTapToAddSignature;
                annotationContainer.Handler = null;
                annotationContainer = null;
            }
        }

        /// <summary>
        /// Removes the rendered content for current page.
        /// </summary>
        internal void UnloadForCurrentPage()
        {
            // Unlike Unload, this keeps the document manager, the annotation container reference
            // with its subscriptions, and the pending items, and it leaves the cancellation source
            // undisposed.
            RemoveContent();
            if (this.BusyIndicator != null)
            {
                this.Children.Remove(this.BusyIndicator);
                this.BusyIndicator.Handler = null;
                this.BusyIndicator = null;
            }
            if (m_viewportManager != null)
            {
                m_viewportManager.ZoomStarted -= OnZoomStarted;
                m_viewportManager.ZoomEnded -= OnZoomEnded;
                m_viewportManager.ZoomChanged -= OnZoomChanged;
                m_viewportManager = null;
            }
            if (m_textInfoManager != null)
            {
                m_textInfoManager.SelectionInfoChanged -= OnTextSelectionInfoChanged;
                m_textInfoManager = null;
            }
            if (annotationsLoader != null)
            {
                annotationsLoader.PropertyChanged -= AnnotationsLoader_PropertyChanged;
                annotationsLoader = null;
            }
        }

        /// <summary>
        /// Adds the search rectangle over the rendered image.
        /// </summary>
        /// <param name="rectangles">Search rectangles.</param>
        internal void AddSearchHighlights(List<Rect> rectangles, Microsoft.Maui.Graphics.Color searchHighlightColor)
        {
            // New rectangles are ignored while any from an earlier search are still shown, so
            // ClearSearchRectangles has to run first.
            if (rectangles == null || rectangles.Count == 0 || (m_searchRectangles != null && m_searchRectangles.Count > 0))
                return;
            m_searchRectangles = new List<Rectangle>();
            for (int i = 0; i < rectangles.Count; i++)
            {
                var rectangle = new Rectangle { BackgroundColor = searchHighlightColor };
                rectangle.SetValue(AbsoluteLayout.LayoutBoundsProperty, rectangles[i]);
                this.Children.Add(rectangle);
                m_searchRectangles.Add(rectangle);
            }
        }

        /// <summary>
        /// Clears the search rectangle over the rendered image.
        /// </summary>
        internal void ClearSearchRectangles()
        {
            if (m_searchRectangles == null) { return; }

            for (int i = 0; i < m_searchRectangles.Count; i++)
            {
                this.Children.Remove(m_searchRectangles[i]);
            }
            m_searchRectangles?.Clear();
            m_searchRectangles = null;
        }

        /// <summary>
        /// Adds the search rectangle over the rendered image.
        /// </summary>
        /// <param name="rectangles">Searched rectangles.</param>
        internal void AddSelectionHighlights(List<Rect> rectangles)
        {
            // Ignored while a previous selection is still highlighted; OnTextSelectionInfoChanged
            // clears it first.
            if (rectangles == null || rectangles.Count == 0 || (m_selectionRectangles != null && m_selectionRectangles.Count > 0))
                return;
            m_selectionRectangles = new List<Rectangle>();
            for (int i = 0; i < rectangles.Count; i++)
            {
                // An empty rect ends the loop, and rectangles added before it stay.
                if (rectangles[i].IsEmpty) return;
                var rectangle = new Rectangle { BackgroundColor = m_textInfoManager?.Settings?.HighlightColor };
                rectangle.SetValue(AbsoluteLayout.LayoutBoundsProperty, rectangles[i]);
                this.Children.Add(rectangle);
                m_selectionRectangles.Add(rectangle);
            }
        }

        /// <summary>
        /// Clears the selected rectangles.
        /// </summary>
        internal void ClearSelectionRectangles()
        {
            if (m_selectionRectangles == null) return;

            foreach (var rectangle in m_selectionRectangles)
            {
                this.Children.Remove(rectangle);
            }

            m_selectionRectangles.Clear();
            m_selectionRectangles = null;
        }

        /// <summary>
        /// Replaces the matched word rectangle with different color.
        /// </summary>
        /// <param name="index">Search rectangle index.</param>
        /// <param name="backgroundColor">Replacement color.</param>
        internal void ChangeMatchColor(int index, Microsoft.Maui.Graphics.Color backgroundColor)
        {
            if (m_searchRectangles != null && m_searchRectangles.Count > index)
            {
                var prevRect = m_searchRectangles[index];
                var rect = prevRect.GetValue(AbsoluteLayout.LayoutBoundsProperty);
                // The replacement returns to the same child index and list index, so z-order and
                // match order are kept. An index at or past the count is ignored.
                var prevRectIndex = this.Children.IndexOf(prevRect);
                this.Children.Remove(prevRect);
                m_searchRectangles.Remove(prevRect);
                var rectangle = new Rectangle();
                rectangle.SetValue(AbsoluteLayout.LayoutBoundsProperty, rect);
                rectangle.BackgroundColor = backgroundColor;
                this.Children.Insert(prevRectIndex, rectangle);
                m_searchRectangles.Insert(index, rectangle);
            }
        }

        /// <summary>
        /// This event arises when the page is pressed for a specific time duration.
        /// </summary>
        /// <param name="e">Returns the arguments when long pressed.</param>
        public void OnLongPress(LongPressEventArgs e)
        {
            // The annotation container sees the long press first, so pressing away from a selected
            // annotation is reported before text selection starts.
            HandleAnnotationContainerLongPress(e);
            HandleTextSelectionLongPress(e);
        }

        private void HandleAnnotationContainerLongPress(LongPressEventArgs e)
        {
            if (annotationContainer != null)
            {
                // A long press outside the selected annotation, or with none selected, is reported
                // as a page tap.
                if (annotationsLoader != null && ((annotationContainer.SelectedAnnotationView as IAnnotationView is VisualElement element && !element.Bounds.Contains(e.TouchPoint)) || annotationContainer.SelectedAnnotationView == null))
                {
                    annotationsLoader.OnPageTapped(this);
                }
            }
        }

        private void HandleTextSelectionLongPress(LongPressEventArgs e)
        {
            if (m_documentManager != null && m_textInfoManager != null)
            {
                // The gate is checked only when both managers exist. Selection needs
                // EnableTextSelection and no active annotation mode.
                if (!m_textInfoManager.EnableTextSelection || (annotationsLoader != null && annotationsLoader.AnnotationMode != AnnotationMode.None))
                    return;
            }
            longPressedPoint = e.TouchPoint;
            if (m_viewportManager != null)
            {
                // An empty point means the press could not be mapped to this page, and the long
                // press is ignored.
                longPressedPoint = m_viewportManager.ConvertGesturePointToPagePoint(longPressedPoint, PageNumber - 1);
                if (longPressedPoint.IsEmpty)
                    return;
            }
            if (m_textInfoManager == null)
                return;
            ClearTextSelectionTraces();
            // A long press selects a whole word and replaces any earlier selection.
            InitiateSelectText(longPressedPoint, true);
        }

        /// <summary>
        /// This event arises when the page is tapped.
        /// </summary>
        /// <param name="e">Details about on the tap on this page.</param>
        public void OnTap(TapEventArgs e)
        {
            double zoomFactor = AnnotationConstants.ZoomFactor;
            var scaledPoint = e.TapPoint;
            // Tap points are in zoomed view units, and dividing by the zoom puts them in the units
            // of LinkView bounds. Example: tap (200, 100) at zoom 2 tests (100, 50).
            scaledPoint = new Point(scaledPoint.X / zoomFactor, scaledPoint.Y / zoomFactor);
            var annotCollection = this.Children.Where(child =>
            {
                if (child is LinkView view)
                    return view.Bounds.Contains(scaledPoint) && (view.Uri != null || view.DestinationPageNumber > 0);
                return false;
            });
            if(annotCollection != null && annotCollection.Count() > 0 &&  (annotationsLoader != null && annotationsLoader.AnnotationMode == AnnotationMode.None))
            {
                var annotation = annotCollection.First();
                if(annotation != null && annotation is LinkView linkViewAnnot)
                    annotationsLoader?.OnLinkTapped(linkViewAnnot);
            }
            if (ShouldResumeScroll())
                m_viewportManager?.RequestToResumeScroll();

            var contextMenu = this.TextSelectionContextMenu?.Content as Grid;
            // By precedence this reads (menu exists and tap is inside it) or zoom in progress; in
            // either case the selection and menu stay.
            if (contextMenu != null && contextMenu.Bounds.Contains(scaledPoint) || IsZoomStarted) return;
            ClearTextSelectionTraces();
            ClearContextMenu();
            ClearSelectionRectangles();
        }

        /// <summary>
        /// Used to Select the text.
        /// </summary>
        /// <param name="e">Touch params.</param>
        public void OnTouch(PointerEventArgs e)
        {
            double zoomFactor = AnnotationConstants.ZoomFactor;

            // Only an explicit false returns here. With no text info manager the method continues
            // and returns at the null check below.
            if (m_textInfoManager?.EnableTextSelection == false)
                return;

            var touchPoint = e.TouchPoint;
            touchPoint = new Point(touchPoint.X / zoomFactor, touchPoint.Y / zoomFactor);

            // contextMenuBounds is kept in unscaled page units so it can be compared with the
            // divided touch point, and presses on the menu never start a selection.
            if (contextMenuBounds.Contains(touchPoint) || IsZoomStarted)
                return;

            if (m_textInfoManager == null)
                return;

            // Touch selection runs only with no annotation mode or a text markup mode. Release is
            // handled before press and move.
            if (annotationsLoader != null && (annotationsLoader.AnnotationMode == AnnotationMode.None || annotationsLoader.AnnotationMode == AnnotationMode.Squiggly || annotationsLoader.AnnotationMode == AnnotationMode.StrikeOut || annotationsLoader.AnnotationMode == AnnotationMode.Underline || annotationsLoader.AnnotationMode == AnnotationMode.Highlight))
            {
                HandleReleasedAction(e);
                HandlePressAndMoveAction(e, touchPoint);
            }
        }

        private void HandleReleasedAction(PointerEventArgs e)
        {
            if (e.Action == PointerActions.Released)
            {
                PointerPressedPosition = null;
                 this.IsSelectionStartBubblePressed = false;
                 this.IsSelectionEndBubblePressed = false;
                if (m_textInfoManager != null && m_textInfoManager.CurrentSelectionPageNumber == PageNumber)
                    m_textInfoManager.InformSelectionChanged();
                m_viewportManager?.RequestToResumeScroll();
            }
        }

        private void HandlePressAndMoveAction(PointerEventArgs e, Point touchPoint)
        {
            if (e.PointerDeviceType == PointerDeviceType.Mouse && e.Action == PointerActions.Pressed)
                CheckBubblesPressed(touchPoint);
            // Stylus input and text markup modes select on any press or drag. Mouse drags select
            // only while a selection bubble is held, and other input in no annotation mode does
            // not select here.
            if (e.PointerDeviceType == PointerDeviceType.Stylus || (this.annotationsLoader != null && this.annotationsLoader.IsTextMarkupAnnotationMode))
            {
                HandleTextSelection(e.Action, touchPoint);
            }
            else if ((this.SelectionEndHelper != null) && (this.SelectionEndHelper.IsSelectionBubblesAdded) && ((this.IsSelectionStartBubblePressed) || (this.IsSelectionEndBubblePressed)) && e.PointerDeviceType == PointerDeviceType.Mouse)
            {
                HandleTextSelection(e.Action, touchPoint);
            }
        }

        private void CheckBubblesPressed(Point point)
        {
            if (this.SelectionEndHelper != null)
            {
                this.IsSelectionStartBubblePressed = this.SelectionEndHelper.IsPathSelected(point, false);
                this.IsSelectionEndBubblePressed = this.SelectionEndHelper.IsPathSelected(point, true);
            }
        }

        private void HandleTextSelection(PointerActions action, Point touchPoint)
        {
            if ((action == PointerActions.Pressed))
            {
                HandlePointerPressedAction(touchPoint);
            }
            if (action == PointerActions.Moved && !IsSinglePageSwipeStarted)
            {
                HandlePointerMovedAction(touchPoint);
            }
        }

        private void HandlePointerPressedAction(Point position)
        {
            if (m_textInfoManager == null)
                return;
            if (annotationContainer != null)
            {
                // A press on a selectable annotation other than text markup belongs to that
                // annotation, so text selection is not started.
                var check = annotationContainer.Children.Where(view => view is IAnnotationView && (!(view is TextMarkupView)));
                if (check != null) 
                { 
                var validAnnotCollection = check.Where(annotView =>
                    {
                        if (annotView is View view)
                            return view.Bounds.Contains(position) && annotationContainer.CanSelectAnnotationOnTap(view, position);
                        return false;
                    });
                    if (validAnnotCollection != null && validAnnotCollection.Count() > 0)
                    {
                        return;
                    }
                }
                // A press outside the selected annotation's bounds, or with none selected, is
                // reported to the loader as a page tap.
                if (annotationsLoader != null && ((annotationContainer.SelectedAnnotationView as IAnnotationView is VisualElement element && !annotationContainer.GetAnnotationBounds((InteractiveGraphicsView)element).Contains(position)) || annotationContainer.SelectedAnnotationView == null))
                {
                    annotationsLoader.OnPageTapped(this);
                }
            }
            CheckBubblesPressed(position);
            // Grabbing a bubble pauses scrolling so the drag adjusts the selection; any other
            // press clears the old selection first.
            if (IsSelectionStartBubblePressed || IsSelectionEndBubblePressed)
            {
                m_viewportManager?.RequestToPauseScroll();
            }
            else
            {
                ClearTextSelectionTraces();
            }
            m_textInfoManager.AsssignPageColumnsInfo(position, PageNumber);
            PointerPressedPosition = position;
        }

        private void HandlePointerMovedAction(Point position)
        {
            if (PointerPressedPosition != null)
            {
                bool hasPointerMoved = PointerPressedPosition.Value.Distance(position) != 0; 
                // Single page layout needs a move of at least 1 unit, while other layouts react to
                // any nonzero move.
                if (annotationContainer != null && annotationContainer.PageLayoutMode == PageLayoutMode.Single)
                {
                    hasPointerMoved = (PointerPressedPosition.Value.Distance(position) >= 1);
                }
                if (hasPointerMoved)
                {
                    // With an anchor set, the selection is extended; without one, the drag starts
                    // a new selection at this point.
                    if (m_textInfoManager !=null && m_textInfoManager.StartCharacterBounds != null)
                        PerformTextSelection(position);
                    else
                        InitiateSelectText(position);
                }
            }
        }

        private void PerformTextSelection(Point position)
        {
            if (this.SelectionEndHelper != null && this.SelectionEndHelper.IsSelectionBubblesAdded)
            {
                HandleTextSelectionWithBubbles(position);
            }
            else
            {
                HandleTextSelectionWithoutBubbles(position);
            }
        }

        private void HandleTextSelectionWithBubbles(Point position)
        {
            if (this.SelectionEndHelper == null)
                return;
            // Reduce the half of the path height from the selected point and return that point 
            Point point = position;
            // Shifts the point by half the bubble PathSize along the page's vertical axis for the
            // current rotation. Example: PathSize 20 at rotation 0 moves Y up by 10, and at 90
            // moves X right by 10. Other rotation values leave the point unchanged.
            double value = 0.5; // To divide path size to get half of the size
            if (this.SelectionEndHelper.Rotation == 0)
                point.Y -= (this.SelectionEndHelper.PathSize * value);
            else if (this.SelectionEndHelper.Rotation == 90)
                point.X += (this.SelectionEndHelper.PathSize * value);
            else if (this.SelectionEndHelper.Rotation == 180)
                point.Y += (this.SelectionEndHelper.PathSize * value);
            else if (this.SelectionEndHelper.Rotation == 270)
                point.X -= (this.SelectionEndHelper.PathSize * value);

            if (IsSelectionStartBubblePressed)
            {
                m_textInfoManager?.SelectText(PageNumber, point, SelectionEnd.Start);
            }
            else if (IsSelectionEndBubblePressed)
            {
                m_textInfoManager?.SelectText(PageNumber, point, SelectionEnd.End);
            }
        }

        private void HandleTextSelectionWithoutBubbles(Point position)
        {
            if (m_textInfoManager == null || m_textInfoManager.StartCharacterBounds == null)
                return;
            // Dragging after the anchor character in reading order moves the end, and dragging
            // before it moves the start. SwapSelectionInfo keeps the anchor on the opposite end.
            if (IsGreater(position, (Rect)m_textInfoManager.StartCharacterBounds))
            {
                m_textInfoManager?.SwapSelectionInfo(SelectionEnd.End);
                m_textInfoManager?.SelectText(PageNumber, position, SelectionEnd.End);
            }
            else
            {
                m_textInfoManager?.SwapSelectionInfo(SelectionEnd.Start);
                m_textInfoManager?.SelectText(PageNumber, position, SelectionEnd.Start);
            }
        }

        private void OnTextSelectionInfoChanged(object sender, EventArgs e)
        {
            if (m_textInfoManager == null)
                return;
            // Only the page holding the current selection redraws its highlights and bubbles, and
            // the context menu is removed.
            if (m_textInfoManager.CurrentSelectionPageNumber == PageNumber)
            {
                // Clear the selected rectangles.
                ClearSelectionRectangles();
                ClearContextMenu();
                this.SelectionEndHelper?.SetSelectionEndPosition(m_textInfoManager.SelectedTextLineBoundsInPixels);
                var rectangles = m_textInfoManager.SelectedTextLineBoundsInPixels;
                AddSelectionHighlights(rectangles);
            }
        }

        /// <summary>
        /// Adds the bubbles to the page.
        /// </summary>
        internal void AddSelectionEnds(SelectionEndHelper inputSelectionEndHelper)
        {
            // Needs at least one selected line and both managers, and each bubble is added only if
            // it is not already a child.
            if (m_textInfoManager?.SelectedTextLineBoundsInPixels.Count == 0 || m_documentManager == null || m_textInfoManager == null)
                return;
            this.SelectionEndHelper = inputSelectionEndHelper;
            if (!this.Children.Contains(inputSelectionEndHelper.StartSelectionBubble))
                this.Children.Add(this.SelectionEndHelper.StartSelectionBubble);
            if (!this.Children.Contains(inputSelectionEndHelper.EndSelectionBubble))
                this.Children.Add(this.SelectionEndHelper.EndSelectionBubble);
            this.SelectionEndHelper.IsSelectionBubblesAdded = true;
            if (m_viewportManager != null)
                this.SelectionEndHelper?.SetRotateAndScale(PdfPageRotateAngle, m_viewportManager.ZoomFactor);
            this.SelectionEndHelper?.SetSelectionEndPosition(m_textInfoManager.SelectedTextLineBoundsInPixels);
        }

        /// <summary>
        /// Hides the bubbles in the page.
        /// </summary>
        internal void RemoveSelectionEnds()
        {
            if (this.SelectionEndHelper == null)
                return;
            // Bubbles are removed only for bubble-based selection; otherwise the helper stays
            // attached.
            if (m_textInfoManager != null && m_textInfoManager.IsSelectionBubbleBased)
            {
                this.Children.Remove(this.SelectionEndHelper.StartSelectionBubble);
                this.Children.Remove(this.SelectionEndHelper.EndSelectionBubble);
                this.SelectionEndHelper.IsSelectionBubblesAdded = false;
                this.SelectionEndHelper = null;
            }
        }

        /// <summary>
        /// Shows the context menu.
        /// </summary>
        internal void ShowContextMenu()
        {
            if (m_documentManager == null || m_textInfoManager == null || m_viewportManager == null)
                return;
            CreateContextMenuButton();
            SetContextMenuSize();

            // A view has one parent, so the menu is detached from whichever page view last showed
            // it before being added here.
            if (this.TextSelectionContextMenu != null)
            {
                // Remove from the existing parent
                if ((this.TextSelectionContextMenu.Parent as PdfPageView) is { } parent)
                    parent.Children.Remove(this.TextSelectionContextMenu);

                // Add all the buttons in the TextSelectionContextMenu
                this.Children.Add(TextSelectionContextMenu);

                // Measure the TextSelectionContextMenu before placing the text search context.
                this.TextSelectionContextMenu.Measure(double.PositiveInfinity, double.PositiveInfinity);

                var contextMenuSize = TextSelectionContextMenu.DesiredSize;
                // The measured size is divided by the zoom because the menu is drawn at Scale 1 /
                // zoom. Example: 300 wide at zoom 2 stores 150.
                contextMenuWidth = contextMenuSize.Width / m_viewportManager.ZoomFactor;
                contextMenuHeight = contextMenuSize.Height / m_viewportManager.ZoomFactor;

                // Calculate the text search context location in the given viewport.
                UpdateContextMenuPosition();

                // Remove the view if it is not visible in the current viewport.
                if (!isBoundingBoxIntersectsViewport && this.Children.Contains(TextSelectionContextMenu))
                    this.Children.Remove(TextSelectionContextMenu);
            }
        }

        /// <summary>
        /// Create the text search context.
        /// </summary>
        private void CreateContextMenuButton()
        {
            if (m_viewportManager == null)
                return;
            if (this.TextSelectionContextMenu == null)
            {
                contextMenuItems = new List<string>() { SfPdfViewerResources.GetLocalizedString("Copy"), SfPdfViewerResources.GetLocalizedString("Highlight"), SfPdfViewerResources.GetLocalizedString("Underline"), SfPdfViewerResources.GetLocalizedString("Strikeout"), SfPdfViewerResources.GetLocalizedString("Squiggly") };
                TextSelectionContextMenu = new TextSelectionContextMenu();
                if (m_textInfoManager?.Direction == FlowDirection.RightToLeft)
                    TextSelectionContextMenu.FlowDirection = FlowDirection.RightToLeft;
                TextSelectionContextMenu.BackgroundColor = Colors.Transparent;
                TextSelectionContextMenu.AnchorX = 0;
                TextSelectionContextMenu.AnchorY = 0;
                this.TextSelectionContextMenu.ItemTapped += this.TextSelectionContextMenu_ItemTapped;
                this.TextSelectionContextMenu.AddItems(contextMenuItems);
            }
        }

        /// <summary>
        /// Defines the TextSelectionContextMenu_ItemTapped.
        /// </summary>
        /// <param name="sender">Defines the sender.</param>
        /// <param name="e">Defines the e.</param>
        private void TextSelectionContextMenu_ItemTapped(object? sender, ItemTappedEventArgs e)
        {
            if (sender == null)
                return;
            if (m_textInfoManager == null)
                return;
            var rectangles = new List<Rect>(m_textInfoManager.SelectedTextLineBoundsInPixels);
            var item = e.Item;
            if (item != null)
            {
                // Items are matched by their localized captions, so these strings must match those
                // added in CreateContextMenuButton. Anything other than Copy is passed on as a
                // markup request.
                if (item == SfPdfViewerResources.GetLocalizedString("Copy"))
                {
                    CopySelectedText();
                }
                else
                    m_textInfoManager?.RequestTextMarkup(item);
                // After Underline, Strikeout or Squiggly the extra options are collapsed.
                if (item == SfPdfViewerResources.GetLocalizedString("Underline") || item == SfPdfViewerResources.GetLocalizedString("Strikeout") || item == SfPdfViewerResources.GetLocalizedString("Squiggly"))
                {
                    this.TextSelectionContextMenu?.CollapseMoreOptions();
                }
            }
        }

        /// <summary>
        /// Sets the text search context width and height.
        /// </summary>
        private void SetContextMenuSize()
        {
            if (m_viewportManager != null)
            {
                if (this.TextSelectionContextMenu != null)
                {
                    // Override the size request property to expand the context menu to its corresponding width and height.
                    this.TextSelectionContextMenu.HeightRequest = 50;
                    // With HeightRequest fixed at 50 and Scale set to 1 / zoom, the menu keeps the
                    // same on-screen size at any zoom. Example: zoom 2 gives Scale 0.5 and a
                    // height of 25 in page units.
                    contextMenuWidth = (this.TextSelectionContextMenu.WidthRequest) / m_viewportManager.ZoomFactor;
                    contextMenuHeight = (this.TextSelectionContextMenu.HeightRequest) / m_viewportManager.ZoomFactor;

                    // Scale the context menu according to which its size will be reduced while zooming in.
                    this.TextSelectionContextMenu.Scale = 1 / m_viewportManager.ZoomFactor;
                }
            }
            if (m_documentManager != null && m_textInfoManager != null)
            {
                this.boundingBox = m_textInfoManager.GetBoundingBox();
            }
        }

        /// <summary>
        /// Updates the context menu position.
        /// </summary>
        private void UpdateContextMenuPosition()
        {
            int contextMenuPosition = FindDistanceFromSelection();
            if (m_documentManager != null && m_viewportManager != null && m_textInfoManager != null)
            {
                // This margin is used to set the gaps between the context menu and the selected text.
                double rightMargin = minGapForSelectionContextMenu, leftMargin = minGapForSelectionContextMenu, topMargin = minGapForSelectionContextMenu, bottomMargin = minGapForSelectionContextMenu;
                if (m_textInfoManager.IsSelectionBubbleBased && this.SelectionEndHelper != null)
                {
                    // The gap grows by the bubble PathSize on the sides taken by the bubbles for
                    // each rotation. Example: PathSize 20 at rotation 0 makes the bottom, left and
                    // right gaps 30 and keeps the top at 10.
                    double rotation = this.SelectionEndHelper.Rotation;
                    if (rotation == 0)
                    {
                        bottomMargin += this.SelectionEndHelper.PathSize;
                        rightMargin += this.SelectionEndHelper.PathSize;
                        leftMargin += this.SelectionEndHelper.PathSize;
                    }
                    else if (rotation == 90)
                    {
                        leftMargin += this.SelectionEndHelper.PathSize;
                        topMargin += this.SelectionEndHelper.PathSize;
                        bottomMargin += this.SelectionEndHelper.PathSize;
                    }
                    else if (rotation == 180)
                    {
                        leftMargin += this.SelectionEndHelper.PathSize;
                        topMargin += this.SelectionEndHelper.PathSize;
                        rightMargin += this.SelectionEndHelper.PathSize;
                    }
                    else if (rotation == 270)
                    {
                        rightMargin += this.SelectionEndHelper.PathSize;
                        topMargin += this.SelectionEndHelper.PathSize;
                        bottomMargin += this.SelectionEndHelper.PathSize;
                    }
                }
                // If the contextMenuPosition is 0, the Context Menu has been placed in left position. 
                // If the contextMenuPosition is 1, the Context Menu has been placed in right position. 
                // If the contextMenuPosition is 2, the Context Menu has been placed at the top position. 
                // If the contextMenuPosition is 3, the Context Menu has been placed at the bottom position. 
                // If the contextMenuPosition is -1, the Context Menu has been placed inbetween the view port. 
                switch (contextMenuPosition)
                {
                    // Left position
                    case 0:
                        // Left and right place the menu vertically centred on the selection, and
                        // top and bottom centre it horizontally. Margins are divided by the zoom
                        // so the gap stays constant on screen.
                        this.contextMenuBounds = new Rect(boundingBox.X - contextMenuWidth - leftMargin / m_viewportManager.ZoomFactor, (boundingBox.Y + (boundingBox.Bottom - boundingBox.Y - contextMenuHeight) / 2),
                            contextMenuWidth, contextMenuHeight);
                        break;

                    // Right position
                    case 1:
                        this.contextMenuBounds = new Rect(boundingBox.Right + rightMargin / m_viewportManager.ZoomFactor, (boundingBox.Y + (boundingBox.Bottom - boundingBox.Y - contextMenuHeight) / 2),
                            contextMenuWidth, contextMenuHeight);
                        break;

                    // Top position
                    case 2:
                        this.contextMenuBounds = new Rect((boundingBox.X + (boundingBox.Right - boundingBox.X - contextMenuWidth) / 2), boundingBox.Y - this.contextMenuHeight - topMargin / m_viewportManager.ZoomFactor,
                            contextMenuWidth, contextMenuHeight);
                        break;

                    // Bottom position
                    case 3:
                        this.contextMenuBounds = new Rect((boundingBox.X + (boundingBox.Right - boundingBox.X - contextMenuWidth) / 2), boundingBox.Bottom + bottomMargin / m_viewportManager.ZoomFactor,
                            contextMenuWidth, contextMenuHeight);
                        break;

                    // In between the viewport
                    case -1:
                        // The -1 case puts the menu's top-left corner at the centre of the
                        // viewport.
                        this.contextMenuBounds = new Rect((viewPortRect.X + viewPortRect.Width / 2), (viewPortRect.Y + viewPortRect.Height / 2),
                            contextMenuWidth, contextMenuHeight);

                        break;
                }
                // Update the text search context bounds to the appropriate position based on its corresponding selected text bounds.
                if (viewPortRect.Contains(contextMenuBounds))
                {
                    // Layout bounds use the zoomed-up size because Scale shrinks the menu by the
                    // same factor, while contextMenuBounds keeps the unscaled size for hit testing
                    // in OnTouch.
                    this.TextSelectionContextMenu.SetValue(AbsoluteLayout.LayoutBoundsProperty, new Rect(contextMenuBounds.X, contextMenuBounds.Y,
                        contextMenuWidth * m_viewportManager.ZoomFactor, contextMenuHeight * m_viewportManager.ZoomFactor));
                }
                else
                {
                    // To adjust so that the context menu doesn’t become negative, it is constrained to stay within the visible viewport.
                    var rightBoundary = viewPortRect.Right - contextMenuWidth;
                    var bottomBoundary = viewPortRect.Bottom - contextMenuHeight;
                    // To prevent the context menu from becoming negative and ensure it stays within view, Math.Max and Math.Min are used.
                    var xPosition = Math.Max(viewPortRect.Left, Math.Min(contextMenuBounds.X, rightBoundary));
                    var yPosition = Math.Max(viewPortRect.Top, Math.Min(contextMenuBounds.Y, bottomBoundary));

                    contextMenuBounds = new Rect(xPosition, yPosition, contextMenuWidth * m_viewportManager.ZoomFactor, contextMenuHeight * m_viewportManager.ZoomFactor);

                    this.TextSelectionContextMenu.SetValue(AbsoluteLayout.LayoutBoundsProperty, contextMenuBounds);

                    // Returned to the unscaled size after layout so OnTouch compares in page
                    // units.
                    contextMenuBounds = new Rect(contextMenuBounds.X, contextMenuBounds.Y, contextMenuWidth, contextMenuHeight);
                }
            }
        }

        /// <summary>
        /// Copies the selected text to clipboard.
        /// </summary>
        internal async void CopySelectedText()
        {
            if (m_textInfoManager == null) return;
            var selectedText = m_textInfoManager.SelectedText.ToString();
            if (selectedText != null)
            {
                await Clipboard.SetTextAsync(selectedText);
                // The selection is cleared only after the clipboard write completes.
                ClearTextSelectionTraces();
            }
        }

        /// <summary>
        /// Clears the text search context.
        /// </summary>
        internal void ClearContextMenu()
        {
            if ((this.TextSelectionContextMenu?.Parent as PdfPageView) is { } parent)
            {
                    // Reset so OnTouch stops ignoring presses in the area the menu used.
                    contextMenuBounds = Rect.Zero;
                    this.TextSelectionContextMenu.Clear();
                    parent.Children.Remove(this.TextSelectionContextMenu);
            }
        }

        /// <summary>
        /// Gets the annotation mode from annotation loader.
        /// </summary>
        /// <returns>Returns the AnnotationMode.</returns>
        internal AnnotationMode GetAnnotationMode()
        {
            if (annotationsLoader != null)
                return annotationsLoader.AnnotationMode;
            return AnnotationMode.None;
        }

        /// <summary>
        /// To calculate the Location of Context Menu
        /// </summary>
        /// <returns>Returns the position.</returns>
        internal int FindDistanceFromSelection() 
        {
            // This calculates the location of the context menu (Analysing where the context menu can be placed?). 
            // If the contextMenuPosition is 0, the Context Menu has been placed in left position. 
            // If the contextMenuPosition is 1, the Context Menu has been placed in right position. 
            // If the contextMenuPosition is 2, the Context Menu has been placed at the top position. 
            // If the contextMenuPosition is 3, the Context Menu has been placed at the bottom position. 
            // If the contextMenuPosition is -1, the Context Menu has been placed inbetween the view port. 
            if (m_viewportManager != null)
            {
                // Get current viewport bounds
                Dictionary<int, Rect> loadedPages = m_viewportManager.GetViewPortInfo();
                // Also records whether the selection is visible, and ShowContextMenu removes the
                // menu when it is not.
                if (loadedPages.ContainsKey(this.PageNumber - 1))
                {
                    this.viewPortRect = loadedPages[this.PageNumber - 1];

                    this.isBoundingBoxIntersectsViewport = this.boundingBox.IntersectsWith(this.viewPortRect);
                }
            }

            double distTop = this.boundingBox.Top - this.viewPortRect.Top;
            double distBottom = this.viewPortRect.Bottom - this.boundingBox.Bottom;
            double distLeft = this.boundingBox.Left - this.viewPortRect.Left;
            double distRight = this.viewPortRect.Right - this.boundingBox.Right;

            // Find the maximum distance from the screen edge and the bounding bounds.
            double max = Math.Max(Math.Max(distLeft, distTop), Math.Max(distBottom, distRight));

            // Store the minimum gap value that should be provided between the context menu and the selected text.
            double requiredSpace = minGapForSelectionContextMenu;

            // Include the bubble's height with the required space to display the context menu in different area.
            if (m_documentManager != null && m_textInfoManager != null && m_textInfoManager.IsSelectionBubbleBased && this.SelectionEndHelper != null)
                requiredSpace += this.SelectionEndHelper.PathSize;

            // Only the side with the most room is considered, with ties going top, left, bottom,
            // right, and that side is used only when the menu plus the gap fits; otherwise -1.
            // Example: viewport (0, 0, 400, 800) and selection (50, 100, 300, 150) give top 100,
            // bottom 550, left 50 and right 50, so bottom is chosen when menu height plus gap is
            // at most 550.
            if (max == distTop && (contextMenuHeight + requiredSpace) <= distTop)
            {
                return 2;
            }
            else if (max == distLeft && (contextMenuWidth + requiredSpace) <= distLeft)
            {
                return 0;
            }
            else if (max == distBottom && (contextMenuHeight + requiredSpace) <= distBottom)
            {
                return 3;
            }
            else if (max == distRight && (contextMenuWidth + requiredSpace) <= distRight)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// This method is used to compare the points with start character bounds.
        /// </summary>
        /// <param name="point">Pointer details.</param>
        /// <param name="bounds">Rectangle ref.</param>
        /// <returns>Boolean value.</returns>
        private bool IsGreater(Point point, Rect bounds)
        {
            // Reports whether the point lies after the start character in reading order for the
            // page rotation, and a point inside the character counts as after. At rotation 0, a
            // point below is after and one above is before; on the same line, left is before and
            // right is after. The other rotations apply the same rule along their turned axes.
            if (this.PdfPageRotateAngle == PdfPageRotateAngle.RotateAngle180)
            {
                if (bounds.Contains(point))
                    return true;

                if ((point.Y > bounds.Bottom))
                    return false;

                if ((point.Y < bounds.Top))
                    return true;

                if ((point.X < bounds.Left))
                    return true;

                if ((point.X > bounds.Right))
                    return false;
                return false;
            }
            else if (this.PdfPageRotateAngle == PdfPageRotateAngle.RotateAngle270)
            {
                if (bounds.Contains(point))
                    return true;

                if ((point.X < bounds.Left))
                    return false;

                if ((point.X > bounds.Right))
                    return true;

                if ((point.Y > bounds.Bottom))
                    return false;

                if ((point.Y < bounds.Top))
                    return true;
                return false;
            }
            else if (this.PdfPageRotateAngle == PdfPageRotateAngle.RotateAngle90)
            {
                if (bounds.Contains(point))
                    return true;

                if ((point.X > bounds.Right))
                    return false;

                if ((point.X < bounds.Left))
                    return true;

                if ((point.Y > bounds.Bottom))
                    return true;

                if ((point.Y < bounds.Top))
                    return false;

                return false;
            }
            // Default rotation RotateAngle0
            else
            {
                if (bounds.Contains(point))
                    return true;

                if ((point.Y > bounds.Bottom))
                    return true;

                if ((point.Y < bounds.Top))
                    return false;

                if ((point.X < bounds.Left))
                    return false;

                if ((point.X > bounds.Right))
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Initiate the text selection range from where the text file has been tapped.
        /// </summary>
        /// <param name="point">Pressed point.</param>
        /// <param name="isWordSelection">It is determined the text should be selected character by character or word by word</param>
        private void InitiateSelectText(Point point, bool isWordSelection = false)
        {
            bool init = false;
            if (m_textInfoManager == null)
                return;
            // A CurrentSelectionPageNumber of 0 means no selection existed, and only then are
            // scrolling paused and the anchor set.
            if (m_textInfoManager.CurrentSelectionPageNumber == 0)
                init = true;
            // Here the text is being selected word by word.
            if (isWordSelection)
                m_textInfoManager.SelectWord(PageNumber, point);
            else
                this.m_textInfoManager.SelectText(PageNumber, point, SelectionEnd.Both);
            if (init && m_textInfoManager.CurrentSelectionPageNumber != 0)
            {
                // In stylus ink mode scrolling is left as it is; otherwise it is paused while the
                // selection is made.
                if (ShouldResumeScroll())
                    m_viewportManager?.RequestToPauseScroll();
                // Assigns the start character bounds.
                int lastIndex = m_textInfoManager.SelectedTextLineBoundsInPixels.Count;
                if (lastIndex > 0)
                {
                    // The last line's bounds become the anchor that IsGreater compares against.
                    m_textInfoManager.StartCharacterBounds = m_textInfoManager.SelectedTextLineBoundsInPixels[lastIndex - 1];
                }
            }
        }

        /// <summary>
        /// Clears the selection traces in the document.
        /// </summary>
        private void ClearTextSelectionTraces()
        {
            m_textInfoManager?.ClearSelectionInfo();
            this.SelectionEndHelper?.Reset();
            if (ShouldResumeScroll())
                m_viewportManager?.RequestToResumeScroll();
        }

        /// <summary>
        /// Checks whether the scroll can be resumed during text selection.
        /// </summary>
        /// <returns>true if the scroll can be resumed, false otherwise.</returns>
        internal bool ShouldResumeScroll()
        {
            // Returns false only in ink mode when ink input is Stylus with stylus touch. Every
            // other case, including a missing loader or container, returns true.
            return !(annotationsLoader?.AnnotationMode == AnnotationMode.Ink && (annotationContainer?.Settings?.Ink.TouchScreenInputMode == TouchScreenInputMode.Stylus && annotationContainer.Settings.Ink.IsStylusModeWithStylusTouch));
        }

        /// <summary>
        /// Raised when the long pressed over the sticky note annotation.
        /// </summary>
        /// <param name="tappedAnnotation">The event args containing the arguments for the long pressed over the sticky note annotation.</param>
        internal void OnStickyNoteDoubleTapped(Annotation tappedAnnotation)
        {
            if (tappedAnnotation is StickyNoteAnnotation annotation)
            {
                annotationsLoader?.OnStickyNoteDoubleTapped(annotation);
            }
        }

        /// <summary>
        /// Raised when the long pressed over the free text annotation.
        /// </summary>
        /// <param name="tappedAnnotation">The event args containing the arguments for the long pressed over the free text annotation.</param>
        internal void OnFreeTextDoubleTapped(Annotation tappedAnnotation)
        {
            if (tappedAnnotation is FreeTextAnnotation annotation)
            {
                annotationsLoader?.OnFreeTextDoubleTapped(annotation);
            }
        }

        /// <summary>
        /// Handles the event when the zoom operation has started.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event arguments for the zoom.</param>
        private void OnZoomStarted(object sender, EventArgs e)
        {
            if (annotationsLoader != null && this.annotationContainer != null && annotationsLoader.Annotations != null)
            {
                // A copy is iterated, and Clear empties only the copy. Sticky note views stay
                // hidden while the zoom runs.
                var annotations = annotationsLoader.Annotations.ToList();
                foreach (var annotation in annotations)
                {
                    if (annotation is StickyNoteAnnotation stickyNoteAnnotation)
                    {
                        var annotationView = this.annotationContainer.GetAnnotationView(stickyNoteAnnotation);
                        if (annotationView is StickyNoteAnnotationView stickyNoteAnnotationView)
                        {
                            stickyNoteAnnotationView.IsVisible = false;
                        }
                    }
                }
                annotations.Clear();
            }
        }

        /// <summary>
        /// Handles the event when the zoom operation is ended.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">Event arguments for the zoom.</param>
        private void OnZoomEnded(object sender, EventArgs e)
        {
            if (this.annotationContainer != null && annotationsLoader != null && m_viewportManager != null && annotationsLoader.Annotations != null)
            {
                var annotations = annotationsLoader.Annotations.ToList();
                foreach (var annotation in annotations)
                {
                    if (annotation is StickyNoteAnnotation stickyNoteAnnotation && !stickyNoteAnnotation.Hidden)
                    {
                        // Make the annotation view as visible again after the zoom operation.
                        if (annotation.PageNumber == PageNumber)
                        {
                            var annotationView = this.annotationContainer.GetAnnotationView(stickyNoteAnnotation);
                            if (annotationView is StickyNoteAnnotationView stickyNoteAnnotationView)
                            {
                                stickyNoteAnnotationView.IsVisible = true;
                                // Hidden sticky notes stay hidden, and visible ones on this page
                                // reappear at Scale 1 / zoom so the icon keeps its on-screen size.
                                // Example: zoom 4 gives Scale 0.25.
                                stickyNoteAnnotationView.Scale = (1 / m_viewportManager.ZoomFactor);
                            }
                        }
                    }
                }
                annotations.Clear();
            }
        }

        void OnZoomChanged(object? sender, EventArgs e)
        {
            if (this.annotationContainer != null && annotationsLoader != null && m_viewportManager != null && annotationsLoader.Annotations != null)
            {
                // Clears the textmarkup selections if there is any when zooming operation performed.
                if (annotationsLoader.IsTextMarkupAnnotationMode && annotationsLoader.PageLayoutMode == PageLayoutMode.Continuous)
                {
                    // Only in continuous layout with a text markup mode is the selection dropped
                    // on zoom; free text views on this page are redrawn in every case.
                    ClearSelectionRectangles();
                    ClearTextSelectionTraces();
                }
                foreach (var annotation in annotationsLoader.Annotations)
                {
                    if (annotation is FreeTextAnnotation freetextAnnotation)
                    {
                        if (annotation.PageNumber == PageNumber)
                        {
                            if (this.annotationContainer.GetAnnotationView(freetextAnnotation) is Syncfusion.Maui.Core.Annotations.InteractiveGraphicsView annotationView)
                            {
                                annotationView.InvalidateDrawable();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines the CanInvokeHyperlinkEvent.
        /// </summary>
        /// <returns>The Hyperlink.</returns>
        internal bool CanInvokeHyperlinkEvent()
        {
            return this.annotationContainer != null && !this.annotationContainer.IsHyperlinkClickHandled;
        }

        /// <summary>
        /// Determines the Dispose.
        /// </summary>
        internal void Dispose()
        {
            // Only the annotation container is unloaded here; page images and subscriptions are
            // released by Unload.
            this.annotationContainer?.Unload();
        }
    }
}
