using System.ComponentModel;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// The handlers and helpers of <see cref="SfPdfViewer"/> that its other parts subscribe and call.
    /// </summary>
    public partial class SfPdfViewer
    {
        #region Fields
        List<Annotation> backupAnnotations = new List<Annotation>();
        AnnotationToolbarHelper? annotationToolbarHelper;
        #endregion

        #region Properties
        /// <summary>Gets the viewport manager, created when first asked for.</summary>
        internal ViewportManager ViewportManager
        {
            get
            {
                CheckViewportManagerReady();
                return m_viewportManager!;
            }
        }

        /// <summary>Gets the area of the control in its own coordinates.</summary>
        internal Rect ClientRectangle => new Rect(0, 0, Width, Height);

        /// <summary>Gets or sets the last point touched by the ink eraser.</summary>
        internal Point LastTouchPoint { get; set; }

        /// <summary>Gets or sets the opacity chosen in the color palette.</summary>
        internal float SelectedOpacity { get; set; }

        /// <summary>Gets the helper that applies the annotation toolbars' choices.</summary>
        internal AnnotationToolbarHelper AnnotationToolbarHelper => annotationToolbarHelper ??= new AnnotationToolbarHelper(this);
        #endregion

        #region Handlers
        /// <summary>Marks the control as loaded once its scroll view is, and loads the document that was set before.</summary>
        void OnScrollViewLoaded(object? sender, EventArgs e)
        {
            m_isControlLoaded = true;
            if (DocumentSource != null && !m_isDocumentLoaded)
                LoadDocumentAsync(DocumentSource, m_password, flattenOptions);
        }

        /// <summary>Keeps the extent of the document and the scroll head in step with the scroll view.</summary>
        void OnScrollViewPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SfInteractiveScrollViewExt.ExtentSize) || e.PropertyName == nameof(SfInteractiveScrollViewExt.ZoomFactor))
                UpdateExtentDimensions();
            else if (e.PropertyName == nameof(SfInteractiveScrollViewExt.ScrollY) && ScrollView != null)
                ScrollHeadView?.TranslateYTo(ScrollView.ScrollYProportion);
        }

        /// <summary>Takes the zoom factor of the continuous page layout once a zoom completes, and offers the zoom modes again after a zoom away from them.</summary>
        void OnZoomChangingCompleted(object? sender, EventArgs e)
        {
            if (ScrollView != null && PageLayoutMode == PageLayoutMode.Continuous && ZoomFactor != ScrollView.ZoomFactor)
                ZoomFactor = ScrollView.ZoomFactor;
            UpdateExtentDimensions();
            if (ZoomMode == ZoomMode.Default && TopToolbarMobile?.ZoomView?.View != null)
                TopToolbarMobile.ZoomView.View.IsVisible = true;
        }

        /// <summary>Takes the current page number and zoom factor from the viewport; a zoom of the user's leaves the zoom mode.</summary>
        void OnViewportPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (m_viewportManager == null)
                return;
            if (e.PropertyName == nameof(ViewportManager.CurrentPageNumber) && PageNumber != m_viewportManager.CurrentPageNumber)
            {
                PageNumber = m_viewportManager.CurrentPageNumber;
                RefreshPageCommandCanExecutes();
            }
            else if (e.PropertyName == nameof(ViewportManager.ZoomFactor) && ZoomFactor != m_viewportManager.ZoomFactor && !IsZoomModeChanging)
            {
                ZoomFactor = m_viewportManager.ZoomFactor;
                ZoomMode = ZoomMode.Default;
            }
        }

        /// <summary>Takes the page count from the document.</summary>
        void OnDocumentPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(PdfDocumentManager.PageCount) && m_documentManager != null)
            {
                PageCount = m_documentManager.PageCount;
                RefreshPageCommandCanExecutes();
            }
        }

        /// <summary>Reports a document that failed to load.</summary>
        void OnDocumentLoadingFailed(object? sender, DocumentLoadFailedEventArgs e)
        {
            LoadingIndicator?.CanShowBusy(false);
            if (m_documentManager != null)
                m_documentManager.IsLoadingInProgress = false;
            InvokeDocumentLoadFailed(e);
        }

        /// <summary>Shows the failure of a load to the user: a wrong password in the open password dialog, otherwise a message.</summary>
        void ExecutePasswordFailureBuiltInCode()
        {
            if (passwordDialog != null && passwordDialog.Parent != null && m_passwordRequestedEventArgs != null)
                passwordDialog.NotifyInvalidPassword();
            else
                ShowMessageDialog(SfPdfViewerResources.GetLocalizedString("Error"), SfPdfViewerResources.GetLocalizedString("DocumentLoadFailed"));
        }

        /// <summary>Loads the document again with the password the user submitted.</summary>
        void PasswordDialog_OnSubmitted(object? sender, EventArgs e)
        {
            if (passwordDialog != null && m_passwordRequestedEventArgs?.DocumentSource is object source)
            {
                if (source is Stream stream && stream.CanSeek)
                    stream.Position = 0;
                LoadDocumentAsync(source, passwordDialog.Password, flattenOptions);
            }
        }

        /// <summary>Closes the password dialog without loading.</summary>
        void PasswordDialog_CloseRequested(object? sender, EventArgs e)
        {
            ClosePasswordDialog();
            LoadingIndicator?.CanShowBusy(false);
        }

        /// <summary>Closes the password dialog once the password opened the document.</summary>
        void OnPasswordVerified(object? sender, EventArgs e)
        {
            DispatcherUtils.Dispatch(this, ClosePasswordDialog);
        }

        /// <summary>Goes to the destination of a tapped document link, or asks before opening a tapped web link.</summary>
        void AnnotationsLoader_LinkTapped(object? sender, LinkTappedEventArgs e)
        {
            LinkView? link = e.LinkView;
            if (link == null)
                return;
            if (!string.IsNullOrEmpty(link.Uri))
            {
                if (EnableHyperlinkNavigation)
                    ShowHyperlinkDialog(SfPdfViewerResources.GetLocalizedString("CanOpenWebPage"), link.Uri);
            }
            else if (EnableDocumentLinkNavigation && link.DestinationPageNumber > 0)
            {
                Point destination = link.Destination ?? Point.Zero;
                ScrollToLocation(link.DestinationPageNumber - 1, new PointF((float)destination.X, (float)destination.Y));
            }
        }

        /// <summary>Opens the list of a tapped list box or combo box, or the signature dialog of a tapped signature field.</summary>
        void AnnotationsLoader_FormFieldTapped(object? sender, FormFieldEventArgs e)
        {
            if (e.FormField is ListBoxFormField listBox && !listBox.ReadOnly)
                ShowListBoxDialog(listBox);
            else if (e.FormField is ComboBoxFormField comboBox && !comboBox.ReadOnly)
                ShowComboBoxlistDialog(comboBox);
            else if (e.FormField is SignatureFormField signature && !signature.ReadOnly && signature.Signature == null)
                ShowSignatureDialog(signature);
        }

        /// <summary>Applies the search settings to the search in progress.</summary>
        static void OnTextSearchSettingsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SfPdfViewer viewer && viewer.m_textSearchManager != null)
                viewer.m_textSearchManager.Settings = (TextSearchSettings)newValue;
        }

        /// <summary>Applies the selection settings to the text selection.</summary>
        static void OnTextSelectionSettingsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SfPdfViewer viewer && viewer.m_textInfoManager != null)
                viewer.m_textInfoManager.Settings = (TextSelectionSettings)newValue;
        }
        #endregion

        #region Methods
        /// <summary>Gets the color of a theme brush: its own color, or the first color of its gradient.</summary>
        static Color BrushToColor(object value) => value switch
        {
            SolidColorBrush solid => solid.Color,
            LinearGradientBrush gradient when gradient.GradientStops.Count > 0 => gradient.GradientStops[0].Color,
            Color color => color,
            _ => Colors.Transparent,
        };

        /// <summary>Shows the current page number in the page count label.</summary>
        internal void UpdatePageNumberLabel()
        {
            PageCountLabelView?.SetPageNumberLabelText(PageNumber);
        }

        /// <summary>Ends the editing of a free text when another annotation mode is chosen (a free text just placed keeps its dialog: placing it ends the mode).</summary>
        void UpdateFreeText()
        {
            if (freeTextDialog != null && freeTextDialog.Parent != null && freeText?.IsNewlyAdded != true)
                FreeTextDialog_CancelClicked(this, EventArgs.Empty);
        }

        /// <summary>Shows the page layout mode again when the layout on screen differs from it.</summary>
        Task IsExistingPageLayoutChanged()
        {
            bool isSinglePageShown = m_viewportManager?.IsSinglePageView == true;
            if (isSinglePageShown != (PageLayoutMode == PageLayoutMode.Single))
                OnPageLayoutModeChanged(PageLayoutMode);
            return Task.CompletedTask;
        }
        #endregion
    }
}
