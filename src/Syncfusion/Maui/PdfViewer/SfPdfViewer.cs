#nullable disable

#pragma warning disable CS1591
namespace Syncfusion.Maui.PdfViewer
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using Syncfusion.Maui.PdfViewer.Internal;
    using Microsoft.Maui;
    using Microsoft.Maui.Graphics;
    using Microsoft.Maui.Controls;
    using Syncfusion.Maui.Core;
    using Syncfusion.Maui.Core.Internals;
    using Syncfusion.Maui.Themes;
    using Syncfusion.Pdf.Parsing;
#if ANDROID
    using static Syncfusion.Maui.PdfViewer.FreeTextAnnotation;
#endif

    /// <summary>
    /// Represents the SfPdfViewer control, which allows users to view, annotate, and interact with PDF documents.
    /// </summary>
    public partial class SfPdfViewer : SfView, ITouchListener, IThemeElement
    {
        #region Private methods

        void UpdateStickyNoteDialogPosition(StickyNoteAnnotation e)
        {
            Point stickyNotePosition = new Point(e.Bounds.X,e.Bounds.Y);
            if (FlowDirection == Microsoft.Maui.FlowDirection.RightToLeft)
            {
                if (m_viewportManager != null && m_viewportManager.PagesBoundsInfo != null && m_viewportManager.PagesBoundsInfo.ContainsKey(this.PageNumber - 1)
                    && m_documentManager != null)
                {
                    float positionX = e.Bounds.X;
                    float pageWidth = (float)(m_viewportManager.PagesBoundsInfo[this.PageNumber - 1].Width / m_documentManager.PageSizeMultiplier);
                    positionX = pageWidth - positionX;
                    positionX -= e.Bounds.Width;
                    stickyNotePosition = new Point(positionX, e.Position.Y);
                }
            }

            var currentScrollView = ScrollView;
            if (PageLayoutMode == PageLayoutMode.Single && SinglePageViewContainer != null)
            {
                currentScrollView = GetCurrentSinglePageView(this.PageNumber);
            }

            if (currentScrollView != null && m_documentManager != null && DocumentView != null && m_viewportManager != null)
            {
                var newPosition =
                    (Point)ConversionUtil.ConvertPagePointToClientPoint(stickyNotePosition, e.PageNumber, currentScrollView, DocumentView.Height, m_viewportManager, m_documentManager.PageSizeMultiplier);

                double stickyNoteDialogWidth = 254d;

                double stickyNoteDialogHeight = 180d;
                var PageSizeMultiplier = m_documentManager.PageSizeMultiplier;

                // Convert document coordinates to rectangle
                var singleTapRect = new Rect(e.Bounds.X * PageSizeMultiplier,
                                                                   e.Bounds.Y * PageSizeMultiplier,
                                                                   e.Bounds.Width * PageSizeMultiplier,
                                                                   e.Bounds.Height * PageSizeMultiplier);

                // Appropriately adjust the location and size of the text property that is updated.
                var marginLeft = ((singleTapRect.Width * ZoomFactor) - singleTapRect.Width) / 2 - AnnotationConstants.SelectionBorderMargin / 2;
                var setY = ((singleTapRect.Height * ZoomFactor) - singleTapRect.Height) / 2 + AnnotationConstants.SelectionBorderThickness;
                newPosition = new Point(newPosition.X + marginLeft, newPosition.Y + singleTapRect.Height + setY);
                AbsoluteLayout.SetLayoutBounds(this.StickyNoteDialog, new Rect(newPosition, new Size(stickyNoteDialogWidth, stickyNoteDialogHeight)));
            }
        }

        void ShowFreeTextDialog(Annotation e)
        {
            if (e is FreeTextAnnotation editingAnnotation && !editingAnnotation.IsLocked)
            {
                this.freeText = editingAnnotation;
                if(freeTextDialog == null)
                    CreateFreeTextDialog(freeText);
                if (freeTextDialog != null && freeTextDialog.FreeTextEditor != null)
                {
                    freeTextDialog.FreeTextEditor.Text = editingAnnotation.Text;
                    ShowDialog(freeTextDialog);
                }
            }
        }

       internal void ShowListBoxDialog(ListBoxFormField e)
       {
            CreateListBoxDialog(e);
            ShowDialog(listBoxFormFieldListDialog);
        }

        internal void ShowComboBoxlistDialog(ComboBoxFormField e)
        {
            CreateComboBoxListDialog(e);
            ShowDialog(comboBoxFormFieldListDialog);

        }

        internal void ShowSignatureListDialog()
        {
            CheckSignatureViewOverlayReady();
            if (signatureViewOverlay != null)
            {
                if (signatureViewOverlay.Parent == null)
                    this.Children.Add(signatureViewOverlay);
                signatureViewOverlay.ShowSignatureListDialog();
            }
        }

        internal void ShowSignatureDialog(SignatureFormField e = null)
        {
            CheckSignatureViewOverlayReady();

            if (signatureViewOverlay != null)
            {
                signatureViewOverlay.SetSignatureFieldToSign(e);
                bool canShow = signatureViewOverlay.ShowSignaturePad();
                if (!canShow)
                {
                    if (signatureViewOverlay.Parent == null)
                        this.Children.Add(signatureViewOverlay);
                }
                else
                {
                    this.AnnotationMode = AnnotationMode.None;
                }
            }
        }

        private void SignatureViewOverlay_SignatureDialogModalViewAppearning(object? sender, FormFieldModalViewAppearingEventArgs e)
        {
            OnSignatureModalViewAppearing(e);
        }

        private void SignatureViewOverlay_SignatureCreated(object? sender, SignatureCreationCompletedEventArgs e)
        {
            SignatureCreated?.Invoke(this, new SignatureCreatedEventArgs(e.Signature));
            if (e.CanShowToast)
                ShowToast(SfPdfViewerResources.GetLocalizedString("AddSignatureToastMessage") ?? "Tap to add the signature", LayoutOptions.Center);
        }

        private void SignatureViewOverlay_CloseRequested(object? sender, EventArgs e)
        {
            if(this.AnnotationMode == AnnotationMode.Signature)
                this.AnnotationMode = AnnotationMode.None;
            OnSignatureModalViewDisappearing(EventArgs.Empty);
            if (SignatureHelper.CurrentSignatureItem != null)
                CloseSignatureDialog();
            else
            {
                if (signatureViewOverlay != null)
                {
                    if (signatureViewOverlay.FieldToSign != null)
                        CloseSignatureDialog();
                    else
                    {
                        if (!this.Children.Contains(signatureViewOverlay))
                            this.Children.Add(signatureViewOverlay);

                        signatureViewOverlay?.ReturnToSignatureListDialog();
                    }
                }
            }
        }

        internal void CloseSignatureDialog()
        {
            signatureViewOverlay?.Hide();
        }

        void ShowPasswordDialog()
        {
            if (passwordDialog == null)
                CreatePasswordDialog();
            ShowDialog(passwordDialog);
        }

        void ShowHyperlinkDialog(string message, string uri)
        {
            string text = "\n" + uri + "?";
            if (hyperlinkDialog == null)
                CreateHyperlinkDialog();
            if (hyperlinkDialog != null)
            {
                hyperlinkDialog.Uri = uri;
            }
            hyperlinkDialog?.SetContent(message, text);
            this.ShowDialog(hyperlinkDialog);
        }

        void ClosePasswordDialog()
        {
            CloseDialog(passwordDialog);
            UnloadPasswordEventArgs();
        }

        void AddLoadingIndicator()
        {
            LoadingIndicator = new BusyIndicator();
            LoadingIndicator.IsVisible = false;
            this.Children.Add(LoadingIndicator);
        }

        void AddScrollView()
        {
            ScrollView = CreateScrollView();
            ScrollView.Loaded += OnScrollViewLoaded;
            if (ScrollView.PresentedContent != null)
            {
                ScrollView.PresentedContent.Tapped += OnScrollViewTapped;
            }
            ScrollView.ZoomChangingCompleted += OnZoomChangingCompleted;
            ScrollView.PropertyChanged += OnScrollViewPropertyChanged;
        }

        void OnScrollViewTapped(object? sender, Syncfusion.Maui.Core.Internals.TapEventArgs e)
        {
            var tapPoint = (PointF)e.TapPoint;
            var eventArgs = new GestureEventArgs();
#if IOS || ANDROID
            if (HorizontalOffset != null && VerticalOffset != null)
            {
                double scrollOffsetX = HorizontalOffset.Value;
                double scrollOffsetY = VerticalOffset.Value;

                Microsoft.Maui.Graphics.Size extentSize = new Microsoft.Maui.Graphics.Size();
                if (this.PageLayoutMode == PageLayoutMode.Single)
                {
                    var currentScrollView = GetCurrentSinglePageView(this.PageNumber);
                    if (currentScrollView != null && currentScrollView.ExtentSize != null && currentScrollView.ViewportManager != null && m_documentManager != null)
                    {
                        extentSize = currentScrollView.ExtentSize.Value;
                        scrollOffsetX = currentScrollView.ViewportManager.HorizontalOffset;
                        scrollOffsetY = currentScrollView.ViewportManager.VerticalOffset;
                    }
                    // Check if the Y-coordinate exceeds the extent height
                    if (scrollOffsetY > extentSize.Height)
                        scrollOffsetY = 0;
                }
                var position = new Point(tapPoint.X - scrollOffsetX, tapPoint.Y - scrollOffsetY);
                eventArgs.Position = position;
            }
#endif
            var pageNumber = GetPageIndexFromScrollPoint(tapPoint, out Microsoft.Maui.Graphics.Point pagePosition);
            if (pageNumber != -1 && m_documentManager != null)
            {
                Syncfusion.Drawing.PointF point = new Syncfusion.Drawing.PointF((float)(pagePosition.X / m_documentManager.PageSizeMultiplier), (float)(pagePosition.Y / m_documentManager.PageSizeMultiplier));
                eventArgs.PagePosition = point;
                eventArgs.PageNumber = pageNumber + 1;
            }

            Tapped?.Invoke(this, eventArgs);
            float currentPositionX = eventArgs.PagePosition.X;
            if (StampViewDialogMobile != null && StampViewDialogMobile.IsVisible)
            {
                this.StampViewDialogMobile.IsVisible = false;
                AnnotationMode = AnnotationMode.None;
            }
            if (AnnotationMode == AnnotationMode.FreeText)
            {
                var freeText = new FreeTextAnnotation(string.Empty, eventArgs.PageNumber, new RectF(currentPositionX, eventArgs.PagePosition.Y, 100, 28));
                freeText.IsConfirmed = false;
                var freeTextEventArgs = new AnnotationModalViewAppearingEventArgs(freeText);
                OnFreeTextModalViewAppearing(freeTextEventArgs);
                if (!freeTextEventArgs.Cancel)
                {
                    ShowFreeTextDialog(freeText);
                    this.freeText = freeText;
                }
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
                freeText.IsNewlyAdded = true;
                AddAnnotation(freeText);
            }

            if (AnnotationMode == AnnotationMode.StickyNote)
            {
                var stickyNote = new StickyNoteAnnotation(AnnotationSettings.StickyNote.Icon, string.Empty, eventArgs.PageNumber, new Microsoft.Maui.Graphics.Point(currentPositionX, eventArgs.PagePosition.Y));
                stickyNote.IsConfirmed = false;
                stickyNote.Author = AnnotationSettings.Author;
                AddAnnotation(stickyNote);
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
                if (StickyNoteIconsViewMobile?.ScrollableToolbar != null)
                {
                    StickyNoteIconsViewMobile.ScrollableToolbar.IsVisible = false;
                }
            }  
            
            if (AnnotationMode == AnnotationMode.Stamp)
            {
                if (StampViewDialogMobile?.StampType != null && !StampViewDialogMobile.CustomStamp)
                {
                    var stamp = StampViewDialogMobile.StampType;
                    var stampAnnotation = new StampAnnotation(stamp, eventArgs.PageNumber, new Microsoft.Maui.Graphics.Point(currentPositionX, eventArgs.PagePosition.Y));
                    var adjustedStampbounds = new RectF(stampAnnotation.Bounds.X - (stampAnnotation.Bounds.Width / 2), stampAnnotation.Bounds.Y - (stampAnnotation.Bounds.Height / 2),
                        stampAnnotation.Bounds.Width, stampAnnotation.Bounds.Height);
                    stampAnnotation.Bounds = adjustedStampbounds;
                    AddAnnotation(stampAnnotation);
                }
                if (StampViewDialogMobile != null && (StampViewDialogMobile.CustomStampData?.StampImageStream != null || CreatedCustomStamp != null) && StampViewDialogMobile.CustomStamp)
                {
                    if (StampViewDialogMobile.CustomStampData != null)
                    {
                        CreatedCustomStamp = StampViewDialogMobile.CustomStampData;
                        StampViewDialogMobile.CustomStampData = null;
                    }
                    if (CreatedCustomStamp != null && CreatedCustomStamp.StampImageStream != null && CreatedCustomStamp.BorderWidth != null && CreatedCustomStamp.BorderHeight != null)
                    {
                        var stampStream = CreatedCustomStamp.StampImageStream;
                        var stampPageNumber = eventArgs.PageNumber;
                        StampAnnotation? stampAnnotation;

                        float X = (float) (currentPositionX - (CreatedCustomStamp.BorderWidth/ 2));
                        float Y = (float) (eventArgs.PagePosition.Y - ((CreatedCustomStamp.BorderHeight + 22) / 2));
                        float width = (float)CreatedCustomStamp.BorderWidth;
                        float height = (float)(CreatedCustomStamp.BorderHeight + 22);
                        stampAnnotation = new StampAnnotation(stampStream, stampPageNumber, new Microsoft.Maui.Graphics.RectF(X, Y, width, height));
                        AddAnnotation(stampAnnotation);
                    }
                    StampViewDialogMobile.CustomStamp = false;
                    CreatedCustomStamp = null;

                }
                AnnotationMode = AnnotationMode.None;
            }
            if (MoreOptionToolbarLayoutViewMobile != null && MoreOptionToolbarLayoutViewMobile.IsVisible)
            {
                MoreOptionToolbarLayoutViewMobile.IsVisible = false;
            }
            if (PageSettingsLayoutViewMobile != null && PageSettingsLayoutViewMobile.IsVisible)
            {
                PageSettingsLayoutViewMobile.IsVisible = false;
            }
            if(ZoomModeViewMobile != null && ZoomModeViewMobile.IsVisible)
            {
                ZoomModeViewMobile.IsVisible = false;
            }
            if (MatchCaseToolbarLayoutMobile != null && MatchCaseToolbarLayoutMobile.IsVisible)
            {
                MatchCaseToolbarLayoutMobile.IsVisible = false;
            }
        }

        internal SinglePageScrollView? GetCurrentSinglePageView(int pageNum)
        {
            SinglePageScrollView? currentScrollView = null;
            if (this.PageLayoutMode == PageLayoutMode.Single)
            {
                for (int i = 0; i < this.SinglePageViewContainer?.Pages.Length; i++)
                {
                    var singlePageView = this.SinglePageViewContainer.Pages[i];
                    if (singlePageView != null && singlePageView.Content is PdfPageView pdfPageView && pdfPageView.PageNumber == pageNum)
                    {
                        return singlePageView;
                    }
                }
            }

            return currentScrollView;
        }

        int GetPageIndexFromScrollPoint(Microsoft.Maui.Graphics.Point position, out Microsoft.Maui.Graphics.Point tappedPosition)
        {
            tappedPosition = new Microsoft.Maui.Graphics.Point(-1, -1);
            if (m_viewportManager != null)
            {
                var tapPoint = position;
                if (m_viewportManager.PagesBoundsInfo != null && m_viewportManager.CurrentViewportInfo != null && m_viewportManager.CurrentViewportInfo.Count > 0)
                {
                    if (this.PageLayoutMode == PageLayoutMode.Single)
                    {

                        var pagePoint = GetTappedPointForCurrentSinglePageView(position, tappedPosition);
                        tappedPosition = pagePoint;
                        return this.PageNumber - 1;
                    }
                    if (m_viewportManager.StartingPageNumber > 0)
                    {
                        int staringIndex = m_viewportManager.StartingPageNumber - 1;
                        for (int i = staringIndex; i < staringIndex + m_viewportManager.CurrentViewportInfo.Count; i++)
                        {
                            var pageBounds = m_viewportManager.PagesBoundsInfo[i];
                            var scrollContentSize = ScrollView?.ContentSize;
                            if (scrollContentSize != null)
                            {
                                pageBounds.Width *= ZoomFactor;
                                pageBounds.Height *= ZoomFactor;
                                pageBounds.X = (scrollContentSize.Value.Width - pageBounds.Width) / 2;
                                if (DocumentView != null && ScrollView != null && DocumentView.Height * ZoomFactor < ScrollView.Height)
                                {
                                    var actualHeight = (ScrollView.Height - (DocumentView.Height * ZoomFactor)) / 2;
                                    pageBounds.Y += actualHeight;
                                }
                                else
                                    pageBounds.Y *= ZoomFactor;
                                if (pageBounds.Contains(tapPoint))
                                {
                                    tappedPosition.Y = (position.Y - pageBounds.Y) / ZoomFactor;
                                    tappedPosition.X = (position.X - pageBounds.X) / ZoomFactor;
                                    return i;
                                }
                            }
                        }
                    }
                }
            }
            return -1;
        }

        Microsoft.Maui.Graphics.Point GetTappedPointForCurrentSinglePageView(Microsoft.Maui.Graphics.Point position, Microsoft.Maui.Graphics.Point tappedPosition)
        {
            if (m_viewportManager?.PagesBoundsInfo != null && m_viewportManager.CurrentViewportInfo != null && m_viewportManager.CurrentViewportInfo.Count > 0)
            {
                var tapPoint = position;
                var pageBounds = m_viewportManager.PagesBoundsInfo[PageNumber - 1];

                var currentScrollView = this.GetCurrentSinglePageView(this.PageNumber);
                var scrollContentSize = currentScrollView?.ContentSize;
                pageBounds.Y = 0;
                if (scrollContentSize != null)
                {
                    pageBounds.Width *= ZoomFactor;
                    pageBounds.Height *= ZoomFactor;
                    pageBounds.X = (scrollContentSize.Value.Width - pageBounds.Width) / 2;
                    if (currentScrollView != null && pageBounds.Height < currentScrollView.Height)
                        pageBounds.Y = ((currentScrollView.Height) - pageBounds.Height) / 2;
                    if (pageBounds.Contains(tapPoint))
                    {
                        tappedPosition.Y = (position.Y - pageBounds.Y) / ZoomFactor;
                        tappedPosition.X = (position.X - pageBounds.X) / ZoomFactor;
                        return tappedPosition;
                    }
                }
            }

            return new Microsoft.Maui.Graphics.Point(-1, -1);
        }

        [RequiresUnreferencedCode("The InitializeCommands method is not trim compatible")]
        void InitializeCommands()
        {
            //Navigation Toolbar Commands
            GoToPageCommand = new Command(OnGoToPageCommand);
            GoToPreviousPageCommand = new Command(GoToPreviousPage, () => m_isDocumentLoaded && PageNumber > 1);
            GoToNextPageCommand = new Command(GoToNextPage, () => m_isDocumentLoaded && PageNumber < PageCount);
            GoToFirstPageCommand = new Command(GoToFirstPage, () => m_isDocumentLoaded && PageNumber > 1);
            GoToLastPageCommand = new Command(GoToLastPage, () => m_isDocumentLoaded && PageNumber < PageCount);

            //Base Toolbar Commands
            PrintDocumentCommand = new Command(PrintDocument);
            ScrollToOffsetCommand = new Command(OnScrollToOffsetCommand);
            LoadDocumentCommand = new Command(OnLoadDocumentCommand);
            SaveDocumentCommand = new Command(OnSaveDocumentCommand);
            SearchTextCommand = new Command(OnSearchTextCommand);

            //Annotation Toolbar Commands
            UndoCommand = new Command(Undo, () => this.changeTracker != null && this.changeTracker.CanUndo);
            RedoCommand = new Command(Redo, () => this.changeTracker != null && this.changeTracker.CanRedo);
            RemoveAllAnnotationsCommand = new Command(RemoveAllAnnotations, () => Annotations.Count > 0);
        }

        void UnloadPasswordEventArgs()
        {
            if (m_passwordRequestedEventArgs != null)
            {
                m_passwordRequestedEventArgs.Unload();
                m_passwordRequestedEventArgs = null;
            }
        }

        void NotifyDocumentLoadingFailed(Exception exception, string description)
        {
            var eventArgs = new DocumentLoadFailedEventArgs();
            eventArgs.SetData(exception, description, null, null);
            this.DocumentLoadFailed?.Invoke(this, eventArgs);
        }

        void OnGoToPageCommand(object destinationPage)
        {
            bool success = int.TryParse(destinationPage?.ToString(), out int pageNumber);
            if (success)
            {
                GoToPage(pageNumber);
            }
        }

        void OnScrollToOffsetCommand(object parameter)
        {
            if (parameter is double[] parameters && parameters.Length == 2)
            {
                double horizontalOffset = parameters[0];
                double verticalOffset = parameters[1];
                ScrollToOffset(horizontalOffset, verticalOffset);
            }
        }

        void OnSaveDocumentCommand(object parameter)
        {
            if (parameter != null && parameter is Stream fileStream)
            {
                SaveDocument(fileStream);
            }
        }

        void OnLoadDocumentCommand(object parameter)
        {
            Stream? stream = null;
            string? password = null;
            FlattenOptions? flattenOptions = null;
            if (parameter != null && parameter is object[])
            {
                foreach (var item in (object[])parameter)
                {
                    if (item is Stream)
                    {
                        stream = (Stream)item;
                    }
                    else if (item is string)
                    {
                        password = (string)item;
                    }
                    else if (item is FlattenOptions)
                    {
                        flattenOptions = (FlattenOptions)item;
                    }
                }
            }
            else if (parameter is Stream)
            {
                stream = (Stream)parameter;
            }
            if (stream != null && password == null && !flattenOptions.HasValue)
            {
                LoadDocument(stream, null, FlattenOptions.None);
            }
            else if (stream != null && password != null && flattenOptions.HasValue)
            {
                LoadDocument(stream, password, flattenOptions);
            }
            else if (stream != null && password != null && !flattenOptions.HasValue)
            {
                LoadDocument(stream, password, FlattenOptions.None);
            }
            else if (stream != null && password == null && flattenOptions.HasValue)
            {
                LoadDocument(stream, null, flattenOptions);
            }
        }

        async void OnSearchTextCommand(object text)
        {
            if (text is string searchText && !string.IsNullOrEmpty(searchText))
            {
                _ = await SearchTextAsync(searchText, TextSearchOptions.None);
            }
        }

        void UnloadDocumentResources()
        {
            m_viewportManager?.Unload();
            annotationsLoader?.Unload();
            m_documentManager?.UnloadCurrentDocument();
        }

        void CheckViewportManagerReady()
        {
            if (m_viewportManager == null)
            {
                m_viewportManager = new ViewportManager();
                m_viewportManager.PropertyChanged += OnViewportPropertyChanged;
                m_viewportManager.ScrollChanged += M_viewportManager_ScrollChanged;
                ScrollView?.AssignViewportManager(m_viewportManager);
            }
        }

        private void M_viewportManager_ScrollChanged(object? sender, EventArgs e)
        {
        }

        internal void CheckDocumentManagerReady()
        {
            if (m_documentManager == null)
            {
                m_documentManager = new PdfDocumentManager();
                m_documentManager.PropertyChanged += OnDocumentPropertyChanged;
                m_documentManager.DocumentLoadingCompleted += OnDocumentLoadingCompleted;
                m_documentManager.DocumentLoadingFailed += OnDocumentLoadingFailed;
#if !GTK && !NETSTANDARD2_0
                m_documentManager.PasswordRequested += OnPasswordRequested;
#endif
            }
        }

#endregion
    }
}
#pragma warning restore CS1591
