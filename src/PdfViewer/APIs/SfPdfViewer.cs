using System.Collections.ObjectModel;
using Syncfusion.Maui.Buttons;
using Microsoft.Maui.Layouts;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Themes;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf;
using System.Collections.Generic;
using System;
using Syncfusion.Maui.Toolbar;
using System.IO.Compression;
using System.Net.Http;
using Microsoft.Maui;
using Syncfusion.Pdf.Security;
using Colors = Microsoft.Maui.Graphics.Colors;
using Microsoft.Maui.Dispatching;
using System.Linq;
#if ANDROID
#endif
#if IOS
using Foundation;
using UIKit;
using Syncfusion.Maui.PdfViewer.Platforms.iOS;
#endif
using System.Runtime.CompilerServices;
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// The <see cref="SfPdfViewer"/> is a powerful PDF viewer that allows you to view, navigate, annotate, and process PDF documents.
    /// It can load PDF documents from various sources including files, streams, or URLs, and supports advanced feature like
    /// document outline navigation, text search, annotation.
    /// </summary>
    /// <example>
    /// To add PdfViewer programmatically, follow the code example below:
    /// <code>
    /// <![CDATA[
    /// SfPdfViewer pdfViewer = new SfPdfViewer();
    /// pdfViewer.DocumentSource = "https://example.com/document.pdf";
    /// this.Content = pdfViewer;
    /// ]]>
    /// </code>
    /// </example>
    public partial class SfPdfViewer : SfView, ITouchListener, IThemeElement
    {
#if WINDOWS
        internal bool isControlPrintViewed = false;
#endif

        #region Internal Methods 

        /// <summary>
        /// Called when the PDF document loading is completed.
        /// </summary>
        /// <param name="e">The <see cref="DocumentLoadedEventArgs"/> containing the loaded document.</param>
        internal void OnDocumentLoaded(DocumentLoadedEventArgs e)
        {
            // Clears all loaded password event arguments from _loadedPasswordEventArgs.
            UnloadPasswordEventArgs();

            // Initializes the Single Page View mode if the current layout mode is set to SinglePage page.
            if (m_viewportManager != null && ScrollView != null)
            {
                if (PageLayoutMode == PageLayoutMode.Single)
                {
                    if (m_pageLayoutModeRequest == PageLayoutMode.Single || SinglePageViewContainer == null)
                    {
                        SwitchToSinglePageViewMode();
                        m_pageLayoutModeRequest = PageLayoutMode.Continuous;
                    }
                    else
                        SinglePageViewContainer?.Intialize(m_viewportManager.CurrentPageNumber, false);
                    if (SinglePageScrollHeadView != null)
                    {
                        SinglePageScrollHeadView?.ChangeScrollHeadX();
                        SinglePageScrollHeadView?.CanShow(ShowScrollHead);
                    }
                }

                if (!m_goToPageRequest.HasValue && !m_scrollToRequest.HasValue)
                {
                    m_viewportManager.UpdateScrollData(0, 0, ScrollView.ViewportWidth, ScrollView.ViewportHeight,
                        false, false);
                }
                else
                {
                    m_goToPageRequest = null;
                    m_scrollToRequest = null;
                }
            }

            ScrollHeadView?.CanShow(ShowScrollHead);

            // Enables the top toolbar icons and hides the undo and redo icons.
            TopToolbarMobile?.EnableTopToolbarIcons();
            if (TopToolbarMobile?.UndoView?.View != null) TopToolbarMobile.UndoView.View.IsVisible = false;
            if (TopToolbarMobile?.RedoView?.View != null) TopToolbarMobile.RedoView.View.IsVisible = false;

            // Enables the bottom toolbar icons.
            BottomToolbarViewMobile?.EnableBottomToolbarIcons();

            // Initalizes the page count and page number.
            PageCountLabelView = new PageCountLabelView();
            Children.Add(PageCountLabelView);
            PageCountLabelView.SetPageCountLabelText(PageCount);
            PageCountLabelView.SetPageNumberLabelText(PageNumber);
            PageCountLabelView.IsVisible = false;

            // Hides the slider toolbar.
            if (SliderToolbarViewMobile?.FixedToolbarView != null)
                SliderToolbarViewMobile.FixedToolbarView.IsVisible = false;

            // Hides the color toolbar.
            if (ColorToolbarViewMobile != null)
            {
                ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
            }

            // Enables the annotation mode to None
            AnnotationMode = AnnotationMode.None;

            // Hides the busy indicator.
            LoadingIndicator?.CanShowBusy(false);

            // Checks whether document loading has been cancelled.
            if (m_cancellationTokenSource == null || !m_cancellationTokenSource.IsCancellationRequested)
            {
                if (m_documentManager?.LoadedDocument != null)
                    PopulateDocumentOutline(m_documentManager.LoadedDocument.Bookmarks);
                // Occurs when document has been completed.
                DocumentLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                Unload();
                NotifyDocumentLoadingFailed(null, "Document loading has been cancelled");
            }

            AdjustZoomForZoomMode(ZoomMode);
        }

        /// <summary>
        /// Call when clicked on redo and undo down button.
        /// </summary>
        private void UpdateUndoRedoButtons()
        {
            if (modificationMade)
            {
                if (TopToolbarMobile?.UndoView?.View != null && TopToolbarMobile?.RedoView?.View != null && TopToolbarMobile?.Name != null)
                {
                    DispatcherUtils.Dispatch(this, () =>
                    {
                        var undoItem = Toolbars.GetByName(TopToolbarMobile.Name)?.Items?.GetByName("Undo");
                        if (undoItem != null)
                        {
                            if (undoItem.IsVisible)
                            {
                                TopToolbarMobile.UndoView.View.IsVisible = true;
                            }
                            TopToolbarMobile.UndoView.View.IsEnabled = true;
                        }

                        var redoItem = Toolbars.GetByName(TopToolbarMobile.Name)?.Items?.GetByName("Redo");
                        if (redoItem != null)
                        {
                            if (redoItem.IsVisible)
                            {
                                TopToolbarMobile.RedoView.View.IsVisible = true;
                            }
                            TopToolbarMobile.RedoView.View.IsEnabled = false;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Invokes when the ViewModeListView dialog is closed.
        /// </summary>
        internal void CloseViewModeListViewDesktop()
        {
            if (ViewModeOptionsDesktop != null) ViewModeOptionsDesktop.IsVisible = false;
        }

        /// <summary>
        /// Invokes when the PageSizeListView dialog is closed.
        /// </summary>
        internal void ClosePageSizeListView()
        {
            if (PageSizeListView != null)
                PageSizeListView.IsVisible = false;
        }

        /// <summary>
        /// Invokes when the FontSizeListView dialog is closed.
        /// </summary>
        internal void CloseFontSizeListView()
        {
            if (FontSizeListView != null)
            {
                FontSizeListView.IsVisible = false;
            }
        }

        /// <summary>
        /// Invokes when the StickyNoteIconListView dialog is closed.
        /// </summary>
        internal void CloseStickyNoteIconsListViewDesktop()
        {
            if (StickyNoteIconListView != null)
                StickyNoteIconListView.IsVisible = false;
        }

        /// <summary>
        /// Invokes when the ColorPalette dialog is closed.
        /// </summary>
        internal void CloseColorPalette()
        {
            if (ColorPalette != null)
                ColorPalette.IsVisible = false;
        }

        /// <summary>
        /// Invokes when the OpacityPalette dialog is closed.
        /// </summary>
        internal void CloseOpacityPalette()
        {
            if (OpacityPalette != null)
                OpacityPalette.IsVisible = false;
        }

        /// <summary>
        /// Invokes when the FreeTextColorPalette dialog is closed.
        /// </summary>
        internal void CloseFreeTextColorPalette()
        {
            if (FreeTextColorPalette != null)
                FreeTextColorPalette.IsVisible = false;
        }

        /// <summary>
        /// Invokes when the ThicknessPalette dialog is closed.
        /// </summary>
        internal void CloseThicknessPalette()
        {
            if (ThicknessPalette != null)
                ThicknessPalette.IsVisible = false;
        }

        /// <summary>
        /// Invokes when the StrokeAndFillColorPalette dialog is closed.
        /// </summary>
        internal void CloseStrokeAndFillColorPalette()
        {
            if (StrokeAndFillColorPalette != null)
                StrokeAndFillColorPalette.IsVisible = false;
        }

        /// <summary>
        /// Invokes when the TextMarkupAnnotationListView dialog is closed.
        /// </summary>
        internal void HideTextMarkupAnnotationDialog()
        {
            if (TextMarkupAnnotationListView != null)
                TextMarkupAnnotationListView.IsVisible = false;
        }

        /// <summary>
        /// Invokes when the ShapeAnnotationListView dialog is closed.
        /// </summary>
        internal void HideShapeAnnotationDialog()
        {
            if (ShapeAnnotationListView != null)
                ShapeAnnotationListView.IsVisible = false;
        }

        /// <summary>
        /// Closes the search dialog.
        /// </summary>
        internal void CloseSearchDialog(bool e = false)
        {
            if (e)
            {
                if (annotationsLoader != null && !annotationsLoader.IsSearchStarted)
                    SearchDialog?.Close();
            }
            else
                SearchDialog?.Close();
        }

        /// <summary>
        /// Invokes when the PageCountLabelView is shown.
        /// </summary>
        internal void ShowPageCountLabelView()
        {
            if (PageCountLabelView != null)
                PageCountLabelView.IsVisible = true;
        }

        /// <summary>
        /// Invokes when the PageCountLabelView is hidden.
        /// </summary>
        internal void HidePageCountLabelView()
        {
            if (PageCountLabelView != null)
                PageCountLabelView.IsVisible = false;
        }

        /// <summary>
        /// Invokes when the stamp dialogs like standard stamp ,dynamic stamp and more options doalogs are closed.
        /// </summary>
        internal void CloseStampDialogs()
        {
            if (CustomStampViewDialog != null)
                CustomStampViewDialog.IsVisible = false;
            if (StampContextMenu != null)
                StampContextMenu.IsVisible = false;

            if (StandardStampListView != null)
                StandardStampListView.IsVisible = false;

            if (CustomStampListView != null)
                CustomStampListView.IsVisible = false;

            if (StampMoreOptionLayoutViewDesktop != null)
                StampMoreOptionLayoutViewDesktop.IsVisible = false;
        }

        /// <summary>
        /// Handles the <see cref="PasswordRequested"/> event, which is raised
        /// when a password-protected PDF document is being loaded in the viewer.
        /// This method takes care of unloading the current document, dispatching the password request event,
        /// and handling the result to continue or stop the document loading process.
        /// </summary>
        /// <param name="sender">The source of the event, typically the object that initiated the document load.</param>
        /// <param name="e">The <see cref="PasswordRequestedEventArgs"/> instance containing the event data,
        /// including the document source and password information.</param>
        /// <remarks>
        /// If <paramref name="e"/> is <c>null</c>, the method performs cleanup and unloading only.
        /// If <see cref="PasswordRequestedEventArgs.Handled"/> is <c>false</c>, it falls back to showing the password dialog.
        /// If a password is provided by the user, the document load proceeds; otherwise, the load is aborted safely.
        /// </remarks>
        private void OnPasswordRequested(object sender, PasswordRequestedEventArgs e)
        {
            // Unloads the loaded document.
            Unload();

            // Hides the busy indicator.
            LoadingIndicator?.CanShowBusy(false);

            // Raises the PasswordRequested event.
            PasswordRequested?.Invoke(this, e);

            m_passwordRequestedEventArgs = e;
            if (e == null) { return; }

            // Mark the document loading is completed.
            if (m_documentManager != null)
                m_documentManager.IsLoadingInProgress = false;

            if (!e.Handled)
            {
                // Shows the InPutBoxDialog to the user
                DispatcherUtils.Dispatch(this, ShowPasswordDialog);
            }
            else
            {
                // Reloads the document with the provided password.
                if (!string.IsNullOrEmpty(e.Password))
                {
                    LoadDocumentAsync(e.DocumentSource, e.Password, flattenOptions);
                }
            }
        }

        /// <summary>
        /// Handles the event that is raised when the document loading process is completed.
        /// This method sets the total page count, adjusts the document size, and updates the view accordingly.
        /// </summary>
        /// <param name="sender">The source of the event, typically the object that triggered the document loading completion.</param>
        /// <param name="e">The <see cref="DocumentLoadedEventArgs"/> instance containing the event data, including document dimensions.</param>
        /// <remarks>
        /// If <paramref name="e"/> is <c>null</c>, the method exits early without performing any actions.
        /// The <see cref="DocumentLoaded"/> event is raised after resizing the view and handling any preloaded document tasks.
        /// </remarks>
        private void OnDocumentLoadingCompleted(object sender, DocumentLoadedEventArgs e)
        {
            if (e == null) { return; }

            if (m_viewportManager != null && m_documentManager != null)
            {
                m_viewportManager.PageCount = e.TotalPagesParsed;
                if (m_viewportManager.PagesBoundsInfo == null)
                    m_viewportManager.PagesBoundsInfo = m_documentManager.PagesBoundsInfo;

                DispatcherUtils.Dispatch(this, () =>
                {
                    // Updating the document size after the document loaded.
                    DocumentView?.SizeTo(e.DocumentWidth, e.DocumentHeight);
                    ScrollView?.UpdateContentSize(e.DocumentWidth, e.DocumentHeight);
                    UpdateExtentDimensions();

                    m_isDocumentLoaded = true;

                    // Execute all preload requests.
                    ExecutePreloadRequests();

                    // Added loaded custom bookmarks.
                    annotationsLoader?.GetLoadedCustomBookmarks();

                    // Sets tool-tip items for top and bottom toolbars.
                    PrimaryToolbarToolTipSetting();

                    OnDocumentLoaded(e);

                    // Populate the outline view.
                    if (m_documentManager.LoadedDocument != null && OutlineView != null)
                    {
                        OutlineView.PopulateInitialBookmarks(m_documentManager.LoadedDocument.Bookmarks);
                        OutlineView.PopulateCustomBookmarks();
                    }

                    // Clear backup inputs.
                    ClearBackupLoadInputs();

                });
            }

            AdjustZoomForZoomMode(ZoomMode);

            // If a new document is loaded, this flag is set to false to indicate
            // that the current document is not being freshly loaded.
            m_newDocumentLoad = false;
        }

        /// <summary>
        /// Sets the localized tool-tip texts for the items of the desktop top toolbar.
        /// </summary>
        private void PrimaryToolbarToolTipSetting()
        {
            var items = TopToolbarDesktop?.Items?.toolbarItems;
            if (items != null)
            {
                foreach (var item in items)
                {
                    if (item != null && item.View != null)
                    {
                        if (item.Name == "Undo")
                        {
                            string undoText = SfPdfViewerResources.GetLocalizedString("Undo") ?? "Undo";
                            ToolTipProperties.SetText(item.View, undoText);
                        }
                        else if (item.Name == "Redo")
                        {
                            string redoText = SfPdfViewerResources.GetLocalizedString("Redo") ?? "Redo";
                            ToolTipProperties.SetText(item.View, redoText);
                        }
                        else if (item.Name == "Previous page")
                        {
                            string previousPageText = SfPdfViewerResources.GetLocalizedString("PreviousPage") ?? "Previous page";
                            ToolTipProperties.SetText(item.View, previousPageText);
                        }
                        else if (item.Name == "Next page")
                        {
                            string nextPageText = SfPdfViewerResources.GetLocalizedString("NextPage") ?? "Next page";
                            ToolTipProperties.SetText(item.View, nextPageText);
                        }
                        else if (item.Name == "Page number entry")
                        {
                            string pageNumberEntryText = SfPdfViewerResources.GetLocalizedString("PageNumberEntry") ?? "Page number entry";
                            ToolTipProperties.SetText(item.View, pageNumberEntryText);
                        }
                        else if (item.Name == "Page count")
                        {
                            string pageCountText = SfPdfViewerResources.GetLocalizedString("PageCount") ?? "Page count";
                            ToolTipProperties.SetText(item.View, pageCountText);
                        }
                        else if (item.Name == "Zoom mode")
                        {
                            string zoomModeText = SfPdfViewerResources.GetLocalizedString("ZoomMode") ?? "Zoom mode";
                            ToolTipProperties.SetText(item.View, zoomModeText);
                        }
                        else if (item.Name == "Annotations")
                        {
                            string annotationsText = SfPdfViewerResources.GetLocalizedString("Annotations") ?? "Annotations";
                            ToolTipProperties.SetText(item.View, annotationsText);
                        }
                        else if (item.Name == "Print")
                        {
                            string printText = SfPdfViewerResources.GetLocalizedString("Print") ?? "Print";
                            ToolTipProperties.SetText(item.View, printText);
                        }
                        else if (item.Name == "Outline")
                        {
                            string outlineText = SfPdfViewerResources.GetLocalizedString("Outline") ?? "Outline";
                            ToolTipProperties.SetText(item.View, outlineText);
                        }
                        else if (item.Name == "Search")
                        {
                            string searchText = SfPdfViewerResources.GetLocalizedString("Search") ?? "Search";
                            ToolTipProperties.SetText(item.View, searchText);
                        }
                        else if (item.Name == "Page layout mode")
                        {
                            string pageLayoutModeText = SfPdfViewerResources.GetLocalizedString("PageLayoutMode") ?? "Page layout mode";
                            ToolTipProperties.SetText(item.View, pageLayoutModeText);
                        }
                    }
                }
            }
        }

        void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
        {
            SetDynamicResource(ControlBackgroundColorProperty, "SfPdfViewerControlBackgroundColor");
            SetDynamicResource(ToolbarDesktopBackgroundColorProperty, "SfPdfViewerToolbarBackgroundColor");
            SetDynamicResource(ToolbarDesktopTextColorProperty, "SfPdfViewerToolbarTextColor");
            SetDynamicResource(PrimaryToolbarViewDesktopEntryViewBackgroundColorProperty, "SfPdfViewerPageNumberEntryViewBackgroundColor");
            SetDynamicResource(PrimaryToolbarViewDesktopEntryViewTextColorProperty, "SfPdfViewerPageNumberEntryViewTextColor");
            SetDynamicResource(PrimaryToolbarViewDesktopEntryViewFocusedColorProperty, "SfPdfViewerPageNumberEntryViewFocusedStrokeColor");
            SetDynamicResource(PrimaryToolbarViewDesktopEntryViewUnFocusedColorProperty, "SfPdfViewerPageNumberEntryViewUnFocusedStrokeColor");
            SetDynamicResource(PrimaryToolbarViewDesktopSeparatorColorProperty, "SfPdfViewerSeparatorColor");
            SetDynamicResource(StampContextMenuSeparatorColorProperty, "SfPdfViewerSeparatorColor");
            SetDynamicResource(PrimaryToolbarViewEntryViewStrokeColorProperty, "SfPdfViewerPageNumberEntryViewUnFocusedStrokeColor");
            SetDynamicResource(DesktopToolbarStrokeSliderActiveFillColorProperty, "SfPdfViewerSliderTrackStyleActiveFillColor");
            SetDynamicResource(DesktopToolbarStrokeSliderInActiveFillColorProperty, "SfPdfViewerSliderTrackStyleInActiveFillColor");
            SetDynamicResource(DesktopToolbarStrokeSliderThumbStyleColorProperty, "SfPdfViewerSliderThumbStyleColor");
            SetDynamicResource(DesktopToolbarStrokeSliderThumbOverlayStyleColorProperty, "SfPdfViewerSliderThumbOverlayStyleColor");
            SetDynamicResource(DesktopToolbarIconIsPressedColorProperty, "SfPdfViewerToolbarIconIsPressedColor");
            SetDynamicResource(DesktopToolbarIconIsHoveredColorProperty, "SfPdfViewerToolbarIconIsHoveredColor");
            SetDynamicResource(StampContextMenuBackgroundColorProperty, "SfPdfViewerStampContextMenuBackgroundColor");
            SetDynamicResource(StampContextMenuIsPressedColorProperty, "SfPdfViewerStampContextMenuItemIsPressedColor");
            SetDynamicResource(StampContextMenuIsHoveredColorProperty, "SfPdfViewerStampContextMenuItemIsHoveredColor");
            SetDynamicResource(MobileToolbarIconIsPressedColorProperty, "SfPdfViewerToolbarIconIsPressedColor");
            SetDynamicResource(MobileToolbarIconIsHoveredColorProperty, "SfPdfViewerToolbarIconIsHoveredColor");
            SetDynamicResource(MobileToolbarBackgroundColorProperty, "SfPdfViewerToolbarBackgroundColor");
            SetDynamicResource(MobileToolbarTextColorProperty, "SfPdfViewerToolbarTextColor");
            SetDynamicResource(MobileToolbarSliderActiveFillColorProperty, "SfPdfViewerSliderTrackStyleActiveFillColor");
            SetDynamicResource(MobileToolbarSliderInActiveFillColorProperty, "SfPdfViewerSliderTrackStyleInActiveFillColor");
            SetDynamicResource(MobileToolbarSliderThumbStyleColorProperty, "SfPdfViewerSliderThumbStyleColor");
            SetDynamicResource(PageLayoutModeSelectionColorProperty, "SfPdfViewerPageLayoutModeSelectionColor");
            SetDynamicResource(MobileSearchBusyIndicatorColorProperty, "SfPdfViewerSearchDialogSearchBusyIndicatorColor");
            SetDynamicResource(MobileSeparatorColorProperty, "SfPdfViewerSeparatorColor");
            SetDynamicResource(ToastBackgroundColorProperty, "SfPdfViewerToastBackgroundColor");
            SetDynamicResource(ToastTextColorProperty, "SfPdfViewerToastTextColor");
            SetDynamicResource(ScrollableIndicatorColorProperty, "SfPdfViewerScrollableIndicatorColor");
            SetDynamicResource(ToolbarBorderColorProperty, "SfPdfViewerSeparatorColor");
        }

        void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// Updates the Extent Height and Extent Width based on the ScrollView's ExtentSize.
        /// </summary>
        private void UpdateExtentDimensions()
        {
            if (ScrollView != null && ScrollView.ExtentSize.HasValue)
            {
                ExtentWidth = Math.Floor(ScrollView.ExtentSize.Value.Width);
                ExtentHeight = Math.Floor(ScrollView.ExtentSize.Value.Height);
            }
        }

        /// <summary>
        /// Raises the <see cref="DocumentLoadFailed"/> event and handles the fallback flow when the event is not explicitly handled.
        /// This method is invoked when document loading fails, providing an opportunity for consumers
        /// to handle the failure, otherwise the default failure flow is executed.
        /// </summary>
        /// <param name="e">
        /// The <see cref="DocumentLoadFailedEventArgs"/> instance containing event data about the document loading failure.
        /// </param>
        /// <remarks>
        /// If the event is not handled (i.e., <see cref="DocumentLoadFailedEventArgs.Handled"/> is <c>false</c>),
        /// the method attempts to dispatch a fallback routine (e.g., showing a dialog or executing failure logic).
        /// </remarks>
        private void InvokeDocumentLoadFailed(DocumentLoadFailedEventArgs e)
        {
            DocumentLoadFailed?.Invoke(this, e);

            if (e != null && !e.Handled)
            {
                DispatcherUtils.Dispatch(this, ExecutePasswordFailureBuiltInCode);
            }
        }

        /// <summary>
        /// Invokes PopulateDocumentOutline
        /// </summary>
        internal void PopulateDocumentOutline(PdfBookmarkBase pdfBookmarkBase)
        {
            documentOutline = new ObservableCollection<OutlineElement>();
            for (int i = 0; i < pdfBookmarkBase.Count; i++)
            {
                Syncfusion.Pdf.Interactive.PdfBookmark bookmark = pdfBookmarkBase[i];
                OutlineElement element = new OutlineElement(bookmark);
                documentOutline?.Add(element);
            }
        }
        #endregion

        #region FormFiled

        /// <summary>
        /// Occurs when any dialog is open or closed.
        /// </summary>
        /// <param name="isOpen">A boolean indicating whether the dialog is open or closed.</param>
        private void OnDialogVisibilityChange(bool isOpen)
        {
            // Set state of any dialog is open or not, to handle accessibility.
            DialogBase.IsAnyDialogOpen = isOpen;
            if (DocumentView != null) AutomationProperties.SetIsInAccessibleTree(DocumentView, !isOpen);

            UnfocusFormFields();
        }

        /// <summary>
        /// Displays the specified dialog by adding it to the control's children collection.
        /// </summary>
        /// <param name="dialog">The dialog instance to display.</param>
        /// <remarks>
        /// If the provided <paramref name="dialog"/> is not <c>null</c>, this method adds it to the control's children,
        /// effectively making it the active modal dialog.
        /// </remarks>
        internal void ShowDialog(DialogBase dialog)
        {
            if (dialog != null && !dialog.IsOpen)
            {
                OnDialogVisibilityChange(true);
                Children.Add(dialog);
            }
        }

        /// <summary>
        /// Displays the specified dialog by adding it to the control's children collection.
        /// </summary>
        /// <param name="e">The <see cref="ComboBoxFormFieldListDialog"/> instance to display.</param>
        /// <remarks>
        /// If the provided <paramref name="e"/> is not <c>null</c>, this method adds it to the control's children,
        /// effectively making it the active modal dialog.
        /// </remarks>
        private void ShowDialog(ComboBoxFormFieldListDialog e)
        {
            if (e != null)
            {
                OnDialogVisibilityChange(true);
                ScrollViewGridMobile?.Children.Add(e);
            }
        }

        /// <summary>
        /// Displays the specified dialog by adding it to the control's children collection.
        /// </summary>
        /// <param name="e">The <see cref="ListBoxFormFieldListDialog"/> instance to display.</param>
        /// <remarks>
        /// If the provided <paramref name="e"/> is not <c>null</c>, this method adds it to the control's children,
        /// effectively making it the active modal dialog.
        /// </remarks>
        private void ShowDialog(ListBoxFormFieldListDialog e)
        {
            if (e != null)
            {
                OnDialogVisibilityChange(true);
                ScrollViewGridMobile?.Children.Add(e);
            }
        }

        /// <summary>
        /// Displays the specified dialog by adding it to the control's children collection.
        /// </summary>
        /// <param name="e">The <see cref="StickyNoteDialog"/> instance to display.</param>
        /// <remarks>
        /// If the provided <paramref name="e"/> is not <c>null</c>, this method adds it to the control's children,
        /// effectively making it the active modal dialog.
        /// </remarks>
        private void ShowDialog(StickyNoteDialog e)
        {
            if (e != null && !e.IsOpen)
            {
                OnDialogVisibilityChange(true);
                Children.Add(e);
            }
        }

        /// <summary>
        /// Closes the specified dialog by removing it from the control's children collection.
        /// </summary>
        /// <param name="e">
        /// The <see cref="DialogBase"/> instance representing the dialog to close.
        /// </param>
        /// <remarks>
        /// If the provided <paramref name="e"/> is not <c>null</c> and is currently visible, the method removes it
        /// from the control's <see cref="VisualElement.Children"/> collection on the UI thread 
        /// via <see cref="DispatcherUtils.Dispatch"/>, ensuring safe UI updates.
        /// </remarks>
        internal void CloseDialog(DialogBase e)
        {
            DialogBase dialog = e;

            DispatcherUtils.Dispatch(this, () =>
            {
                if (dialog != null && dialog.IsOpen)
                {
                    Children.Remove(dialog);
                    OnDialogVisibilityChange(false);
                }
            });
        }

        /// <summary>
        /// Closes the specified dialog by removing it from the control's children collection.
        /// </summary>
        /// <param name="e">
        /// The <see cref="ComboBoxFormFieldListDialog"/> instance representing the dialog to close.
        /// </param>
        /// <remarks>
        /// If the provided <paramref name="e"/> is not <c>null</c> and is currently visible, the method removes it
        /// from the control's <see cref="VisualElement.Children"/> collection on the UI thread 
        /// via <see cref="DispatcherUtils.Dispatch"/>, ensuring safe UI updates.
        /// </remarks>
        private void CloseDialog(ComboBoxFormFieldListDialog e)
        {
            var dialog = e;

            DispatcherUtils.Dispatch(this, () =>
            {
                if (dialog != null)
                {
                    ScrollViewGridMobile?.Children.Remove(dialog);
                    OnDialogVisibilityChange(false);
                }
            });
        }

        /// <summary>
        /// Closes the specified dialog by removing it from the control's children collection.
        /// </summary>
        /// <param name="e">
        /// The <see cref="ListBoxFormFieldListDialog"/> instance representing the dialog to close.
        /// </param>
        /// <remarks>
        /// If the provided <paramref name="e"/> is not <c>null</c> and is currently visible, the method removes it
        /// from the control's <see cref="VisualElement.Children"/> collection on the UI thread 
        /// via <see cref="DispatcherUtils.Dispatch"/>, ensuring safe UI updates.
        /// </remarks>
        private void CloseDialog(ListBoxFormFieldListDialog e)
        {
            var dialog = e;

            DispatcherUtils.Dispatch(this, () =>
            {
                if (dialog != null)
                {
                    ScrollViewGridMobile?.Children.Remove(dialog);
                    OnDialogVisibilityChange(false);
                }
            });
        }

        /// <summary>
        /// Closes the specified <see cref="StickyNoteDialog"/> by removing it from the control's children collection.
        /// </summary>
        /// <param name="e">
        /// The <see cref="StickyNoteDialog"/> instance representing the dialog to close.
        /// </param>
        /// <remarks>
        /// If the provided <paramref name="e"/> is not <c>null</c> and is currently visible,
        /// the method performs the following:
        /// <list type="bullet">
        /// <item><description>Triggers <c>OnStickyNoteModalViewDisappearing</c> event handling.</description></item>
        /// <item><description>Removes the dialog from the control's <see cref="VisualElement.Children"/> collection.</description></item>
        /// <item><description>Executes UI update logic on the main thread via <see cref="DispatcherUtils.Dispatch"/>.</description></item>
        /// </list>
        /// </remarks>
        private void CloseDialog(StickyNoteDialog e, bool isCalledByDeselectAnnotation = false)
        {
            StickyNoteDialog dialog = e;

            focusedStickyNote?.Unfocus();

            focusedStickyNote = null;

            if (!isCalledByDeselectAnnotation && SelectedAnnotation != null)
                DeselectAnnotation(SelectedAnnotation);

            DispatcherUtils.Dispatch(this, () =>
            {
                if (dialog != null && dialog.IsOpen)
                {
                    OnStickyNoteModalViewDisappearing(EventArgs.Empty);
                    Children.Remove(dialog);
                    Children.Remove(dialog);

                    OnDialogVisibilityChange(false);
                }
            });
        }
        #endregion

        #region Message Dialog

        /// <summary>
        /// Creates and initializes the message dialog used for displaying messages to the user.
        /// This method sets up the dialog's settings, applies the button styles, and subscribes
        /// to the dialog's close event to handle any user interactions with the dialog.
        /// </summary>
        private void CreateMessageDialog()
        {
            // Create new instance for MessageDialog.
            this.messageDialog = new MessageDialog();
            this.messageDialog.MessageDialogSettings = new MessageDialogThemeSettings();
            this.messageDialog.ApplyStyleForButtons();
            this.messageDialog.CloseRequested += MessageDialog_CloseRequested;
        }

        /// <summary>
        /// Creates and initializes the page navigation error dialog used for displaying error messages
        /// related to page navigation issues in the PDF viewer.
        /// This method ensures the dialog is only created once (singleton pattern style),
        /// applies dialog settings, and subscribes to the dialog's close event
        /// to handle user interaction with the dialog.
        /// </summary>
        private void CreatePageNavigationErrorDialog()
        {
            if (pageNavigationErrorMessage == null)
            {
                // Initialize the page navigation error dialog.
                pageNavigationErrorMessage = new PageNavigationErrorDialog();
                pageNavigationErrorMessage.MessageDialogSettings = new MessageDialogThemeSettings();

                // Applies the button styles
                pageNavigationErrorMessage.ApplyStyleForButtons();

                // Subscribes the CloseRequested event.
                pageNavigationErrorMessage.CloseRequested += PageNavigationErrorMessageDialog_CloseRequested;
            }
        }

        #endregion

        #region FormField

        /// <summary>
        /// Creates a list box dialog for the specified ListBox form field.
        /// </summary>
        /// <param name="e">The ListBox form field for which to create the dialog.</param>
        private void CreateListBoxDialog(ListBoxFormField e)
        {
            if (ToolbarGridView != null)
            {
                listBoxFormFieldListDialog = new ListBoxFormFieldListDialog(e, Height, ToolbarGridView.RowDefinitions[0].Height.Value, ToolbarGridView.RowDefinitions[2].Height.Value);
                listBoxFormFieldListDialog.CloseRequested += ListBoxItemMobile_CloseRequested;
            }
        }

        /// <summary>
        /// Creates a Combo box dialog for the specified ComboBox form field.
        /// </summary>
        /// <param name="e">The ComboBox form field for which to create the dialog.</param>
        private void CreateComboBoxListDialog(ComboBoxFormField e)
        {
            if (ToolbarGridView != null)
            {
                comboBoxFormFieldListDialog = new ComboBoxFormFieldListDialog(e, Height, ToolbarGridView.RowDefinitions[0].Height.Value, ToolbarGridView.RowDefinitions[2].Height.Value);
                comboBoxFormFieldListDialog.CloseRequested += ComboBoxItemMobile_CloseRequested;
            }
        }
        #endregion

        #region Layout Mode

        /// <summary>
        /// Method for switching from SinglePage page layout to Continuous page layout.
        /// </summary>
        internal void SwitchToContinousPageViewMode()
        {
            if (m_viewportManager != null && DocumentView != null)
            {
                m_viewportManager.IsSinglePageView = false;
                ZoomMode zoomMode = ZoomMode.Default;
                if (ZoomMode != ZoomMode.Default)
                    zoomMode = ZoomMode;
                m_viewportManager.UpdateZoomData(1.0f);

                ZoomFactor = m_viewportManager.ZoomFactor;
                m_viewportManager.CurrentPageNumber = PageNumber;

                if (ScrollView != null && ScrollView.ZoomFactor != ZoomFactor)
                    ZoomTo(ZoomFactor);
                m_textInfoManager?.ClearSelectionInfo();
                DocumentView.RemoveTextSelection();

                AddExistingScrollView();
                RenderCurrentPage();

                if (zoomMode != ZoomMode.Default)
                    ZoomMode = zoomMode;

                DocumentView?.WireSelectionEvents();
                SinglePageViewContainer?.UnwireSelectionAndTextSearchEvents();
                PreserveSearchedTextInContinousLayout();
            }
        }

        /// <summary>
        /// When layout changed from SinglePage page to Continuous , the existing scroll needs to be added.
        /// </summary>
        private void AddExistingScrollView()
        {
            if (SinglePageViewContainer != null && ScrollView != null && DocumentView != null)
            {
                ScrollViewGridMobile?.Children?.Remove(SinglePageViewContainer);
                ScrollViewGridMobile?.Children?.Add(ScrollView);

                UnLoadAndReloadScrollView();

                if (SinglePageScrollHeadView != null)
                    ScrollViewGridMobile?.Children?.Remove(SinglePageScrollHeadView);
                if (ScrollHeadView != null)
                    ScrollViewGridMobile?.Children?.Add(ScrollHeadView);
                ScrollHeadView?.CanShow(ShowScrollHead);
            }
        }

        /// <summary>
        /// This method Unloads the scroll view and re-load again, which helps to minimize the memory while switching layout.
        /// </summary>
        private void UnLoadAndReloadScrollView()
        {
            DocumentView?.Unload();

            var documentSize = new Microsoft.Maui.Graphics.Size();
            if (m_documentManager != null)
                documentSize = m_documentManager.GetDocumentSize();

            DispatcherUtils.Dispatch(this, () =>
            {
                DocumentView?.SizeTo(documentSize.Width, documentSize.Height);
                ScrollView?.UpdateContentSize(documentSize.Width, documentSize.Height);
                UpdateExtentDimensions();
            });
        }

        /// <summary>
        /// Replace the existing scroll view with SinglePage view, every pages will be rendered again.
        /// </summary>
        private void RenderCurrentPage()
        {
            if (m_viewportManager != null)
            {
                if (PageNumber == 0)
                    GoToPage(PageNumber + 1);
                else
                    GoToPage(PageNumber);
                if (ScrollView != null)
                    ScrollView.ScrollChanged += ScrollView.OnScrollChanged;
            }
        }

        /// <summary>
        /// Method to preserve the searched text while changing the layot from SinglePage page view to Continuous page view
        /// </summary>
        private void PreserveSearchedTextInContinousLayout()
        {
            if (m_textSearchManager != null)
            {
                DocumentView?.AssignTextSearchManager(m_textSearchManager);
                if (m_textSearchManager.SearchResults != null)
                {
                    DocumentView?.InvokeMatchingTextChanged();
                    for (var i = 0; i < DocumentView?.Children.Count; i++)
                    {
                        var childView = DocumentView.Children[i] as PdfPageView;
                        if (childView != null)
                        {
                            childView.InvokeContentRendered();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Triggers events for existing scroll views as they are no longer in use.
        /// </summary>
        private void TriggerEvents()
        {
            if (SinglePageViewContainer != null)
            {
                for (var i = 0; i < SinglePageViewContainer.Pages.Length; i++)
                {
                    var singlePageScrollView = SinglePageViewContainer.Pages[i];

                    if (singlePageScrollView != null)
                    {
                        if (singlePageScrollView.PresentedContent != null)
                        {
                            singlePageScrollView.PresentedContent.Tapped += OnScrollViewTapped;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For switching from continuous layout mode to SinglePage page layout.
        /// </summary>
        private void SwitchToSinglePageViewMode()
        {
            if (m_isControlLoaded && ScrollView != null && DocumentView != null && this.SinglePageViewContainer == null)
            {
                m_textInfoManager?.ClearSelectionInfo();
                DocumentView.RemoveTextSelection();

                AddSinglePageViewContainer();
                TriggerEvents();
                AddScrollHeadForSinglePageLayout();
                InitiateSinglePage();
                RequestPagesAndRenderContent();

                m_viewportManager?.UpdateZoomData(1.0f);
            }
            else if (SinglePageViewContainer != null && m_viewportManager != null)
            {
                m_viewportManager.IsSinglePageView = true;
                AddSinglePageViewContainer();
                AddScrollHeadForSinglePageLayout();
                RequestPagesAndRenderContent();
                m_viewportManager.UpdateZoomData(1.0f);
            }
            else
            {
                m_pageLayoutModeRequest = PageLayoutMode.Single;
            }

            SinglePageScrollHeadView?.ChangeScrollHeadX();
            DocumentView?.UnwireSelectionAndTextSearchEvents();
            SinglePageViewContainer?.WireSelectionEvents();
            PreserveSearchedTextInSinglePageLayout();
        }

        /// <summary>
        /// Render the SinglePage and Viewport managers initializes and pages will be rendered based on the zoomMode,bounds and zoomFactor asked for SinglePage page view.
        /// </summary>
        private void RequestPagesAndRenderContent()
        {
            if (m_viewportManager != null)
            {
                if (ScrollView != null)
                    m_viewportManager.UpdateScrollData(
                        0,
                        0,
                        ScrollView.ViewportWidth,
                        ScrollView.ViewportHeight,
                        false,
                        false);
                else
                    m_viewportManager.SetScrollDataForSinglePageView(0, 0);

                // Initializes the SinglePage page.
                SinglePageViewContainer?.Intialize(m_viewportManager.CurrentPageNumber, false);
            }
        }

        #endregion
    }
}
