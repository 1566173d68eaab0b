/*
 * Implements the iOS side of the PDF viewer's layout, zoom, annotation-toolbar and dialog
 * handling. Switching to single-page layout removes the continuous scroll view and its scroll head
 * from ScrollViewGridMobile and adds a lazily created single-page container and scroll head in
 * their place. The container is then given the viewport, document, text-info and text-search
 * managers that the continuous view uses. An annotation mode change shows the matching edit
 * toolbar, seeds its colors from AnnotationSettings, closes other dialogs, and then, through a
 * dispatched block, hands the mode to the annotations loader and allows or restricts zoom.
 * Zoom-mode fitting computes ZoomFactor from the current page bounds and the visible area, and
 * dialogs are created on first use and closed by their CloseRequested handlers.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Annotations;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// The <see cref="SfPdfViewer"/> will display documents with features such as
    /// <see cref="SfPdfViewer.EnableTextSelection"/>, <see cref="SfPdfViewer.EnableDocumentEditing"/>, <see cref="SfPdfViewer.EnableTextSearch"/>, <see cref="SfPdfViewer.EnableHyperlinkNavigation"/>, and <see cref="SfPdfViewer.EnablePasswordProtectedPDF"/>.
    /// </summary>
    public partial class SfPdfViewer : SfView
    {
        /// <summary>
        /// Gives the single-page container the same text search manager the viewer holds, so
        /// earlier search results carry over after a layout switch. When results exist, it raises
        /// the container's matching-text change and asks every page view to run its
        /// content-rendered handling again.
        /// </summary>
        private void PreserveSearchedTextInSinglePageLayout()
        {
            if (m_textSearchManager != null)
            {
                SinglePageViewContainer?.AssignTextSearchManager(m_textSearchManager);
                if (m_textSearchManager.SearchResults != null)
                {
                    SinglePageViewContainer?.InvokeMatchingTextChanged();
                    // If SinglePageViewContainer is null, the lifted comparison with a null length
                    // is false, so the loop body never runs and the non-null access on the next
                    // line is never reached.
                    for (int i = 0; i < SinglePageViewContainer?.Pages.Length; i++)
                    {
                        var pageView = SinglePageViewContainer.Pages[i];
                        if (pageView?.Content is PdfPageView pdfPageView)
                            pdfPageView.InvokeContentRendered();
                    }
                }
            }
        }

        /// <summary>
        /// Removes the continuous-layout scroll head from the grid and adds the single-page scroll
        /// head. That head is created on the first call and reused on later ones. Its visibility
        /// then follows ShowScrollHead.
        /// </summary>
        private void AddScrollHeadForSinglePageLayout()
        {
            if (ScrollHeadView != null)
                ScrollViewGridMobile?.Remove(ScrollHeadView);
            if (SinglePageScrollHeadView == null)
            {
                SinglePageScrollHeadView = CreateScrollHeadView();
                ScrollViewGridMobile?.Children?.Add(SinglePageScrollHeadView);
            }
            else
                ScrollViewGridMobile?.Children?.Add(SinglePageScrollHeadView);
            SinglePageScrollHeadView?.CanShow(ShowScrollHead);
        }

        /// <summary>
        /// Takes the continuous scroll view out of the grid and puts the single-page container
        /// there instead. The ScrollChanged handler is detached first, so the hidden scroll view
        /// stops reacting to scroll changes.
        /// </summary>
        private void AddSinglePageViewContainer()
        {
            if (ScrollView != null)
            {
                ScrollView.ScrollChanged -= ScrollView.OnScrollChanged;
                ScrollViewGridMobile?.Children?.Remove(ScrollView);
                if (SinglePageViewContainer == null)
                {
                    // The container is created once, sized from the scroll view's current width
                    // and height and given the viewer's zoom limits. Later calls add the same
                    // instance back to the grid.
                    SinglePageViewContainer = new SinglePageViewContainer(ScrollView.Width, ScrollView.Height, MinZoomFactor, MaxZoomFactor, this, loadOnInitialPage: true);
                    ScrollViewGridMobile?.Children?.Add(SinglePageViewContainer);
                }
                else
                    ScrollViewGridMobile?.Children?.Add(SinglePageViewContainer);
                WirePanZoomListernerOnTouch();
            }
        }

        private void WirePanZoomListernerOnTouch()
        {
            
        }

        /// <summary>
        /// Runs only when both the container and DocumentView exist. The managers are assigned
        /// before Activate, so the container starts with the viewport, document and text-info state
        /// the continuous view already uses.
        /// </summary>
        private void InitiateSinglePage()
        {
            if (SinglePageViewContainer != null && DocumentView != null)
            {
                SinglePageViewContainer.AssignViewportManager(m_viewportManager);
                SinglePageViewContainer.AssignDocumentManager(m_documentManager);
                SinglePageViewContainer?.AssignTextInfoManager(m_textInfoManager);
                SinglePageViewContainer?.Activate();
            }
        }

        /// <summary>
        /// Each CloseRequested handler here closes only the one dialog field it is named for and
        /// ignores the sender.
        /// </summary>
        void ComboBoxItemMobile_CloseRequested(object sender, EventArgs e)
        {
            CloseDialog(comboBoxFormFieldListDialog);
        }

        void MessageDialog_CloseRequested(object sender, EventArgs e)
        {
            CloseDialog(messageDialog);
        }

        void PageNavigationErrorMessageDialog_CloseRequested(object sender, EventArgs e)
        {
            CloseDialog(pageNavigationErrorMessage);
        }

        void ListBoxItemMobile_CloseRequested(object sender, EventArgs e)
        {
            CloseDialog(listBoxFormFieldListDialog);
        }

        /// <summary>
        /// Builds the continuous-layout scroll view with the viewer's zoom limits. The viewer's
        /// VerticalOffset and HorizontalOffset properties are bound to the scroll view's ScrollY
        /// and ScrollX, and the scroll view's background is bound to the viewer's BackgroundColor.
        /// </summary>
        SfInteractiveScrollViewExt CreateScrollView()
        {
            SfInteractiveScrollViewExt scrollView = new SfInteractiveScrollViewExt()
            {
                MinZoomFactor = MinZoomFactor,
                MaxZoomFactor = MaxZoomFactor
            };
            var verOffsetBinding = BindingHelper.CreateBinding<SfInteractiveScrollViewExt, double>(nameof(SfInteractiveScrollViewExt.ScrollY), view => view.ScrollY, source: scrollView);
            SetBinding(VerticalOffsetProperty, verOffsetBinding);
            var horOffsetBinding = BindingHelper.CreateBinding<SfInteractiveScrollViewExt, double>(nameof(SfInteractiveScrollViewExt.ScrollX), view => view.ScrollX, source: scrollView);
            SetBinding(HorizontalOffsetProperty, horOffsetBinding);
            var backGroundColor = BindingHelper.CreateBinding<SfPdfViewer, Color>(nameof(BackgroundColor), viewer => viewer.BackgroundColor, source: this);
            scrollView.SetBinding(BackgroundColorProperty, backGroundColor);
            // Places the scroll view at the layout origin with auto width and height, so its size
            // comes from its own measurement.
            AbsoluteLayout.SetLayoutBounds(scrollView, new Rect(0, 0, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            return scrollView;
        }

        /// <summary>
        /// Updates the toolbars, dialogs and input state for a new annotation mode. The closing
        /// steps run for every mode: signature handling, closing the sticky note and combo box
        /// views, unfocusing form fields, eraser setup or teardown, and deselection. The loader
        /// update and the zoom rule run later, through a dispatched block.
        /// </summary>
        internal void OnAnnotationModeChanged(AnnotationMode e)
        {
            var annotationMode = e;
            // Returning to None shows the main scrollable toolbars again. It hides the slider,
            // color, sticky-note icon and stamp views and clears the custom-stamp flag.
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.None)
            {
                if (BottomToolbarViewMobile?.ScrollableToolbar != null)
                    BottomToolbarViewMobile.ScrollableToolbar.IsVisible = true;
                if (TopToolbarMobile?.ScrollableToolbar != null)
                    TopToolbarMobile.ScrollableToolbar.IsVisible = true;
                if (SliderToolbarViewMobile?.FixedToolbarView != null && SliderToolbarViewMobile.FixedToolbarView.IsVisible)
                {
                    SliderToolbarViewMobile.FixedToolbarView.IsVisible = false;
                }
                if (ColorToolbarViewMobile?.FixedToolbarView != null && ColorToolbarViewMobile != null)
                {
                    ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                    ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                    ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                }
                if (StickyNoteIconsViewMobile != null && StickyNoteIconsViewMobile.ScrollableToolbar != null && StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible)

                {
                    StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
                }
                if (StampViewDialogMobile != null && StampViewDialogMobile.IsVisible)
                {
                    StampViewDialogMobile.IsVisible = false;
                }
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.CustomStamp = false;
            }
            // Each drawing or markup mode shows its own edit toolbar and copies its default colors
            // into SecondaryAnnotationToolbarViewModel. Filled shapes set both Color and
            // FillColor. Line, arrow, ink and polyline set only Color. Text markups and sticky
            // notes put their single color into FillColor. Every one of these modes hides the
            // stamp dialog.
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.Square)
            {
                RenderToolbarView(RectangleEditToolbarViewMobile, true);
                SecondaryAnnotationToolbarViewModel.Color = AnnotationSettings.Square.Color;
                SecondaryAnnotationToolbarViewModel.FillColor = AnnotationSettings.Square.FillColor;
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;
            }
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.Circle)
            {
                RenderToolbarView(CircleEditToolbarViewMobile, true);
                SecondaryAnnotationToolbarViewModel.Color = AnnotationSettings.Circle.Color;
                SecondaryAnnotationToolbarViewModel.FillColor = AnnotationSettings.Circle.FillColor;
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;
            }
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.Line)
            {
                RenderToolbarView(LineEditToolbarViewMobile, true);
                SecondaryAnnotationToolbarViewModel.Color = AnnotationSettings.Line.Color;
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;
            }
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.Arrow)
            {
                RenderToolbarView(ArrowEditToolbarViewMobile, true);
                SecondaryAnnotationToolbarViewModel.Color = AnnotationSettings.Arrow.Color;
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;
            }
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.Ink)
            {
                RenderToolbarView(InkEditToolbarViewMobile, true);
                SecondaryAnnotationToolbarViewModel.Color = AnnotationSettings.Ink.Color;
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;
                
            }
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.InkEraser)
            {
                // The eraser has an edit toolbar but no color, so the view model's colors are left
                // as they were.
                RenderToolbarView(EraserEditToolbarViewMobile, true);
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;

            }
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.Highlight)
            {
                RenderToolbarView(HighlightEditToolbarViewMobile, true);
                SecondaryAnnotationToolbarViewModel.FillColor = AnnotationSettings.Highlight.Color;
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false ;
            }
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.Underline)
            {
                RenderToolbarView(UnderlineEditToolbarViewMobile, true);
                SecondaryAnnotationToolbarViewModel.FillColor = AnnotationSettings.Underline.Color;
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;
            }
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.StrikeOut)
            {
                RenderToolbarView(StrikeOutEditToolbarViewMobile, true);
                SecondaryAnnotationToolbarViewModel.FillColor = AnnotationSettings.StrikeOut.Color;
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;
            }
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.Squiggly)
            {
                RenderToolbarView(SquigglyEditToolbarViewMobile, true);
                SecondaryAnnotationToolbarViewModel.FillColor = AnnotationSettings.Squiggly.Color;
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;
            }
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.Polyline)
            {
                RenderToolbarView(PolylineEditToolbarViewMobile, true);
                SecondaryAnnotationToolbarViewModel.Color = AnnotationSettings.Polyline.Color;
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;
            }
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.Polygon)
            {
                RenderToolbarView(PolygonEditToolbarViewMobile, true);
                SecondaryAnnotationToolbarViewModel.Color = AnnotationSettings.Polygon.Color;
                SecondaryAnnotationToolbarViewModel.FillColor = AnnotationSettings.Polygon.FillColor;
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;
            }
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.FreeText)
            {
                RenderToolbarView(FreeTextEditToolbarViewMobile, true);
                SecondaryAnnotationToolbarViewModel.Color = AnnotationSettings.FreeText.BorderColor;
                SecondaryAnnotationToolbarViewModel.FillColor = AnnotationSettings.FreeText.FillColor;
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;
            }
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.StickyNote)
            {
                RenderToolbarView(StickyNoteEditToolbarViewMobile, true);
                SecondaryAnnotationToolbarViewModel.FillColor = AnnotationSettings.StickyNote.Color;
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;
            }
            // On the first switch to Stamp, the stamp dialog is added to ToolbarGridView and
            // marked IsAddedInView. Later switches only make it visible, and only when
            // ShowToolbars is true. The bottom scrollable toolbar stays visible in either case.
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.Stamp)
            {
                if (StampViewDialogMobile != null && !StampViewDialogMobile.IsAddedInView)
                {
                    StampViewDialogMobile.IsAddedInView = true;
                    ToolbarGridView?.Children.Add(StampViewDialogMobile);
                }
                else if (StampViewDialogMobile != null && ShowToolbars)
                {
                    StampViewDialogMobile.IsVisible = true;
                }
                if (BottomToolbarViewMobile != null && BottomToolbarViewMobile.ScrollableToolbar != null)
                    BottomToolbarViewMobile.ScrollableToolbar.IsVisible = true;
            }
            // FreeText also shows a centered, localized toast, in addition to the toolbar set up
            // in the earlier FreeText block.
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.FreeText)
            {
                ShowToast(SfPdfViewerResources.GetLocalizedString("AddFreeTextToastMessage"), LayoutOptions.Center);
                if (StampViewDialogMobile != null)
                    StampViewDialogMobile.IsVisible = false;
            }
            // Signature opens the signature dialog, and any other mode closes it. The current
            // signature item is cleared for every other mode except None, which keeps it.
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.Signature)
            {
                ShowSignatureDialog();
            }
            else
            {
                CloseSignatureDialog();
                if (annotationMode != Syncfusion.Maui.PdfViewer.AnnotationMode.None)
                    SignatureHelper.CurrentSignatureItem = null;
            }

            if (StickyNoteDialog != null && StickyNoteDialog.IsOpen)
                CloseDialog(StickyNoteDialog, false);
            
            CloseComboBoxListView();
            UnfocusFormFields();
            // Entering eraser mode creates a fresh eraser pointer with the configured thickness.
            // It is input-transparent and hidden at first, so it does not intercept touches. Text
            // selection and single-page panning are turned off while erasing.
            if (annotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.InkEraser)
            {
                eraserPressed = false;
                eraserPointer = new InkEraserView(AnnotationSettings.InkEraser.Thickness);
                eraserPointer.InputTransparent = true;
                eraserPointer.IsVisible = false;
                Children.Add(eraserPointer);
                EnableTextSelection = false;
                DisableOrEnableSinglePagePanMode(false);
            }
            else if (annotationMode != Syncfusion.Maui.PdfViewer.AnnotationMode.InkEraser && annotationsLoader?.AnnotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.InkEraser)
            {
                DispatcherUtils.Dispatch(this, () =>
                {
                    if (eraserPointer != null)
                        Children.Remove(eraserPointer);
                });
                eraserPointer = null;
                EnableTextSelection = true;
                DisableOrEnableSinglePagePanMode(true);
            }


            // Any selected annotation is deselected on every mode change, whatever the old and new
            // modes are.
            DeselectAnnotation(SelectedAnnotation);

            if (annotationsLoader != null)
            {
                // The new mode reaches the loader through DispatcherUtils.Dispatch. Zoom is then
                // restricted only for drawing modes that need touch gestures: for example, Square
                // disables zoom while Highlight, FreeText, Stamp, StickyNote, the eraser and
                // stylus ink allow it. Allowing zoom also clears the ink stylus-touch flag.
                DispatcherUtils.Dispatch(this, () =>
                {
                    annotationsLoader.AnnotationMode = annotationMode;
                    if (annotationsLoader.AnnotationMode != Syncfusion.Maui.PdfViewer.AnnotationMode.None && !annotationsLoader.IsTextMarkupAnnotationMode && annotationsLoader.AnnotationMode != Syncfusion.Maui.PdfViewer.AnnotationMode.InkEraser && annotationsLoader.AnnotationMode != Syncfusion.Maui.PdfViewer.AnnotationMode.FreeText && !annotationsLoader.IsInkModeWithStylus && annotationsLoader.AnnotationMode != Syncfusion.Maui.PdfViewer.AnnotationMode.Stamp && annotationsLoader.AnnotationMode != Syncfusion.Maui.PdfViewer.AnnotationMode.StickyNote)
                        RestrictOrAllowZoom(false);
                    else
                    {
                        RestrictOrAllowZoom(true);
                        if (AnnotationSettings.Ink.IsStylusModeWithStylusTouch)
                            AnnotationSettings.Ink.IsStylusModeWithStylusTouch = false;
                    }
                });
            }
        }

        /// <summary>
        /// The signature list opens when the overlay was never created or is detached from any
        /// parent. Otherwise the signature dialog is closed.
        /// </summary>
        internal void ToggleSignatureViewVisibility()
        {
            if (signatureViewOverlay == null || signatureViewOverlay.Parent == null)
            {
                ShowSignatureListDialog();
            }
            else
            {
                CloseSignatureDialog();
            }
        }

        /// <summary>
        /// This method is used handle action for external PageLayoutMode change
        /// </summary>
        internal void OnPageLayoutModeChanged(PageLayoutMode e)
        {
            // After switching to single layout, the current page's own zoom factor is copied into
            // ZoomFactor so that the property matches the page being shown. The zoom mode is then
            // applied again for either layout, and the loader is told the new layout.
            if (e == Syncfusion.Maui.PdfViewer.PageLayoutMode.Single)
            {
                SwitchToSinglePageViewMode();
                SinglePageScrollView? page = GetCurrentSinglePageView(PageNumber);
                if (page != null)
                    ZoomFactor = page.ZoomFactor;
            }
            else if (e == Syncfusion.Maui.PdfViewer.PageLayoutMode.Continuous)
            {
                SwitchToContinousPageViewMode();
            }
            AdjustZoomForZoomMode(this.ZoomMode);
            if (annotationsLoader != null)
                annotationsLoader.PageLayoutMode = e;
        }

        /// <summary>
        /// This method is used adjust zooming on external zoom mode change
        /// </summary>
        internal void AdjustZoomForZoomMode(ZoomMode e)
        {
            // When the layout is not ready yet, the requested mode is only recorded in
            // m_zoomModeRequest and no zoom is applied.
            if ((PageLayoutMode == Syncfusion.Maui.PdfViewer.PageLayoutMode.Single || (DocumentView != null && DocumentView.Width > 0))) // Handles the zoom mode action only after the document is loaded and the page layout is completed.
            {
                // Raised only while the ZoomFactor assignments below run, and lowered afterwards.
                IsZoomModeChanging = true;
                Rect pageBounds = GetCurrentPageBounds(PageNumber);
                // Width-to-height ratio of the current page. It is compared with the viewport's
                // ratio to decide which side limits the fit.
                var ratio = pageBounds.Width / pageBounds.Height;
                if (PageLayoutMode == Syncfusion.Maui.PdfViewer.PageLayoutMode.Continuous)
                {
                    if (ScrollView != null && DocumentView != null)
                    {
                        var docRatio = DocumentView.Width / pageBounds.Height;
                        var platformRatio = ScrollView.ViewportWidth / ScrollView.ViewportHeight;
                        // FitToPage example: a 600x800 page in a 390x844 viewport gives ratio 0.75
                        // and platformRatio about 0.46. With a 600-wide DocumentView the first
                        // test fails because 600 is less than 800, so 0.75 > 0.46 picks the width:
                        // ZoomFactor = 390/600 = 0.65. GoToPage then brings the current page back
                        // into view at the new zoom.
                        if (e == Syncfusion.Maui.PdfViewer.ZoomMode.FitToPage)
                        {
                            if (DocumentView.Width >= pageBounds.Height && docRatio > platformRatio)
                                ZoomFactor = ScrollView.ViewportWidth / DocumentView.Width;
                            else if (ratio > platformRatio)
                                ZoomFactor = ScrollView.ViewportWidth / pageBounds.Width;
                            else
                                ZoomFactor = ScrollView.ViewportHeight / pageBounds.Height;

                            GoToPage(PageNumber);
                        }
                        else if (e == Syncfusion.Maui.PdfViewer.ZoomMode.FitToWidth)
                            ZoomFactor = ScrollView.ViewportWidth / DocumentView.Width;
                    }
                }
                else
                {
                    SinglePageScrollView? page = GetCurrentSinglePageView(PageNumber);
                    if (page != null && ScrollViewGridMobile != null)
                    {
                        var platformRatio = ScrollViewGridMobile.Width / ScrollViewGridMobile.Height;
                        // In single layout the fit uses the grid's size. For a 600x800 page in a
                        // 400x800 grid, 0.75 > 0.5, so ZoomFactor = 400/600 ≈ 0.67. FitToWidth
                        // always uses the width ratio.
                        if (e == Syncfusion.Maui.PdfViewer.ZoomMode.FitToPage)
                        {
                            if (ratio > platformRatio)
                                ZoomFactor = ScrollViewGridMobile.Width / (pageBounds.Width);
                            else
                                ZoomFactor = ScrollViewGridMobile.Height / (pageBounds.Height);
                        }
                        else if (e == Syncfusion.Maui.PdfViewer.ZoomMode.FitToWidth)
                            ZoomFactor = ScrollViewGridMobile.Width / (pageBounds.Width);
                    }
                }
                IsZoomModeChanging = false;
            }
            else
            {
                m_zoomModeRequest = e;
            }
        }


        /// <summary>
        /// This method is used to adjust the zoom when the zoom mode changes
        /// </summary>
        internal void OnZoomModeChanged(ZoomMode e)
        {
            AdjustZoomForZoomMode(e);
        }

        /// <summary>
        /// In continuous layout the flag is set on the shared scroll view. In single layout it is
        /// set on every page view. Nothing changes unless ScrollView exists, even in single layout.
        /// </summary>
        private void RestrictOrAllowZoom(bool e)
        {
            if (ScrollView != null)
            {
                if (PageLayoutMode == Syncfusion.Maui.PdfViewer.PageLayoutMode.Continuous)
                    ScrollView.AllowZoom = e;
                else
                {
                    for (int i = 0; i < SinglePageViewContainer?.Pages.Length; i++)
                    {
                        var pageView = SinglePageViewContainer.Pages[i];
                        if (pageView != null)
                            pageView.AllowZoom = e;
                    }
                }
            }
        }

        internal void SetTextInfoManager()
        {
            if (DocumentView != null)
                DocumentView?.SetTextInfoManager();
        }

        /// <summary>
        /// Refreshes the <see cref="GoToFirstPageCommand"/>, <see cref="GoToLastPageCommand"/>, <see cref="GoToNextPageCommand"/> and <see cref="GoToPreviousPageCommand"/>
        /// by calling <see cref="Microsoft.Maui.Controls.Command"/>.<see cref="Microsoft.Maui.Controls.Command.ChangeCanExecute"></see>
        /// </summary>
        internal void RefreshPageCommandCanExecutes()
        {
            // The four page-navigation commands are refreshed inside DispatcherUtils.Dispatch, so
            // their CanExecute is evaluated again after page changes.
            DispatcherUtils.Dispatch(this, () =>
            {
                RefreshCommand(GoToPreviousPageCommand);
                RefreshCommand(GoToNextPageCommand);
                RefreshCommand(GoToFirstPageCommand);
                RefreshCommand(GoToLastPageCommand);
            });
        }

        /// <summary>
        /// Only commands that are MAUI Command instances can be told to re-query. Any other
        /// ICommand implementation is left untouched.
        /// </summary>
        private void RefreshCommand(System.Windows.Input.ICommand command)
        {
            if (command is Microsoft.Maui.Controls.Command cmd)
            {
                cmd.ChangeCanExecute();
            }
        }

        /// <summary>
        /// Creates the password dialog with default theme settings and button styles, and wires its
        /// submit and close events. The PasswordVerified subscription is made only when a document
        /// manager already exists.
        /// </summary>
        private void CreatePasswordDialog()
        {
            passwordDialog = new PasswordDialog();
            passwordDialog.PasswordDialogSettings = new PasswordDialogThemeSettings(); 
            passwordDialog.ApplyStyleForButtons();
            passwordDialog.PasswordSubmitted += PasswordDialog_OnSubmitted;
            passwordDialog.CloseRequested += PasswordDialog_CloseRequested;
            if (m_documentManager != null)
                m_documentManager.PasswordVerified += OnPasswordVerified;
        }


        /// <summary>
        /// The sticky note dialog receives the viewer's AnnotationSettings when it is built and
        /// reports submitted text and close requests back to the viewer.
        /// </summary>
        private void CreateStickyNoteDialog()
        {
            StickyNoteDialog = new StickyNoteDialog(AnnotationSettings);
            StickyNoteDialog.StickNoteTextSubmitted += StickyNoteDialog_StickNoteTextSubmitted;
            StickyNoteDialog.CloseRequested += StickyNoteDialog_CloseRequested;
        }


        /// <summary>
        /// Builds the free text dialog for the given annotation and subscribes to its OK and Cancel
        /// buttons.
        /// </summary>
        private void CreateFreeTextDialog(FreeTextAnnotation freeTextAnnotation)
        {
            freeTextDialog = new FreeTextDialog(freeTextAnnotation);
            freeTextDialog.CancelClicked += FreeTextDialog_CancelClicked;
            freeTextDialog.OkClicked += FreeTextDialog_OkClicked;
        }

        /// <summary>
        /// Applies the dialog's text to the freeText field, not to the dialog's annotation
        /// argument. The annotation view is refreshed in whichever layout is active, and the
        /// annotation is no longer marked newly added.
        /// </summary>
        private void FreeTextDialog_OkClicked(object sender, string e)
        {
            if (freeText != null && DocumentView != null)
            {
                freeText.SetText(e);

                if (PageLayoutMode == Syncfusion.Maui.PdfViewer.PageLayoutMode.Continuous)
                    DocumentView?.UpdateAnnotationView(freeText, nameof(FreeTextAnnotation.Text));
                else
                    SinglePageViewContainer?.UpdateAnnotationView(freeText, nameof(FreeTextAnnotation.Text));
                freeText.IsNewlyAdded = false;
            }

            // The disappearing event is raised before the dialog closes. The mode then returns to
            // None only if it was still FreeText, and the previous toolbar is hidden only when the
            // mode ends up None.
            OnFreeTextModalViewDisappearing(EventArgs.Empty);
            CloseDialog(freeTextDialog);
            if(AnnotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.FreeText)                
                AnnotationMode = Syncfusion.Maui.PdfViewer.AnnotationMode.None;
            if (previousToolbar != null && AnnotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.None)
                previousToolbar.IsVisible = false;
        }

        /// <summary>
        /// Cancel keeps the annotation's text unchanged and clears only its newly-added flag.
        /// Unlike OK, it leaves the previous toolbar as it is.
        /// </summary>
        private void FreeTextDialog_CancelClicked(object sender, EventArgs e)
        {
            if (freeText != null)
                freeText.IsNewlyAdded = false;
            OnFreeTextModalViewDisappearing(EventArgs.Empty);
            CloseDialog(freeTextDialog);
            if (AnnotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.FreeText)
                AnnotationMode = Syncfusion.Maui.PdfViewer.AnnotationMode.None;
        }

        /// <summary>
        /// The dialog is reset before it closes, so its next use starts empty. Leaving StickyNote
        /// mode also hides the previous toolbar.
        /// </summary>
        private void StickyNoteDialog_StickNoteTextSubmitted(object sender, EventArgs e)
        {
            this.StickyNoteDialog?.Reset();
            CloseDialog(this.StickyNoteDialog, false);
            if (AnnotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.StickyNote)
                AnnotationMode = Syncfusion.Maui.PdfViewer.AnnotationMode.None;
            if (previousToolbar != null && AnnotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.None)
                previousToolbar.IsVisible = false;
        }

        /// <summary>
        /// Closing without submitting exits StickyNote mode but neither resets the dialog nor hides
        /// the previous toolbar.
        /// </summary>
        private void StickyNoteDialog_CloseRequested(object sender, EventArgs e)
        {
            CloseDialog(this.StickyNoteDialog, false);
            if (AnnotationMode == Syncfusion.Maui.PdfViewer.AnnotationMode.StickyNote)
                AnnotationMode = Syncfusion.Maui.PdfViewer.AnnotationMode.None;
        }

        /// <summary>
        /// Builds the hyperlink dialog with default theme settings and styled buttons, and wires
        /// its close request.
        /// </summary>
        private void CreateHyperlinkDialog()
        {
            hyperlinkDialog = new HyperlinkDialog();
            hyperlinkDialog.HyperlinkSettings = new HyperlinkThemeSettings(); 
            hyperlinkDialog.ApplyStyleForButtons();
            hyperlinkDialog.CloseRequested += HyperlinkDialog_CloseRequested;
        }

        private void HyperlinkDialog_CloseRequested(object sender, EventArgs e)
        {
            CloseDialog(hyperlinkDialog);
        }

        /// <summary>
        /// The message dialog is created on first use and reused afterwards, with its title and
        /// message replaced before it is shown.
        /// </summary>
        private void ShowMessageDialog(string title, string message)
        {
            if (messageDialog == null)
                CreateMessageDialog();
            messageDialog?.SetContent(title, message);
            ShowDialog(messageDialog);
        }

        /// <summary>
        /// The page-navigation error dialog is created on first use, like the message dialog, and
        /// its content is replaced each time it is shown.
        /// </summary>
        internal void ShowPageNagivationErrorDialog(string title, string message)
        {
            if (pageNavigationErrorMessage == null)
                CreatePageNavigationErrorDialog();
            pageNavigationErrorMessage?.SetContent(title, message);
            ShowDialog(pageNavigationErrorMessage);
        }

        /// <summary>
        /// Only sticky note annotations open the dialog; any other annotation or null does nothing.
        /// Handlers of the appearing event can set Cancel to stop the dialog from opening, after it
        /// has already been loaded with the note.
        /// </summary>
        private void ShowStickyNoteDialog(Annotation? annotation, bool isKeyboardInvoked = false, bool isEditText = false)
        {
            if (annotation is StickyNoteAnnotation stickyNote)
            {
                if (this.StickyNoteDialog == null)
                    CreateStickyNoteDialog();
                this.StickyNoteDialog?.SetAnnotationAndStickyText(stickyNote);
                AnnotationModalViewAppearingEventArgs eventArgs = new AnnotationModalViewAppearingEventArgs(stickyNote);
                OnStickyNoteModalViewAppearing(eventArgs);
                if (!eventArgs.Cancel)
                {
                    ShowDialog(this.StickyNoteDialog);
                }
            }
        }

        /// <summary>
        /// Repositions the sticky note dialog after a zoom, but only while a sticky note is
        /// focused.
        /// </summary>
        internal void PositionStickyNoteOnZoom()
        {
            if (focusedStickyNote != null)
                UpdateStickyNoteDialogPosition(focusedStickyNote);
        }
    }
}
