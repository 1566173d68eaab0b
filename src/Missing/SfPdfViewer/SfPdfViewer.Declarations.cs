using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// The events, commands and property wrappers of <see cref="SfPdfViewer"/> that its other parts raise, assign and read.
    /// </summary>
    public partial class SfPdfViewer
    {
        #region Read-only property keys
        static BindablePropertyKey? PageNumberPropertyKey, PageCountPropertyKey, VerticalOffsetPropertyKey, HorizontalOffsetPropertyKey,
            ExtentHeightPropertyKey, ExtentWidthPropertyKey, ShowScrollHeadPropertyKey;
        #endregion

        #region Events
        /// <summary>Occurs when a document is loaded.</summary>
        public event EventHandler<EventArgs>? DocumentLoaded;

        /// <summary>Occurs when a document fails to load.</summary>
        public event EventHandler<DocumentLoadFailedEventArgs>? DocumentLoadFailed;

        /// <summary>Occurs when the loaded document is unloaded.</summary>
        public event EventHandler<EventArgs>? DocumentUnloaded;

        /// <summary>Occurs when a password protected document is loaded without its password.</summary>
        public event EventHandler<PasswordRequestedEventArgs>? PasswordRequested;

        /// <summary>Occurs when an annotation is added.</summary>
        public event EventHandler<AnnotationEventArgs>? AnnotationAdded;

        /// <summary>Occurs when an annotation is removed.</summary>
        public event EventHandler<AnnotationEventArgs>? AnnotationRemoved;

        /// <summary>Occurs when an annotation is selected.</summary>
        public event EventHandler<AnnotationEventArgs>? AnnotationSelected;

        /// <summary>Occurs when an annotation is deselected.</summary>
        public event EventHandler<AnnotationEventArgs>? AnnotationDeselected;

        /// <summary>Occurs when an annotation is edited.</summary>
        public event EventHandler<AnnotationEventArgs>? AnnotationEdited;

        /// <summary>Occurs when the value of a form field changes.</summary>
        public event EventHandler<FormFieldValueChangedEventArgs>? FormFieldValueChanged;

        /// <summary>Occurs when a form field gets or loses focus.</summary>
        public event EventHandler<FormFieldFocusChangedEvenArgs>? FormFieldFocusChanged;

        /// <summary>Occurs when a signature is created.</summary>
        public event EventHandler<SignatureCreatedEventArgs>? SignatureCreated;

        /// <summary>Occurs when the text selection changes.</summary>
        public event EventHandler<TextSelectionChangedEventArgs>? TextSelectionChanged;

        /// <summary>Occurs while the text search goes through the pages.</summary>
        public event EventHandler<TextSearchProgressEventArgs>? TextSearchProgress;

        /// <summary>Occurs when the document is tapped.</summary>
        public event EventHandler<GestureEventArgs>? Tapped;

        /// <summary>Occurs before the free text modal view appears.</summary>
        public event EventHandler<AnnotationModalViewAppearingEventArgs>? FreeTextModalViewAppearing;

        /// <summary>Occurs before the sticky note modal view appears.</summary>
        public event EventHandler<AnnotationModalViewAppearingEventArgs>? StickyNoteModalViewAppearing;

        /// <summary>Occurs before the signature modal view appears.</summary>
        public event EventHandler<FormFieldModalViewAppearingEventArgs>? SignatureModalViewAppearing;

        /// <summary>Occurs before the custom stamp modal view appears.</summary>
        public event EventHandler<AnnotationModalViewAppearingEventArgs>? CustomStampModalViewAppearing;

        /// <summary>Occurs when the free text modal view disappears.</summary>
        public event EventHandler<EventArgs>? FreeTextModalViewDisappearing;

        /// <summary>Occurs when the sticky note modal view disappears.</summary>
        public event EventHandler<EventArgs>? StickyNoteModalViewDisappearing;

        /// <summary>Occurs when the signature modal view disappears.</summary>
        public event EventHandler<EventArgs>? SignatureModalViewDisappearing;

        /// <summary>Occurs when the custom stamp modal view disappears.</summary>
        public event EventHandler<EventArgs>? CustomStampModalViewDisappearing;
        #endregion

        #region Commands
        /// <summary>Gets the command that navigates to the page number given as its parameter.</summary>
        public ICommand GoToPageCommand { get; private set; } = null!;

        /// <summary>Gets the command that navigates to the previous page.</summary>
        public ICommand GoToPreviousPageCommand { get; private set; } = null!;

        /// <summary>Gets the command that navigates to the next page.</summary>
        public ICommand GoToNextPageCommand { get; private set; } = null!;

        /// <summary>Gets the command that navigates to the first page.</summary>
        public ICommand GoToFirstPageCommand { get; private set; } = null!;

        /// <summary>Gets the command that navigates to the last page.</summary>
        public ICommand GoToLastPageCommand { get; private set; } = null!;

        /// <summary>Gets the command that prints the document.</summary>
        public ICommand PrintDocumentCommand { get; private set; } = null!;

        /// <summary>Gets the command that scrolls to the offset given as its parameter.</summary>
        public ICommand ScrollToOffsetCommand { get; private set; } = null!;

        /// <summary>Gets the command that loads the document given as its parameter.</summary>
        public ICommand LoadDocumentCommand { get; private set; } = null!;

        /// <summary>Gets the command that saves the document to the stream given as its parameter.</summary>
        public ICommand SaveDocumentCommand { get; private set; } = null!;

        /// <summary>Gets the command that searches the text given as its parameter.</summary>
        public ICommand SearchTextCommand { get; private set; } = null!;

        /// <summary>Gets the command that undoes the last change.</summary>
        public ICommand UndoCommand { get; private set; } = null!;

        /// <summary>Gets the command that redoes the last undone change.</summary>
        public ICommand RedoCommand { get; private set; } = null!;

        /// <summary>Gets the command that removes all annotations.</summary>
        public ICommand RemoveAllAnnotationsCommand { get; private set; } = null!;
        #endregion

        #region Property wrappers
        /// <summary>Gets the number of the page currently displayed.</summary>
        public int PageNumber { get => (int)GetValue(PageNumberProperty); internal set => SetValue(PageNumberPropertyKey, value); }

        /// <summary>Gets the number of pages of the loaded document.</summary>
        public int PageCount { get => (int)GetValue(PageCountProperty); internal set => SetValue(PageCountPropertyKey, value); }

        /// <summary>Gets or sets the zoom factor.</summary>
        public double ZoomFactor { get => (float)GetValue(ZoomFactorProperty); set => SetValue(ZoomFactorProperty, (float)value); }

        /// <summary>Gets or sets the minimum zoom factor.</summary>
        public float MinZoomFactor { get => (float)GetValue(MinZoomFactorProperty); set => SetValue(MinZoomFactorProperty, value); }

        /// <summary>Gets or sets the maximum zoom factor.</summary>
        public float MaxZoomFactor { get => (float)GetValue(MaxZoomFactorProperty); set => SetValue(MaxZoomFactorProperty, value); }

        /// <summary>Gets the horizontal offset of the document.</summary>
        public double? HorizontalOffset { get => (double)GetValue(HorizontalOffsetProperty); internal set => SetValue(HorizontalOffsetPropertyKey, value); }

        /// <summary>Gets the vertical offset of the document.</summary>
        public double? VerticalOffset { get => (double)GetValue(VerticalOffsetProperty); internal set => SetValue(VerticalOffsetPropertyKey, value); }

        /// <summary>Gets the width of the document.</summary>
        public double ExtentWidth { get => (double)GetValue(ExtentWidthProperty); internal set => SetValue(ExtentWidthPropertyKey, value); }

        /// <summary>Gets the height of the document.</summary>
        public double ExtentHeight { get => (double)GetValue(ExtentHeightProperty); internal set => SetValue(ExtentHeightPropertyKey, value); }

        /// <summary>Gets whether the scroll head is shown.</summary>
        public bool ShowScrollHead { get => (bool)GetValue(ShowScrollHeadProperty); internal set => SetValue(ShowScrollHeadPropertyKey, value); }

        /// <summary>Gets or sets whether the built-in toolbars are shown.</summary>
        public bool ShowToolbars { get => (bool)GetValue(ShowToolbarsProperty); set => SetValue(ShowToolbarsProperty, value); }

        /// <summary>Gets or sets whether the outline view is visible.</summary>
        public bool IsOutlineViewVisible { get => (bool)GetValue(IsOutlineViewVisibleProperty); set => SetValue(IsOutlineViewVisibleProperty, value); }

        /// <summary>Gets or sets whether tapping a document link navigates to its destination.</summary>
        public bool EnableDocumentLinkNavigation { get => (bool)GetValue(EnableDocumentLinkNavigationProperty); set => SetValue(EnableDocumentLinkNavigationProperty, value); }

        /// <summary>Gets or sets whether tapping a hyperlink opens it.</summary>
        public bool EnableHyperlinkNavigation { get => (bool)GetValue(EnableHyperlinkNavigationProperty); set => SetValue(EnableHyperlinkNavigationProperty, value); }

        /// <summary>Gets or sets whether text selection is enabled.</summary>
        public bool EnableTextSelection { get => (bool)GetValue(EnableTextSelectionProperty); set => SetValue(EnableTextSelectionProperty, value); }

        /// <summary>Gets or sets the text selection settings.</summary>
        public TextSelectionSettings TextSelectionSettings { get => (TextSelectionSettings)GetValue(TextSelectionSettingsProperty); set => SetValue(TextSelectionSettingsProperty, value); }

        /// <summary>Gets whether a document is loaded.</summary>
        public bool IsDocumentLoaded => m_isDocumentLoaded;

        /// <summary>Gets the form fields of the loaded document.</summary>
        public ReadOnlyObservableCollection<FormField> FormFields => new ReadOnlyObservableCollection<FormField>(annotationsLoader?.FormFields ?? new ObservableCollection<FormField>());

        /// <summary>Gets the outline (bookmarks) of the loaded document.</summary>
        public ReadOnlyObservableCollection<OutlineElement> DocumentOutline => new ReadOnlyObservableCollection<OutlineElement>(documentOutline ??= new ObservableCollection<OutlineElement>());
        #endregion

        #region Theme property wrappers
        internal Brush DesktopToolbarIconIsHoveredColor => (Brush)GetValue(DesktopToolbarIconIsHoveredColorProperty);
        internal Brush DesktopToolbarIconIsPressedColor => (Brush)GetValue(DesktopToolbarIconIsPressedColorProperty);
        internal Brush DesktopToolbarStrokeSliderActiveFillColor => (Brush)GetValue(DesktopToolbarStrokeSliderActiveFillColorProperty);
        internal Brush DesktopToolbarStrokeSliderInActiveFillColor => (Brush)GetValue(DesktopToolbarStrokeSliderInActiveFillColorProperty);
        internal Color DesktopToolbarStrokeSliderThumbOverlayStyleColor => (Color)GetValue(DesktopToolbarStrokeSliderThumbOverlayStyleColorProperty);
        internal Brush DesktopToolbarStrokeSliderThumbStyleColor => (Brush)GetValue(DesktopToolbarStrokeSliderThumbStyleColorProperty);
        internal Brush MobileToolbarIconIsHoveredColor => (Brush)GetValue(MobileToolbarIconIsHoveredColorProperty);
        internal Brush PrimaryToolbarViewDesktopEntryViewBackgroundColor => (Brush)GetValue(PrimaryToolbarViewDesktopEntryViewBackgroundColorProperty);
        internal Brush PrimaryToolbarViewDesktopEntryViewFocusedColor => (Brush)GetValue(PrimaryToolbarViewDesktopEntryViewFocusedColorProperty);
        internal Brush PrimaryToolbarViewDesktopEntryViewTextColor => (Brush)GetValue(PrimaryToolbarViewDesktopEntryViewTextColorProperty);
        internal Brush PrimaryToolbarViewDesktopEntryViewUnFocusedColor => (Brush)GetValue(PrimaryToolbarViewDesktopEntryViewUnFocusedColorProperty);
        internal Color PrimaryToolbarViewDesktopSeparatorColor => (Color)GetValue(PrimaryToolbarViewDesktopSeparatorColorProperty);
        internal Color PrimaryToolbarViewEntryViewStrokeColor => (Color)GetValue(PrimaryToolbarViewEntryViewStrokeColorProperty);
        internal Brush StampContextMenuBackgroundColor => (Brush)GetValue(StampContextMenuBackgroundColorProperty);
        internal Brush StampContextMenuIsHoveredColor => (Brush)GetValue(StampContextMenuIsHoveredColorProperty);
        internal Brush StampContextMenuIsPressedColor => (Brush)GetValue(StampContextMenuIsPressedColorProperty);
        internal Color StampContextMenuSeparatorColor => (Color)GetValue(StampContextMenuSeparatorColorProperty);
        internal Color ToolbarBorderColor => (Color)GetValue(ToolbarBorderColorProperty);
        internal Brush ToolbarDesktopBackgroundColor => (Brush)GetValue(ToolbarDesktopBackgroundColorProperty);
        internal Brush ToolbarDesktopTextColor => (Brush)GetValue(ToolbarDesktopTextColorProperty);
        #endregion
    }
}
