using System.Collections.ObjectModel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Themes;
#if IOS || ANDROID || MACCATALYST || WINDOWS
#endif
using Syncfusion.Pdf.Parsing;
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// PdfViewer is a comprehensive viewer, facilitating the seamless viewing and interaction with PDF documents. It offers a customizable toolbar and multiple other properties to enhance your document viewing experience.
    /// </summary>
    public partial class SfPdfViewer : SfView, ITouchListener, IThemeElement
    {

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (m_textInfoManager == null)
                return;
            if (SearchToolbarViewMobile is SearchToolbar searchToolbar)
            {
                searchToolbar.HideSearchToolbar();
            }
            if (sender is TextInfoManager manager)
            {
                TextSelectionChangedEventArgs args = new TextSelectionChangedEventArgs(manager.SelectedText.ToString(), manager.CurrentSelectionPageNumber);

                if (TextSelectionChanged != null)
                {
                    var clientRectList = manager.SelectedTextLineBoundsInPixels;
                    if (clientRectList != null && clientRectList.Count > 0 && m_documentManager != null)
                    {
                        for (int i = 0; i < clientRectList.Count; i++)
                        {
                            args.SelectedTextLineBounds.Add(m_documentManager.ConvertClientPageRectToPdfPageRect(clientRectList[i], manager.CurrentSelectionPageNumber - 1));
                        }
                    }
                    TextSelectionChanged(this, args);
                }

                if (AnnotationMode == AnnotationMode.Highlight)
                {
                    AddTextMarkupAnnotation(TextMarkupAnnotationType.Highlight);
                    args.Handled = true;
                }
                else if (AnnotationMode == AnnotationMode.Underline)
                {
                    AddTextMarkupAnnotation(TextMarkupAnnotationType.Underline);
                    args.Handled = true;
                }
                else if (AnnotationMode == AnnotationMode.StrikeOut)
                {
                    AddTextMarkupAnnotation(TextMarkupAnnotationType.StrikeOut);
                    args.Handled = true;
                }
                else if (AnnotationMode == AnnotationMode.Squiggly)
                {
                    AddTextMarkupAnnotation(TextMarkupAnnotationType.Squiggly);
                    args.Handled = true;
                }
                if (PageLayoutMode.Equals(PageLayoutMode.Continuous))
                {
                    DocumentView?.SetFlowDirection(FlowDirection);
                    DocumentView?.ShowContextMenu(args);
                }
                else
                {
                    SinglePageViewContainer?.SetFlowDirection(this.FlowDirection);
                    SinglePageViewContainer?.ShowContextMenu(args);
                }
            }
        }

        /// <summary>
        /// Go to the first page in document.
        /// </summary>
        public void GoToFirstPage()
        {
            GoToPage(1);
            if (PageLayoutMode == PageLayoutMode.Single && SinglePageViewContainer != null)
            {
                SinglePageViewContainer.ResetZoomState(PageNumber);
            }
        }

        /// <summary>
        /// Go to the final page in document.
        /// </summary>
        public void GoToLastPage()
        {
            GoToPage(PageCount);
            if (PageLayoutMode == PageLayoutMode.Single && SinglePageViewContainer != null)
            {
                SinglePageViewContainer.ResetZoomState(PageNumber);
            }
        }

        /// <summary>
        /// Go to the previous page in document.
        /// </summary>
        public void GoToPreviousPage()
        {
            if (PageLayoutMode == PageLayoutMode.Continuous)
                GoToPage(PageNumber - 1);
            else if (PageLayoutMode == PageLayoutMode.Single)
                GoToPreviousPageInSinglePageViewMode();
        }


        /// <summary>
        /// Go to the next page in document.
        /// </summary>
        public void GoToNextPage()
        {
            if (PageLayoutMode == PageLayoutMode.Continuous)
                GoToPage(PageNumber + 1);
            else if (PageLayoutMode == PageLayoutMode.Single)
                GoToNextPageInSinglePageViewMode();
        }

        async void GoToNextPageInSinglePageViewMode()
        {
            if (SinglePageViewContainer != null)
                await SinglePageViewContainer.GoToNextPage((float)SinglePageViewContainer.TranslationX);
        }

        async void GoToPreviousPageInSinglePageViewMode()
        {
            if (SinglePageViewContainer != null)
                await SinglePageViewContainer.GoToPreviousPage((float)SinglePageViewContainer.TranslationX);
        }

        /// <summary>
        /// Go to any particular bookmark
        /// </summary>
        /// <param name="customBookmark">Bookmark object to which the user wants to navigate.</param>
        public void GoToBookmark(Bookmark customBookmark)
        {
            GoToPage(customBookmark.PageNumber);
        }

        /// <summary>
        /// Prints the current document using the device's print functionality.
        /// </summary>
        public void PrintDocument()
        {
            MemoryStream stream = new MemoryStream();
            annotationsLoader?.SaveDocumentForPrinting(stream);
            if (stream.Length != 0)
            {
                if (printService == null)
                    printService = new PrintService();
                printService.Print(stream, Window.Handler, PageCount);
            }
        }

        /// <summary>
        /// Saves the current document to the specified stream.
        /// </summary>
        /// <param name="outputStream">The stream to which the document will be saved.</param>
        public void SaveDocument(Stream outputStream)
        {
            annotationsLoader?.Save(outputStream);
        }
        /// <summary>
        /// Asynchronously saves the current document to the specified output stream.
        /// </summary>
        /// <param name="outputStream">The destination stream to which the document will be saved.</param>
        /// <param name="cancellationToken">Optional cancellation token for aborting the save operation.</param>
        /// <returns>A task representing the asynchronous save operation.</returns>
        public async Task SaveDocumentAsync(Stream outputStream, CancellationToken cancellationToken = default)
        {
            await Task.Run(() =>
            {
                annotationsLoader?.Save(outputStream, cancellationToken);
            });
        }

        /// <summary>
        /// Asynchronously imports and adds annotations from the provided stream to the current document.
        /// </summary>
        /// <param name="annotationDataStream">The input stream containing annotation data to import.</param>
        /// <param name="annotationDataFormat">The format of the annotation data.</param>
        /// <param name="cancellationToken">Optional token for aborting the import operation.</param>
        /// <returns>A task that completes once annotation import is finished.</returns>
        public async Task ImportAnnotationsAsync(Stream annotationDataStream, AnnotationDataFormat annotationDataFormat, CancellationToken cancellationToken = default)
        {
            await Task.Run(() =>
            {
                var annotations = annotationsLoader?.ImportAndGetAnnotations(annotationDataStream, annotationDataFormat, cancellationToken);
                if (annotations != null && annotations.Any() && !cancellationToken.IsCancellationRequested)
                    AddAnnotations(annotations);
            });
        }

        /// <summary>
        /// Exports annotations to the specified stream in the specified format.
        /// </summary>
        /// <param name="stream">The destination stream for the exported annotations.</param>
        /// <param name="dataFormat">The format in which annotations should be exported.</param>
        /// <param name="annotations">Optional list of annotations to export; if null, exports all annotations.</param>
        public void ExportAnnotations(Stream stream, AnnotationDataFormat dataFormat, List<Annotation>? annotations = null)
        {
            annotationsLoader?.ExportAnnotations(stream, dataFormat, CancellationToken.None, annotations);
        }

        /// <summary>
        /// Asynchronously exports annotations to the specified stream in the specified format.
        /// </summary>
        /// <param name="stream">The destination stream for the exported annotations.</param>
        /// <param name="dataFormat">The format in which annotations should be exported.</param>
        /// <param name="annotations">Optional list of annotations to export; if null, exports all annotations.</param>
        /// <param name="cancellationToken">Optional cancellation token to abort the export operation.</param>
        /// <returns>A task representing the asynchronous export operation.</returns>
        public async Task ExportAnnotationsAsync(Stream stream, AnnotationDataFormat dataFormat, List<Annotation>? annotations = null, CancellationToken cancellationToken = default)
        {
            await Task.Run(() =>
            {
                annotationsLoader?.ExportAnnotations(stream, dataFormat, cancellationToken, annotations);
            });

        }

        /// <summary>
        /// Exports form data to the specified stream in the specified format.
        /// </summary>
        /// <param name="stream">The destination stream for the form data.</param>
        /// <param name="dataFormat">The format in which the form data should be exported (e.g., FormData).</param>
        public void ExportFormData(Stream stream, DataFormat dataFormat)
        {
            annotationsLoader?.ExportFormData(stream, dataFormat, CancellationToken.None);
        }

        /// <summary>
        /// Asynchronously exports form data to the specified stream in the specified format.
        /// </summary>
        /// <param name="stream">The destination stream for the form data.</param>
        /// <param name="dataFormat">The format in which the form data should be exported (e.g., FormData).</param>
        /// <param name="cancellationToken">Optional cancellation token to abort the export operation.</param>
        /// <returns>A task representing the asynchronous export operation.</returns>
        public async Task ExportFormDataAsync(Stream stream, DataFormat dataFormat, CancellationToken cancellationToken = default)
        {
            await Task.Run(() =>
            {
                annotationsLoader?.ExportFormData(stream, dataFormat, cancellationToken);
            });
        }

        /// <summary>
        /// Imports annotations from the provided stream into the current document.
        /// </summary>
        /// <param name="stream">The input stream containing annotation data.</param>
        /// <param name="annotationDataFormat">The format of the annotation data within the stream.</param>
        public void ImportAnnotations(Stream stream, AnnotationDataFormat annotationDataFormat)
        {
            var annotations = annotationsLoader?.ImportAndGetAnnotations(stream, annotationDataFormat, CancellationToken.None);
            if (annotations != null && annotations.Any())
                AddAnnotations(annotations);
        }

        /// <summary>
        /// Imports form data from the provided stream into the current document.
        /// </summary>
        /// <param name="stream">The input stream containing form data to import.</param>
        /// <param name="dataFormat">The format in which the form data is stored within the stream.</param>
        /// <param name="continueImportOnError">If true, continues importing even if errors are encountered.</param>
        public void ImportFormData(Stream stream, DataFormat dataFormat, bool continueImportOnError = false)
        {
            ImportFormData(stream, dataFormat, continueImportOnError, CancellationToken.None);
        }

        private void ImportFormData(Stream stream, DataFormat dataFormat, bool continueImportOnError, CancellationToken cancellationToken)
        {
            if (FormFields.Any())
            {
                List<FormFieldChangeRecord> changes = new List<FormFieldChangeRecord>();
                foreach (var formField in FormFields)
                {
                    var oldValue = GetFormFieldValue(formField);
                    if (formField is not SignatureFormField)
                    {
                        FormFieldChangeRecord change = new FormFieldChangeRecord(formField) { OldValue = oldValue };
                        changes.Add(change);
                    }
                }
                if (annotationsLoader != null)
                {
                    annotationsLoader.FormFieldPropertyChanged -= AnnotationsLoader_FormFieldPropertyChanged;
                    try { annotationsLoader.ImportFormData(stream, dataFormat, continueImportOnError, cancellationToken); }
                    finally { annotationsLoader.FormFieldPropertyChanged += AnnotationsLoader_FormFieldPropertyChanged; }
                }
                foreach (var change in changes)
                {
                    change.NewValue = GetFormFieldValue(change.FormField);
                }
                CheckChangeTrackerReady();
                FormFieldEditCommand textEditCommand = new FormFieldEditCommand(changes);
                changeTracker?.RegisterChange(textEditCommand);
            }
        }

        /// <summary>
        /// Asynchronously imports form data from the provided stream into the current document.
        /// </summary>
        /// <param name="stream">The input stream containing form data to import.</param>
        /// <param name="dataFormat">The format in which the form data is stored within the stream.</param>
        /// <param name="continueImportOnError">If true, continues importing even if errors are encountered.</param>
        /// <param name="cancellationToken">Optional cancellation token to abort the async import operation.</param>
        public async Task ImportFormDataAsync(Stream stream, DataFormat dataFormat, bool continueImportOnError = false, CancellationToken cancellationToken = default)
        {
            await Task.Run(() =>
            {
                ImportFormData(stream, dataFormat, continueImportOnError, cancellationToken);
            });

        }

        /// <summary>
        /// Asynchronously unloads the currently loaded PDF document from the viewer.
        /// </summary>
        public async Task UnloadDocumentAsync()
        {
            await Task.Run(() => DispatcherUtils.Dispatch(this, () => Unload()));
        }

        /// <summary>
        /// Asynchronously loads a PDF document into the viewer from the provided stream, with optional password, flattening, and cancellation support.
        /// </summary>
        /// <param name="documentStream">Stream containing the PDF document to load.</param>
        /// <param name="password">Optional password for encrypted PDF documents.</param>
        /// <param name="flattenOptions">Optional flatten options (None, Annotations, or Form) for the loaded document.</param>
        /// <param name="cancellationTokenSource">Optional cancellation token source to cancel the operation.</param>
        public async Task LoadDocumentAsync(Stream documentStream, string? password = null, FlattenOptions? flattenOptions = FlattenOptions.None, CancellationTokenSource? cancellationTokenSource = null)
        {
            m_newDocumentLoad = true;
            if (m_isControlLoaded)
            {
                CancelCurrentProgress();
                while (m_documentManager != null && m_documentManager.IsLoadingInProgress)
                {
                    LoadingIndicator?.CanShowBusy(true);
                }
                m_cancellationTokenSource = cancellationTokenSource != null ? cancellationTokenSource : new CancellationTokenSource();
                await Task.Run(() => LoadDocument(documentStream, password, flattenOptions));
            }
            else
            {
                BackupLoadInputs(documentStream, password, flattenOptions, cancellationTokenSource, true);
            }
        }

        /// <summary>
        /// Loads a PDF document into the viewer from the provided stream, with optional password and flattening support.
        /// </summary>
        /// <param name="documentStream">Stream containing the PDF document to load.</param>
        /// <param name="password">Optional password for encrypted PDF documents.</param>
        /// <param name="flattenOptions">Optional flatten options (None, Annotations, or Form) for the loaded document.</param>
        public void LoadDocument(Stream documentStream, string? password = null, FlattenOptions? flattenOptions = FlattenOptions.None)
        {
            m_newDocumentLoad = true;
            LoadingIndicator?.CanShowBusy(true);
            if (documentStream != null)
            {
                if (m_isControlLoaded)
                {
                    CheckReadyToLoad(password);
                    m_documentManager?.LoadNewDocument(documentStream, password, flattenOptions, ScrollView?.GetScreenSpace());
                }
                else
                {
                    BackupLoadInputs(documentStream, password, flattenOptions, null, false);
                }
            }
        }

        /// <summary>
        /// Asynchronously loads a PDF document from a byte array into the viewer, with optional password, flattening, and cancellation support.
        /// </summary>
        /// <param name="documentBytes">PDF document as a byte array.</param>
        /// <param name="password">Optional password for encrypted PDF documents.</param>
        /// <param name="flattenOptions">Optional flatten options (None, Annotations, or Form) for the loaded document.</param>
        /// <param name="cancellationTokenSource">Optional cancellation token source to cancel the operation.</param>
        public async Task LoadDocumentAsync(byte[] documentBytes, string? password = null, FlattenOptions? flattenOptions = FlattenOptions.None, CancellationTokenSource? cancellationTokenSource = null)
        {
            m_newDocumentLoad = true;
            if (m_isControlLoaded)
            {
                CancelCurrentProgress();
                while (m_documentManager != null && m_documentManager.IsLoadingInProgress)
                {
                    LoadingIndicator?.CanShowBusy(true);
                }
                m_cancellationTokenSource = cancellationTokenSource != null ? cancellationTokenSource : new CancellationTokenSource();
                await Task.Run(() => LoadDocument(documentBytes, password, flattenOptions));
            }
            else
            {
                BackupLoadInputs(documentBytes, password, flattenOptions, cancellationTokenSource, true);
            }
        }


        /// <summary>
        /// Loads a PDF document from a byte array into the viewer, with optional password and flattening support.
        /// </summary>
        /// <param name="documentBytes">PDF document as a byte array.</param>
        /// <param name="password">Optional password for encrypted PDF documents.</param>
        /// <param name="flattenOptions">Optional flatten options (None, Annotations, or Form) for the loaded document.</param>
        public void LoadDocument(byte[] documentBytes, string? password = null, FlattenOptions? flattenOptions = FlattenOptions.None)
        {
            m_newDocumentLoad = true;
            LoadingIndicator?.CanShowBusy(true);
            if (m_isControlLoaded)
            {
                CheckReadyToLoad(password);
                m_documentManager?.LoadNewDocument(documentBytes, password, flattenOptions, ScrollView?.GetScreenSpace());
            }
            else
            {
                BackupLoadInputs(documentBytes, password, flattenOptions, null, false);
            }
        }

        /// <summary>
        /// Clears the form fields for all pages or for a specific page if pageNumber is specified.
        /// </summary>
        /// <param name="pageNumber">The page number to clear form fields for (0 means entire document).</param>
        public void ClearFormData(int pageNumber = 0)
        {

            if (FormFields.Any())
            {
                List<FormFieldChangeRecord> changes = new List<FormFieldChangeRecord>();
                var pageFormFields = FormFields.ToList();
                if (pageNumber > 0 && pageNumber <= PageCount)
                    pageFormFields = FormFields.ToList().Where(x => x.PageIndex == pageNumber - 1).ToList();
                foreach (var formField in pageFormFields)
                {
                    var oldValue = GetFormFieldValue(formField);
                    formField.Reset();
                    var newValue = GetFormFieldValue(formField);

                    if (formField is not SignatureFormField)
                    {
                        FormFieldChangeRecord change = new FormFieldChangeRecord(formField, oldValue, newValue);
                        changes.Add(change);
                    }
                }
                CheckChangeTrackerReady();
                FormFieldEditCommand textEditCommand = new FormFieldEditCommand(changes);
                changeTracker?.RegisterChange(textEditCommand);
            }
        }

        object GetFormFieldValue(FormField field)
        {
            switch (field)
            {
                case TextFormField textFormField:
                    return textFormField.Text;
                case CheckboxFormField checkboxFormFiel:
                    return checkboxFormFiel.IsChecked;
                case RadioButtonFormField radioButtonFormField:
                    return radioButtonFormField.SelectedItem;
                case ComboBoxFormField comboBoxFormField:
                    return comboBoxFormField.SelectedItem;
                case ListBoxFormField listBoxFormField:
                    var selectedItemsCopy = new ObservableCollection<string>(listBoxFormField.SelectedItems);
                    return selectedItemsCopy;
                default:
                    return null!;
            }
        }

        /// <summary>
        /// Scrolls to the given offset.
        /// </summary>
        /// <param name="horizontalOffset">The amount of horizontal offset.</param>
        /// <param name="verticalOffset">The amount of vertical offset.</param>
        public void ScrollToOffset(double horizontalOffset, double verticalOffset)
        {
            if (m_isDocumentLoaded)
            {
                if (PageLayoutMode == PageLayoutMode.Continuous)
                    ScrollView?.ScrollToAsync(horizontalOffset, verticalOffset, false);
                else
                {
                    SinglePageScrollView? singlePageScrollView = GetCurrentSinglePageView(PageNumber);
                    singlePageScrollView?.ScrollToAsync(horizontalOffset, verticalOffset, false);
                }
            }
            else
                m_scrollToRequest = new Point(horizontalOffset, verticalOffset);
        }

        /// <summary>
        /// This method is used to navigate to the desired pages.
        ///</summary>
        /// <param name="pageNumber">The number of the page to display.</param>
        public void GoToPage(int pageNumber)
        {
            if (m_isDocumentLoaded)
            {
                if (PageLayoutMode == PageLayoutMode.Continuous)
                {
                    m_viewportManager?.GoToPage(pageNumber - 1);
                }
                else
                {
                    if (pageNumber > 0 && pageNumber <= PageCount)
                    {
                        if (SinglePageViewContainer != null)
                        {
                            SinglePageViewContainer.IsMovedByScrollHead = false;
                            SinglePageViewContainer.Intialize(pageNumber, false);
                            AdjustZoomForZoomMode(ZoomMode);
                            var currentSinglePageScrollView = GetCurrentSinglePageView(pageNumber);
                            currentSinglePageScrollView?.ZoomTo(ZoomFactor, new Point(currentSinglePageScrollView.ScrollX, currentSinglePageScrollView.ScrollY));
                        }
                        m_viewportManager?.GoToPage(pageNumber - 1);
                    }
                }
            }
            else
                m_goToPageRequest = pageNumber;
        }

        /// <summary>
        /// This method is used to navigate to the desired Bookmark content.
        /// </summary>
        /// <param name="outlineElement">OutlineElement to which the user wants to navigate.</param>
        public void GoToOutlineElement(OutlineElement outlineElement)
        {
            if (outlineElement != null)
            {
                int pageIndex = outlineElement.PageIndex;
                PointF destination = new PointF(outlineElement.Destination.X, outlineElement.Destination.Y);
                ScrollToLocation(pageIndex, destination);
            }
        }

        internal void ScrollToLocation(int pageIndex, PointF destination)
        {
            if (m_documentManager != null && m_documentManager.PagesBoundsInfo != null)
            {
                int result = pageIndex;
                double top = m_documentManager.PagesBoundsInfo[result].Top * ZoomFactor;
                double left = m_documentManager.PagesBoundsInfo[result].Left * ZoomFactor;
                double x = destination.X * m_documentManager.PageSizeMultiplier * ZoomFactor;
                double y = destination.Y * m_documentManager.PageSizeMultiplier * ZoomFactor;
                if (PageLayoutMode == PageLayoutMode.Continuous)
                    ScrollToOffset(x + left, y + top);
                else
                {
                    GoToPage(pageIndex + 1);
                    ScrollToOffset(x, y);
                }
            }
        }

        private void HideToolbar()
        {
            if (ToolbarGridView?.RowDefinitions != null && BottomToolbarGridViewMobile != null && TopToolbarGridViewMobile != null)
            {
                ToolbarGridView.RowDefinitions[0].Height = 0;
                ToolbarGridView.RowDefinitions[2].Height = 0;
                BottomToolbarGridViewMobile.IsVisible = false;
                TopToolbarGridViewMobile.IsVisible = false;
                if (ColorToolbarViewMobile?.FixedToolbarView != null)
                {
                    ColorToolbarViewMobile.FixedToolbarView.IsVisible = false;
                    ColorToolbarViewMobile.IsStrokeColorToolbarVisible = false;
                    ColorToolbarViewMobile.IsFillColorToolbarVisible = false;
                }
                if (SliderToolbarViewMobile?.FixedToolbarView != null)
                {
                    SliderToolbarViewMobile.FixedToolbarView.IsVisible = false;
                    SliderToolbarViewMobile.IsThicknessToolbarVisible = false;
                    SliderToolbarViewMobile.IsFillOpacityToolbarVisible = false;
                }
                if (StickyNoteIconsViewMobile != null && StickyNoteIconsViewMobile.ScrollableToolbar != null)
                    StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
                if (MoreOptionToolbarLayoutViewMobile != null)
                {
                    MoreOptionToolbarLayoutViewMobile.IsVisible = false;
                }
                if (PageSettingsLayoutViewMobile != null)
                {
                    PageSettingsLayoutViewMobile.IsVisible = false;
                }
                if (ZoomModeViewMobile != null)
                {
                    ZoomModeViewMobile.IsVisible = false;
                }
                if (MatchCaseToolbarLayoutMobile != null)
                {
                    MatchCaseToolbarLayoutMobile.IsVisible = false;
                }
                if (ScrollableIndicatorEnd != null && ScrollableIndicatorStart != null)
                {
                    ScrollableIndicatorEnd.IsVisible = false;
                    ScrollableIndicatorStart.IsVisible = false;
                }

                if (StampViewDialogMobile != null && StampViewDialogMobile.IsVisible)
                {
                    StampViewDialogMobile.IsVisible = false;
                }
                CloseSignatureDialog();
                if (ShapeAnnotationsToolbarViewMobile != null && ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd != null && ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorStart != null)
                {
                    ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd.IsVisible = false;
                    ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorStart.IsVisible = false;
                }
            }

            if (ToolbarGridView?.RowDefinitions != null && PrimaryToolbarGridViewDesktop != null && SecondaryToolbarGridViewDesktop != null)
            {
                ToolbarGridView.RowDefinitions[0].Height = 0;
                ToolbarGridView.RowDefinitions[1].Height = 0;
                PrimaryToolbarGridViewDesktop.IsVisible = false;
                SecondaryToolbarGridViewDesktop.IsVisible = false;
                if (AnnotationsToolbarViewDesktop != null && AnnotationsToolbarViewDesktop.ScrollableToolbar != null)
                    AnnotationsToolbarViewDesktop.ScrollableToolbar.IsVisible = false;
                CloseOverlayToolbar(false);
                if (AnnotationMode == AnnotationMode.Signature)
                {
                    AnnotationMode = AnnotationMode.None;
                }
            }

            if (ToolbarGridView?.RowDefinitions != null && PrimaryToolbarGridViewDesktop != null && SecondaryToolbarGridViewDesktop == null)
            {
                ToolbarGridView.RowDefinitions[0].Height = 0;
                ToolbarGridView.RowDefinitions[1].Height = 0;
                PrimaryToolbarGridViewDesktop.IsVisible = false;
            }
        }

        private void ShowToolbar()
        {
            if (ToolbarGridView?.RowDefinitions != null && BottomToolbarGridViewMobile != null && TopToolbarGridViewMobile != null)
            {
                if (TopToolbarMobile != null && TopToolbarMobile.IsVisible)
                {
                    ToolbarGridView.RowDefinitions[0].Height = 64;
                    TopToolbarGridViewMobile.IsVisible = true;
                }
                if (BottomToolbarViewMobile != null && BottomToolbarViewMobile.IsVisible)
                {
                    ToolbarGridView.RowDefinitions[2].Height = 64;
                    BottomToolbarGridViewMobile.IsVisible = true;
                }
                if (ScrollableIndicatorEnd != null && ScrollableIndicatorStart != null && BottomToolbarViewMobile != null && BottomToolbarViewMobile.IsVisible)
                {
                    ScrollableIndicatorEnd.IsVisible = !ScrollableIndicatorEnd.IsVisible;
                }
                if (ShapeAnnotationsToolbarViewMobile != null && ShapeAnnotationsToolbarViewMobile.OverlayToolbar != null && ShapeAnnotationsToolbarViewMobile.OverlayToolbar.IsVisible && ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd != null && ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorStart != null)
                {
                    ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd.IsVisible = !ShapeAnnotationsToolbarViewMobile.ScrollableIndicatorEnd.IsVisible;
                }
            }

            if (ToolbarGridView?.RowDefinitions != null && PrimaryToolbarGridViewDesktop != null && SecondaryToolbarGridViewDesktop != null)
            {
                ToolbarGridView.RowDefinitions[0].Height = 56;
                ToolbarGridView.RowDefinitions[1].Height = 0;
                PrimaryToolbarGridViewDesktop.IsVisible = true;
            }

            if (ToolbarGridView?.RowDefinitions != null && PrimaryToolbarGridViewDesktop != null && SecondaryToolbarGridViewDesktop == null)
            {
                ToolbarGridView.RowDefinitions[0].Height = 56;
                ToolbarGridView.RowDefinitions[1].Height = 0;
                PrimaryToolbarGridViewDesktop.IsVisible = true;
            }
        }

        void ShowOutlineView()
        {
            CloseAllDialogs();
            if (OutlineView == null && m_isDocumentLoaded && m_documentManager != null && m_documentManager.LoadedDocument != null)
            {
                OutlineView = new OutlineView();
                if (annotationsLoader != null && annotationsLoader.CustomBookmarks != null)
                    OutlineView.AssignCustomBookmarkCollection(annotationsLoader.CustomBookmarks);
                OutlineView.UpdateOutlineViewPageNumber(PageNumber);
                if (FlowDirection == FlowDirection.RightToLeft)
                    OutlineView.FlowDirection = FlowDirection.RightToLeft;
                OutlineView.PopulateInitialBookmarks(m_documentManager.LoadedDocument.Bookmarks);
                OutlineView.PopulateCustomBookmarks();
                OutlineView.OutlineListViewItemTapped += OutlineView_OutlineListViewItemTapped;
                OutlineView.CustomBookmarkItemTapped += OutlineView_CustomBookmarkItemTapped;
                OutlineView.AddCustomBookmarkPressed += OutlineView_AddCustomBookmarkPressed;
                Children.Add(OutlineView);
            }
            else if (OutlineView != null && OutlineView.Parent == null && m_isDocumentLoaded)
            {
                OutlineView.ClearSelection();
                Children.Add(OutlineView);
            }
            if (DocumentView != null)
                AutomationProperties.SetIsInAccessibleTree(DocumentView, false);
        }

        void OutlineView_OutlineListViewItemTapped(object? sender, EventArgs e)
        {
            if (sender != null && m_documentManager != null && m_documentManager.PagesBoundsInfo != null)
            {
                BookmarkPaneBindingContext context = (BookmarkPaneBindingContext)sender;
                int pageIndex = context.PageIndex;
                PointF destination = new PointF(context.Destination.X, context.Destination.Y);
                ScrollToLocation(pageIndex, destination);
            }
        }

        void OutlineView_AddCustomBookmarkPressed(object? sender, EventArgs e)
        {
            if (sender != null)
            {
                string bookmarkName = "Page " + PageNumber.ToString();
                annotationsLoader?.CustomBookmarks?.Add(new Bookmark(bookmarkName, PageNumber));
            }
        }

        void OutlineView_CustomBookmarkItemTapped(object? sender, EventArgs e)
        {
            if (sender is CustomBookmarkBindingContext customBookmarkBindingContext && customBookmarkBindingContext.Bookmark != null)
            {
                GoToBookmark(customBookmarkBindingContext.Bookmark);
            }
        }        
    }
}
