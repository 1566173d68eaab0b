/*
 * Part of the PDF viewer control that reacts to annotation selection and pan-mode requests,
 * prepares the managers and views before a document loads, and replays requests made before
 * loading finished. CheckReadyToLoad unloads any open document, makes sure the viewport, document
 * and annotation managers exist, and creates the text manager once. It then dispatches
 * CheckViewsAreReady, which activates the scroll view and builds the document view wired to those
 * same managers. Zoom, go-to-page and scroll requests made while no document is loaded are stored
 * in fields and replayed by ExecutePreloadRequests. Selecting an annotation adjusts the mobile
 * edit toolbars for locked and signature annotations, opens the edit toolbar and raises
 * AnnotationSelected.
 */
using Path = System.IO.Path;
using System;
using System.Linq;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Themes;
using Syncfusion.Maui.Toolbar;
using Syncfusion.Maui.ListView;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Security;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
    public partial class SfPdfViewer : SfView, ITouchListener, IThemeElement
	{
        /// <summary>
        /// Runs when the annotation loader reports a selection. The previous selection is cleared,
        /// the new one is stored, and the mobile toolbars are set up before the edit toolbar opens
        /// and the public event fires.
        /// </summary>
        private void AnnotationsLoader_AnnotationSelected(object? sender, AnnotationEventArgs e)
        {
            // Only a different annotation causes a deselect, so selecting the annotation that is
            // already selected keeps it selected and avoids a deselect and reselect cycle.
            if (SelectedAnnotation != null && !(SelectedAnnotation == e.Annotation))
            {
                DeselectAnnotation(SelectedAnnotation);
            }
            SelectedAnnotation = e.Annotation;
            // Called with false as soon as an annotation becomes selected, so this happens for
            // every annotation type before any toolbar work.
            DisableOrEnableSinglePagePanMode(false);
            // Add the condition to stop the double tap zoom when using a sticky note annotation.
            if ((SelectedAnnotation is StickyNoteAnnotation || SelectedAnnotation is FreeTextAnnotation) && this.ScrollView != null && this.ScrollView.m_panZoomListener != null)
            {
                // Turns off double-tap zoom on the continuous scroll view and then on every
                // single-page view. A double tap on a sticky note or free text annotation is then
                // not also taken as a zoom.
                this.ScrollView.m_panZoomListener.AllowDoubleTapZoom = false;
                // If SinglePageViewContainer is null, the lifted comparison against a null length
                // is false, so the loop body never runs and no null page array is read.
                for (int i = 0; i < (this.SinglePageViewContainer?.Pages.Length); i++)
                {
                    var view = this.SinglePageViewContainer.Pages[i];
                    if (view != null && view.m_panZoomListener != null)
                    {
                        view.m_panZoomListener.AllowDoubleTapZoom = false;
                    }
                }
            }
            // The edit toolbar fields read below are only used after this call, and each is still
            // checked for null before use.
            InitializeAnnotationToolbarViewMobile();

            // For a locked annotation, the edit toolbar that matches its type is walked item by
            // item. Only the back and annotation-type items stay enabled, plus Signature for ink
            // and stamp and BorderStyle for polygon. Every other item is disabled, so a locked
            // annotation cannot be restyled or deleted from the toolbar.
            if (SelectedAnnotation != null && SelectedAnnotation.IsLocked == true)
            {
                // Ink keeps the Signature item enabled as well as back and type, unlike most other
                // shapes.
                if (SelectedAnnotation is InkAnnotation inkAnnotation)
                {
                    if (InkEditToolbarViewMobile != null)
                    {
                        if (InkEditToolbarViewMobile.Items != null)
                        {
                            // Items without a view are skipped, so a toolbar whose items are not
                            // yet realized is left unchanged rather than failing.
                            for (int i = 0; i < InkEditToolbarViewMobile.Items.Count; i++)
                            {
                                var item = InkEditToolbarViewMobile.Items[i];
                                if (item != null && item.View != null)
                                {
                                    // Enabling back and font icon item & disabling all other items
                                    if (item.Name == "SecondaryAnnotationBackIcon" || item.Name == "AnnotationType" || item.Name == "Signature")
                                    {
                                        item.View.IsEnabled = true;
                                    }
                                    else
                                    {
                                        item.View.IsEnabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (SelectedAnnotation is FreeTextAnnotation freeTextAnnotation)
                {
                    if (FreeTextEditToolbarViewMobile != null)
                    {
                        if (FreeTextEditToolbarViewMobile.Items != null)
                        {
                            for (int i = 0; i < FreeTextEditToolbarViewMobile.Items.Count; i++)
                            {
                                var item = FreeTextEditToolbarViewMobile.Items[i];
                                if (item != null && item.View != null)
                                {
                                    // Enabling back and font icon item & disabling all other items
                                    if (item.Name == "SecondaryAnnotationBackIcon" || item.Name == "AnnotationType")
                                    {
                                        item.View.IsEnabled = true;
                                    }
                                    else
                                    {
                                        item.View.IsEnabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (SelectedAnnotation is CircleAnnotation circleAnnotation)
                {
                    if (CircleEditToolbarViewMobile != null)
                    {
                        if (CircleEditToolbarViewMobile.Items != null)
                        {
                            for (int i = 0; i < CircleEditToolbarViewMobile.Items.Count; i++)
                            {
                                var item = CircleEditToolbarViewMobile.Items[i];
                                if (item != null && item.View != null)
                                {
                                    // Enabling back and font icon item & disabling all other items
                                    if (item.Name == "SecondaryAnnotationBackIcon" || item.Name == "AnnotationType")
                                    {
                                        item.View.IsEnabled = true;
                                    }
                                    else
                                    {
                                        item.View.IsEnabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (SelectedAnnotation is SquareAnnotation squareAnnotation)
                {
                    if (RectangleEditToolbarViewMobile != null)
                    {
                        if (RectangleEditToolbarViewMobile.Items != null)
                        {
                            for (int i = 0; i < RectangleEditToolbarViewMobile.Items.Count; i++)
                            {
                                var item = RectangleEditToolbarViewMobile.Items[i];
                                if (item != null && item.View != null)
                                {
                                    // Enabling back and font icon item & disabling all other items
                                    if (item.Name == "SecondaryAnnotationBackIcon" || item.Name == "AnnotationType")
                                    {
                                        item.View.IsEnabled = true;
                                    }
                                    else
                                    {
                                        item.View.IsEnabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (SelectedAnnotation is LineAnnotation lineAnnotation)
                {
                    if (LineEditToolbarViewMobile != null)
                    {
                        if (LineEditToolbarViewMobile.Items != null)
                        {
                            for (int i = 0; i < LineEditToolbarViewMobile.Items.Count; i++)
                            {
                                var item = LineEditToolbarViewMobile.Items[i];
                                if (item != null && item.View != null)
                                {
                                    // Enabling back and font icon item & disabling all other items
                                    if (item.Name == "SecondaryAnnotationBackIcon" || item.Name == "AnnotationType")
                                    {
                                        item.View.IsEnabled = true;
                                    }
                                    else
                                    {
                                        item.View.IsEnabled = false;
                                    }
                                }
                            }
                        }
                    }

                    // Same rule applied to the arrow toolbar. It is done independently of the line
                    // toolbar, so a null line toolbar does not skip it.
                    if (ArrowEditToolbarViewMobile != null)
                    {
                        if (ArrowEditToolbarViewMobile.Items != null)
                        {
                            for (int i = 0; i < ArrowEditToolbarViewMobile.Items.Count; i++)
                            {
                                var item = ArrowEditToolbarViewMobile.Items[i];
                                if (item != null && item.View != null)
                                {
                                    // Enabling back and font icon item & disabling all other items
                                    if (item.Name == "SecondaryAnnotationBackIcon" || item.Name == "AnnotationType")
                                    {
                                        item.View.IsEnabled = true;
                                    }
                                    else
                                    {
                                        item.View.IsEnabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (SelectedAnnotation is PolygonAnnotation polygonAnnotation)
                {
                    if (PolygonEditToolbarViewMobile != null)
                    {
                        if (PolygonEditToolbarViewMobile.Items != null)
                        {
                            for (int i = 0; i < PolygonEditToolbarViewMobile.Items.Count; i++)
                            {
                                var item = PolygonEditToolbarViewMobile.Items[i];
                                if (item != null && item.View != null)
                                {
                                    // Enabling back and font icon item & disabling all other items
                                    if (item.Name == "SecondaryAnnotationBackIcon" || item.Name == "AnnotationType" || item.Name == "BorderStyle")
                                    {
                                        item.View.IsEnabled = true;
                                    }
                                    else
                                    {
                                        item.View.IsEnabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (SelectedAnnotation is StickyNoteAnnotation stickyNoteAnnotation)
                {
                    if (StickyNoteEditToolbarViewMobile != null)
                    {
                        if (StickyNoteEditToolbarViewMobile.Items != null)
                        {
                            for (int i = 0; i < StickyNoteEditToolbarViewMobile.Items.Count; i++)
                            {
                                var item = StickyNoteEditToolbarViewMobile.Items[i];
                                if (item != null && item.View != null)
                                {
                                    // Enabling back and font icon item & disabling all other items
                                    if (item.Name == "SecondaryAnnotationBackIcon" || item.Name == "AnnotationType")
                                    {
                                        item.View.IsEnabled = true;
                                    }
                                    else
                                    {
                                        item.View.IsEnabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (SelectedAnnotation is StampAnnotation stampAnnotation)
                {
                    if (StampEditToolbarViewMobile != null)
                    {
                        if (StampEditToolbarViewMobile.Items != null)
                        {
                            for (int i = 0; i < StampEditToolbarViewMobile.Items.Count; i++)
                            {
                                var item = StampEditToolbarViewMobile.Items[i];
                                if (item != null && item.View != null)
                                {
                                    // Enabling back and font icon item & disabling all other items
                                    if (item.Name == "SecondaryAnnotationBackIcon" || item.Name == "AnnotationType" || item.Name == "Signature")
                                    {
                                        item.View.IsEnabled = true;
                                    }
                                    else
                                    {
                                        item.View.IsEnabled = false;
                                    }
                                }
                            }
                        }
                    }
                }
                // Still inside the locked branch, the start and end scroll indicators of the shape
                // toolbar are hidden. This only happens when both indicators exist.
                if (ShapeAnnotationsToolbarViewMobile != null)
                {
                    if (ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd != null && ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorStart != null)
                    {
                        ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd.IsVisible = false;
                        ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorStart.IsVisible = false;
                    }
                }
            }

            // An ink annotation that is a signature gets a different item set. Color, delete and
            // Signature are hidden and the font icon is shown. These items are searched in the
            // scrollable part of the toolbar by name, and any name not found is skipped.
            if (SelectedAnnotation is InkAnnotation inkSignatureAnnotation && inkSignatureAnnotation.IsSignature == true)
            {
                if (InkEditToolbarViewMobile != null)
                {
                    // The null-conditional chain yields null when the scrollable toolbar, its
                    // items or a ColorItem entry is missing, so the visibility change is skipped
                    // instead of throwing.
                    View colorItemView = InkEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(c => c.Name == "ColorItem")?.View;
                    if (colorItemView != null)
                    {
                        colorItemView.IsVisible = false;
                    }

                    View fontItemView = InkEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(c => c.Name == "FontIcon")?.View;
                    if (fontItemView != null)
                    {
                        fontItemView.IsVisible = true;
                    }

                    View deleteItemView = InkEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(c => c.Name == "DeleteItem")?.View;
                    if (deleteItemView != null)
                    {
                        deleteItemView.IsVisible = false;
                    }
                    // Runs for locked and unlocked signatures alike, so a signature ink never
                    // shows the Signature item here.
                    View SignatureItemView = InkEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(c => c.Name == "Signature")?.View;
                    if (SignatureItemView != null)
                    {
                        SignatureItemView.IsVisible = false;
                    }
                }
            }
            // A stamp that is a signature hides the scale slider and delete item and shows the
            // rotation slider. Like the ink case, this applies whether or not the stamp is locked.
            if (SelectedAnnotation is StampAnnotation stampSignatureAnnotation && stampSignatureAnnotation.IsSignature == true)
            {
                if (StampEditToolbarViewMobile != null)
                {
                    View scaleItemView = StampEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(c => c.Name == "ScaleSlider")?.View;
                    if (scaleItemView != null)
                    {
                        scaleItemView.IsVisible = false;
                    }

                    View rotationItemView = StampEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(c => c.Name == "RotationSlider")?.View;
                    if (rotationItemView != null)
                    {
                        rotationItemView.IsVisible = true;
                    }

                    View deleteItemView = StampEditToolbarViewMobile.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(c => c.Name == "DeleteItem")?.View;
                    if (deleteItemView != null)
                    {
                        deleteItemView.IsVisible = false;
                    }
                }
            }
            // The edit toolbar is opened only after the enable and visibility changes above, so it
            // appears already in its final state.
            OpenOrCloseAnnotationEditToolbar(SelectedAnnotation, true);
            // The public AnnotationSelected event is suppressed while an undo or redo is being
            // replayed. When no change tracker exists, it is always raised.
            if (changeTracker == null || !changeTracker.UndoRedoOperationInProgress)
                AnnotationSelected?.Invoke(this, e);
            // Any open color picker from a previous selection is hidden and its stroke, fill and
            // free text font color modes are reset. The next color change then starts from a
            // closed state.
            if (ColorToolbarViewMobile?.FixedToolbarView != null)
            {
                this.ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                this.ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                this.ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                this.ColorToolbarViewMobile.IsFreetextFontColorChanging = false;
            }
        }

        /// <summary>
        /// Mirrors the loader's pan request in two places: scroll orientation is turned on or off,
        /// and text selection follows the same flag. Text selection is updated even when there is
        /// no scroll view.
        /// </summary>
        private void AnnotationsLoader_PanModeChangeRequested(object? sender, PanModeChangeRequestedEventArgs e)
        {
            if (this.ScrollView != null)
            {
                if (e.EnablePan)
                {
                    DisableOrEnableScrollOrientation(true);
                }
                else
                {
                    DisableOrEnableScrollOrientation(false);
                }
            }

            if (m_textInfoManager != null)
                m_textInfoManager.EnableTextSelection = e.EnablePan;

        }

        /// <summary>
        /// Prepares everything a new load needs. A null argument closes the password dialog, while
        /// a passed string leaves the dialog as it is. A document already loaded is unloaded first,
        /// so state from the old document does not carry into the new one.
        /// </summary>
        private void CheckReadyToLoad(string? e = null)
        {
            if (e == null)
                ClosePasswordDialog();

            if (m_isDocumentLoaded)
                Unload();

            // The three managers are ensured before the text manager is built, because the text
            // manager is handed the document manager just after.
            CheckViewportManagerReady();
            CheckDocumentManagerReady();
            CheckAnnotationsLoaderReady();

            // The text manager is created only once and reused by later loads. Its
            // SelectionChanged and TextMarkupRequested handlers are therefore subscribed a single
            // time, and its settings and enabled state are copied from the viewer only at
            // creation.
            if (m_textInfoManager == null)
            {
                m_textInfoManager = new TextInfoManager();
                m_textInfoManager.AssignDocumentManager(m_documentManager);
                m_textInfoManager.Settings = this.TextSelectionSettings;
                m_textInfoManager.EnableTextSelection = this.EnableTextSelection;
                m_textInfoManager.SelectionChanged += OnSelectionChanged;
                m_textInfoManager.TextMarkupRequested += OnTextMarkupRequested;
            }

            if (m_documentManager != null)
            {
                // The document manager is given the current annotation loader before view setup is
                // dispatched, so the views built later share that same loader.
                m_documentManager.annotationsLoader = this.annotationsLoader;
                // View setup is queued on the dispatcher rather than run inline, so it runs after
                // this method returns.
                DispatcherUtils.Dispatch(this, CheckViewsAreReady);
                // Density is passed on only when it has a value. Otherwise the document manager
                // keeps whatever density it already had.
                if (m_density != null && m_density.HasValue)
                {
                    m_documentManager.DeviceDensity = m_density.Value;
                }

                // The token source saved by BackupLoadInputs is handed to the document manager.
                // Its value may be null when no token was given.
                m_documentManager.CancellationTokenSource = this.m_cancellationTokenSource;
            }
        }

        /// <summary>
        /// Maps the markup type text to an enum by comparing it with localized resource strings.
        /// The requested text must match the current localized names exactly, and a value that
        /// matches none of the four is ignored.
        /// </summary>
        private void OnTextMarkupRequested(object? sender, TextMarkupRequestedEventArgs e)
        {
           if (e.TextMarkupAnnotationType == SfPdfViewerResources.GetLocalizedString("Highlight"))
                AddTextMarkupAnnotation(TextMarkupAnnotationType.Highlight);
            else if (e.TextMarkupAnnotationType == SfPdfViewerResources.GetLocalizedString("Underline"))
                AddTextMarkupAnnotation(TextMarkupAnnotationType.Underline);
            else if (e.TextMarkupAnnotationType == SfPdfViewerResources.GetLocalizedString("Strikeout"))
              AddTextMarkupAnnotation(TextMarkupAnnotationType.StrikeOut);
            else if (e.TextMarkupAnnotationType == SfPdfViewerResources.GetLocalizedString("Squiggly"))
              AddTextMarkupAnnotation(TextMarkupAnnotationType.Squiggly);
        }

        /// <summary>
        /// Adds a markup of the given type over the current text selection. The line bounds, the
        /// overall bounding box and the page number all come from the text manager, and color and
        /// opacity come from the matching AnnotationSettings entry. Without a text manager nothing
        /// is added.
        /// </summary>
        private void AddTextMarkupAnnotation(TextMarkupAnnotationType e)
        {
            if (this.m_textInfoManager == null)
                return;

            // Each case differs only in which settings entry supplies color and opacity. An enum
            // value outside these four adds nothing.
            switch (e)
            {
                case TextMarkupAnnotationType.Highlight:
                    this.AddTextMarkupAnnotation(this.m_textInfoManager.SelectedTextLineBoundsInPixels, this.m_textInfoManager.GetBoundingBox(), m_textInfoManager.CurrentSelectionPageNumber, e, this.AnnotationSettings.Highlight.Color, this.AnnotationSettings.Highlight.Opacity);
                    break;
                case TextMarkupAnnotationType.Underline:
                    this.AddTextMarkupAnnotation(this.m_textInfoManager.SelectedTextLineBoundsInPixels, this.m_textInfoManager.GetBoundingBox(), m_textInfoManager.CurrentSelectionPageNumber, e, this.AnnotationSettings.Underline.Color, this.AnnotationSettings.Underline.Opacity);
                    break;
                case TextMarkupAnnotationType.Squiggly:
                    this.AddTextMarkupAnnotation(this.m_textInfoManager.SelectedTextLineBoundsInPixels, this.m_textInfoManager.GetBoundingBox(), m_textInfoManager.CurrentSelectionPageNumber, e, this.AnnotationSettings.Squiggly.Color, this.AnnotationSettings.Squiggly.Opacity);
                    break;
                case TextMarkupAnnotationType.StrikeOut:
                    this.AddTextMarkupAnnotation(this.m_textInfoManager.SelectedTextLineBoundsInPixels, this.m_textInfoManager.GetBoundingBox(), m_textInfoManager.CurrentSelectionPageNumber, e, this.AnnotationSettings.StrikeOut.Color, this.AnnotationSettings.StrikeOut.Opacity);
                    break;
            }
        }

        /// <summary>
        /// Dispatched from CheckReadyToLoad. It activates the scroll view, hooks zoom-end handling,
        /// closes the message dialog and then makes sure the document view exists inside the scroll
        /// view.
        /// </summary>
        private void CheckViewsAreReady()
        {
            ScrollView?.Activate();
            if (ScrollView != null)
                ScrollView.ZoomEnded += OnZoomEnded;
            CloseDialog(this.messageDialog);
            CheckDocumentViewIsReady();
        }

        /// <summary>
        /// After a zoom finishes, extents are recomputed first and annotations refreshed second.
        /// The annotations are then positioned against the updated page layout.
        /// </summary>
        private void OnZoomEnded(object? sender, Core.Internals.ZoomEventArgs e)
        {
            UpdateExtentDimensions(); 
            // while zooming, the annotation should be moved along with the page control
            this.annotationsLoader?.RefreshAnnotations();
        }

        /// <summary>
        /// Builds the document view lazily and only once. It becomes the scroll view's content and
        /// receives the same viewport, document, annotation and text managers the viewer holds, so
        /// later calls do nothing.
        /// </summary>
        private void CheckDocumentViewIsReady()
        {
            if (this.DocumentView == null)
            {
                this.DocumentView = new PdfDocumentView();
                if (this.ScrollView != null)
                    this.ScrollView.Content = this.DocumentView;

                // Size changes are observed so that a zoom mode requested before layout can be
                // applied once the view has a size.
                this.DocumentView.SizeChanged += OnDocumentViewSizeChanged;

                this.DocumentView.AssignViewportManager(this.m_viewportManager);
                this.DocumentView.AssignDocumentManager(this.m_documentManager);
                this.DocumentView?.AssignAnnotationsLoader(annotationsLoader);
                this.DocumentView?.AssignTextInfoManager(m_textInfoManager);
            }
        }

        /// <summary>
        /// A pending zoom mode is applied on the next size change and then cleared, so it runs only
        /// once. Later size changes do not re-apply it.
        /// </summary>
        private void OnDocumentViewSizeChanged(object? sender, EventArgs e)
        {
            if (m_zoomModeRequest.HasValue)
            {
                AdjustZoomForZoomMode(m_zoomModeRequest.Value);
                m_zoomModeRequest = null;
            }

        }

        /// <summary>
        /// Creates the signature overlay on first use and subscribes its close, created and
        /// appearing handlers a single time.
        /// </summary>
        private void CheckSignatureViewOverlayReady()
        {
            if (this.signatureViewOverlay == null)
            {
                this.signatureViewOverlay = new SignatureViewOverlay();
                // On phone and tablet with toolbars shown, a bottom margin of the bottom toolbar
                // height minus one keeps the overlay above that toolbar. For example, a height of
                // 56 gives a margin of 55.
                if (ShowToolbars && (DeviceInfo.Idiom == DeviceIdiom.Phone || DeviceInfo.Idiom == DeviceIdiom.Tablet))
                {
                    this.signatureViewOverlay.Margin = new Thickness(0, 0, 0, ToolbarConstants.BottomToolbarHeight - 1);
                }

                this.signatureViewOverlay.CloseRequested += SignatureViewOverlay_CloseRequested;
                this.signatureViewOverlay.SignatureCreated += SignatureViewOverlay_SignatureCreated;
                this.signatureViewOverlay.IntegratedSignatureViewAppearning += SignatureViewOverlay_SignatureDialogModalViewAppearning;
            }
        }

        /// <summary>
        /// Replays requests stored while no document was loaded. The zoom is applied first and
        /// cleared. A stored page number then takes priority over a stored scroll offset, so the
        /// offset is used only when no page request exists.
        /// </summary>
        private void ExecutePreloadRequests()
        {
            if (m_zoomToRequest != null)
            {
                this.ZoomTo(m_zoomToRequest.Value);
                m_zoomToRequest = null;
            }

            if (m_goToPageRequest != null)
            {
                GoToPage(m_goToPageRequest.Value);
            }
            else if (m_scrollToRequest != null)
            {
                this.ScrollToOffset(m_scrollToRequest.Value.X, m_scrollToRequest.Value.Y);
            }
        }

        /// <summary>
        /// Stores the load arguments in fields so they can be read when loading continues. The
        /// flatten option defaults to None, and the last flag records whether the load was
        /// asynchronous.
        /// </summary>
        private void BackupLoadInputs(object e, string? i = null, FlattenOptions? s = FlattenOptions.None, System.Threading.CancellationTokenSource t = null, bool x = false)
        {
            this.DocumentSource = e;
            this.m_password = i;
            this.flattenOptions = s;
            this.m_cancellationTokenSource = t;
            this.m_isAsynchronousLoadRequest = x;
        }

        /// <summary>
        /// Adds the annotation to BackupAnnotations, so repeated calls with the same annotation add
        /// it more than once.
        /// </summary>
        private void BackupAnnotation(Syncfusion.Maui.PdfViewer.Annotation e)
        {
           this.BackupAnnotations.Add(e);
        }

        /// <summary>
        /// Resets only the password, token source and asynchronous flag. DocumentSource and
        /// flattenOptions set by BackupLoadInputs are left as they were.
        /// </summary>
        private void ClearBackupLoadInputs()
        {
            this.m_password = null;
            this.m_cancellationTokenSource = null;
            this.m_isAsynchronousLoadRequest = false;
        }

		/// <summary>
		/// Applies a zoom factor, or stores it in m_zoomToRequest when no document is loaded so
		/// that ExecutePreloadRequests can apply it later.
		/// </summary>
		private void ZoomTo(double e)
        {
            double zoomFactor = e;
            
            if (this.m_isDocumentLoaded)
            {
                if (this.PageLayoutMode == PageLayoutMode.Continuous)
                {
                    // In continuous layout the scroll view zooms around its current scroll offset,
                    // so the visible top-left area stays as the anchor.
                    this.ScrollView?.ZoomTo(zoomFactor, new Point(this.ScrollView.ScrollX, this.ScrollView.ScrollY));
                }
                else
                {
                    if(SinglePageViewContainer != null)
                    {
                        // In single-page layout only the view for the current page is zoomed.
                        // Other pages keep their own zoom.
                        SinglePageScrollView? singlePageView = GetCurrentSinglePageView(this.PageNumber);

                        // The zoom is skipped when the page is already at this factor and the zoom
                        // mode is Default. With any other zoom mode it is applied even at the same
                        // factor. For example, a page at 2.0 asked for 2.0 under Default is left
                        // alone.
                        if (singlePageView != null && (singlePageView.ZoomFactor != zoomFactor || this.ZoomMode != ZoomMode.Default))
                        {
                            // The single-page zoom is queued on the dispatcher, so it takes effect
                            // after this call returns rather than immediately.
                            DispatcherUtils.Dispatch(this, () =>
                            {
                                singlePageView.ZoomTo(zoomFactor, new Point(singlePageView.ScrollX, singlePageView.ScrollY));
                            });
                        }
                    }
                }
            }
            else
                this.m_zoomToRequest = zoomFactor;
        }
    }
}
