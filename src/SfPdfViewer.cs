using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Annotations;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Core.Localization;
using Syncfusion.Maui.Themes;
using static Syncfusion.Maui.PdfViewer.ViewportManager;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.ApplicationModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Maui.ListView.Helpers;
using System.Collections.ObjectModel;
using Syncfusion.Maui.Toolbar;
#if ANDROID
#endif
#if WINDOWS
using Syncfusion.Maui.PdfViewer.Platform;
using Microsoft.UI.Xaml.Controls;
using Microsoft.Maui.Platform;
using UWPToBrush = Microsoft.UI.Xaml.Media.SolidColorBrush;
using Microsoft.UI.Xaml;
#endif
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents SfPdfViewer which includes different controls including PdfRenderer, PdfNavigator and Pdf annotation which can be shown or hidden and interacted as desired.
    /// </summary>
    public partial class SfPdfViewer : SfView, ITouchListener, IThemeElement
    {
        #region Private Fields

        /// <summary>
        /// Helps to check whether the document has been loaded successfully at least once.
        /// </summary>
        bool m_isDocumentLoaded;

        /// <summary>
        /// Represent the focused Sticky Note annotation.
        /// </summary>
        StickyNoteAnnotation? focusedStickyNote;

        /// <summary>
        /// Helps to check whether the control has been loaded successfully at least once.
        /// </summary>
        bool m_isControlLoaded;

        /// <summary>
        /// Viewport manager of SfPdfViewer.
        /// </summary>
	    ViewportManager m_viewportManager;

        /// <summary>
        /// Document manager of SfPdfViewer.
        /// </summary>
        PdfDocumentManager? m_documentManager;

        /// <summary>
        /// Text search manager of SfPdfViewer.
        /// </summary>
        TextSearchManager m_textSearchManager;

        /// <summary>
        /// Text info manager of SfPdfViewer.
        /// </summary>
        TextInfoManager m_textInfoManager;

        /// <summary>
        /// Primary background color of the toolbars.
        /// </summary>
        internal const string PrimaryBackgroundColor = "#F3EDF7";

        /// <summary>
        /// Primary foreground color of the toolbars.
        /// </summary>
        internal const string PrimaryForegroundColor = "#1C1B1F";

        /// <summary>
        /// To represent the annotation loader of SfPdfViewer.
        /// </summary>
        AnnotationsLoader? annotationsLoader;

        /// <summary>
        /// Internal reference of Scroll view used by the PdfViewer control.
        /// </summary>
        internal SfInteractiveScrollViewExt? ScrollView { get; set; }

        /// <summary>
        /// Internal reference of Loading indicator used by the PdfViewer control.
        /// </summary>
        internal BusyIndicator LoadingIndicator { get; set; }

        /// <summary>
        /// Internal reference of Document view used by the PdfViewer control.
        /// </summary>
        internal PdfDocumentView DocumentView { get; set; }

        /// <summary>
        /// Internal reference of Outline view. Used by control.
        /// </summary>
        internal OutlineView OutlineView { get; set; }

        /// <summary>
        /// Internal reference of Default Toolbar Grid view. Used by control.
        /// </summary>
        internal Grid? ToolbarGridView { get; set; }

        /// <summary>
        /// Group used to hold the PdfPages in a continuous view, where each  Group may contain one PdfPage.
        /// </summary>
        internal SinglePageViewContainer? SinglePageViewContainer { get; set; }

        /// <summary>
        /// Internal reference of Created Custom Stamp Obj used by control.
        /// </summary>
        internal StandardStamps? CreatedCustomStamp { get; set; }

        bool m_newDocumentLoad;

        /// <summary>
        /// Track changes such as ink annotation added / deleted ,Form Field Values Updated
        /// and document saved and used by control.
        /// </summary>
        ChangeTracker? changeTracker;

        /// <summary>
        /// Internal reference of ScrollHead view used by the PdfViewer control.
        /// </summary>
        internal ScrollHeadView ScrollHeadView { get; set; }

        /// <summary>
        /// Internal reference of ScrollHead view used by the PdfViewer control for single page.
        /// </summary>
        internal ScrollHeadView SinglePageScrollHeadView { get; set; }

        /// <summary>
        /// Flag representing if the zoom mode is changing.
        /// </summary>
        internal bool IsZoomModeChanging { get; set; }

        /// <summary>
        /// Flag representing if the single scroll view is initializing
        /// </summary>
        internal bool IsSinglePageScrollViewInitializing { get; set; } = false;

        /// <summary>
        /// Internal reference of horizontal scrollable indicator End grid.
        /// </summary>
        internal Grid? ScrollableIndicatorEnd { get; set; }

        /// <summary>
        /// Internal reference of horizontal scrollable indicator Start grid.
        /// </summary>
        internal Grid? ScrollableIndicatorStart { get; set; }

        /// <summary>
        /// Internal reference of Toolbar View Mobile.
        /// </summary>
        internal TopToolbarView TopToolbarMobile { get; set; }

        /// <summary>
        /// Internal reference of Toolbar View Mobile.
        /// </summary>
        internal BottomToolbarView BottomToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Default Toolbar View Mobile for scrollable container.
        /// </summary>
        internal ScrollableViewContainer ScrollViewGridMobile { get; set; }


        /// <summary>
        /// Internal reference of Top Toolbar Grid View Mobile.
        /// </summary>
        internal Grid? TopToolbarGridViewMobile { get; set; }


        /// <summary>
        /// Internal reference of Bottom Toolbar Grid View Mobile.
        /// </summary>
        internal Grid? BottomToolbarGridViewMobile { get; set; }


        /// <summary>
        /// Internal reference of More Option Toolbar Layout View Mobile.
        /// </summary>
        internal Border MoreOptionToolbarLayoutViewMobile { get; set; }

        private Border? stampMoreOptionLayoutViewDesktop;
        internal Border StampMoreOptionLayoutViewDesktop => stampMoreOptionLayoutViewDesktop!;

        private ScrollableViewContainer? scrollViewGridDesktop;
        private Border? moreOptionToolbarLayoutViewDesktop;
        private Toolbar? moreOptionToolbarViewDesktop;
        private SearchDialog? searchDialog;
        private FileOperationListView? fileOperationListView;
        private ViewModeOptions? viewModeOptionsDesktop;
        private StickyNoteIconListView? stickyNoteIconListView;
        private Point pointerPosition;


        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal ShapeAnnotationsToolbarView ShapeAnnotationsToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal StickyNoteIconsToolbarView StickyNoteIconsViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView FreeTextEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView InkEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView EraserEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView LineEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView ArrowEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView RectangleEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView CircleEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView PolygonEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView PolylineEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView HighlightEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView StrikeOutEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView UnderlineEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView SquigglyEditToolbarViewMobile { get; set; }
        /// <summary>
        /// Internal reference of Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView StickyNoteEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal SecondaryAnnotationToolbarView StampEditToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Mobile.
        /// </summary>
        internal TextMarkupToolbarView TextMarkupToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of More Option Toolbar Layout Mobile.
        /// </summary>
        internal Toolbar? MoreOptionToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Match Case Toolbar Layout Mobile.
        /// </summary>
        internal MoreOptionToolbarLayout? MatchCaseToolbarLayoutMobile { get; set; }

        /// <summary>
        /// Internal reference of Standard Stamp View Dialog Mobile.
        /// </summary>
        internal StampViewDialog? StampViewDialogMobile { get; set; }

        /// <summary>
        /// Internal reference of Custom Stamp View Dialog Desktop.
        /// </summary>
        internal CustomStampDialog? CustomStampViewDialog { get; set; }

        /// <summary>
        /// Internal reference of Custom Stamp View Dialog Mobile.
        /// </summary>
        internal CustomStampDialogMobile? CustomStampViewDialogMobile { get; set; }

        /// <summary>
        /// Internal reference of Search Toolbar View Mobile.
        /// </summary>
        internal Toolbar? SearchToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Slider Toolbar View Mobile.
        /// </summary>
        internal SliderToolbarView SliderToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Color Toolbar View Mobile.
        /// </summary>
        internal ColorToolbarView ColorToolbarViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Page Count Label View.
        /// </summary>
        internal PageCountLabelView PageCountLabelView { get; set; }

        /// <summary>
        /// Internal reference of Page Settings Layout View Mobile.
        /// </summary>
        internal PageSettingsLayoutView PageSettingsLayoutViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Zoom Mode View Mobile.
        /// </summary>
        internal ZoomModeView ZoomModeViewMobile { get; set; }

        /// <summary>
        /// Internal reference of Page Layout Mode Toolbar Mobile.
        /// </summary>
        internal PageLayoutModeToolbar PageSettingsLayoutMobile { get; set; }

        /// <summary>
        /// Internal reference of Zoom Mode Toolbar Mobile.
        /// </summary>
        internal ZoomToolbar ZoomModeToolbarMobile { get; set; }

        /// <summary>
        /// Internal reference of Primary Toolbar Grid View Desktop.
        /// </summary>
        internal Grid? PrimaryToolbarGridViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Toolbar View Desktop.
        /// </summary>
        internal PrimaryToolbarViewDesktop TopToolbarDesktop { get; set; }

        /// <summary>
        /// Internal reference of Secondary Toolbar Grid View Desktop.
        /// </summary>
        internal Grid SecondaryToolbarGridViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop AnnotationsToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Default Toolbar View Desktop for Scrollable container.
        /// </summary>
        internal ScrollableViewContainer ScrollViewGridDesktop { set => scrollViewGridDesktop = value; }

        /// <summary>
        /// Internal reference of More Option Toolbar Layout View Desktop.
        /// </summary>
        internal Border MoreOptionToolbarLayoutViewDesktop { set => moreOptionToolbarLayoutViewDesktop = value; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop ShapeAnnotationsToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop FreeTextSecondaryAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop InkSecondaryAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop EraserSecondaryAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop LineSecondaryAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop ArrowSecondaryAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop RectangleSecondaryAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop CircleSecondaryAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop PolygonSecondaryAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop PolylineSecondaryAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop HighlightAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop StrikeOutAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop UnderlineAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop SquigglyAnnotationToolbarViewDesktop { get; set; }
        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop StickyNoteSecondaryAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop StampAnnotationToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Annotation Toolbar View Desktop.
        /// </summary>
        internal AnnotationsToolbarViewDesktop TextMarkupToolbarViewDesktop { get; set; }

        /// <summary>
        /// Internal reference of Standard Stamp List View Desktop used by the PdfViewer control.
        /// </summary>
        internal StampListView StandardStampListView { get; set; }

        /// <summary>
        /// Internal reference of Custom Stamp List View Desktop used by the PdfViewer control.
        /// </summary>
        internal CustomStampListView CustomStampListView { get; set; }

        /// <summary>
        /// Internal reference of Stamp ContextMenu.
        /// </summary>
        internal StampContextMenu StampContextMenu { get; set; }

        /// <summary>
        /// Internal reference of TextMarkupAnnotation List View Desktop used by the PdfViewer control.
        /// </summary>
        internal TextMarkupAnnotationListView TextMarkupAnnotationListView { get; set; }

        /// <summary>
        /// Internal reference of ShapeAnnotationListView Desktop used by the PdfViewer control.
        /// </summary>
        internal ShapeAnnotationListView ShapeAnnotationListView { get; set; }

        /// <summary>
        /// Internal reference of Find List View Mobile used by the PdfViewer control.
        /// </summary>
        internal SearchDialog SearchDialog => searchDialog!;

        /// <summary>
        /// Internal reference of Font Size List View Desktop used by the PdfViewer control.
        /// </summary>
        internal FontSizeListView FontSizeListView { get; set; }

        /// <summary>
        /// Internal reference of Color Palette Desktop used by the PdfViewer control.
        /// </summary>
        internal ColorPalette ColorPalette { get; set; }

        /// <summary>
        /// Internal reference of Opacity Palette used by the PdfViewer control.
        /// </summary>
        internal OpacityPalette OpacityPalette { get; set; }

        /// <summary>
        /// Internal reference of Color Palette Desktop used by the PdfViewer control.
        /// </summary>
        internal FreeTextColorPalette FreeTextColorPalette { get; set; }

        /// <summary>
        /// Internal reference of Thickness Palette Desktop used by the PdfViewer control.
        /// </summary>
        internal ThicknessPalette ThicknessPalette { get; set; }

        /// <summary>
        /// Internal reference of StrokeAndFillColorPalette Desktop used by the PdfViewer control.
        /// </summary>
        internal StrokeAndFillColorPalette StrokeAndFillColorPalette { get; set; }

        /// <summary>
        /// Internal reference of Document View Mode List View Desktop used by the PdfViewer control.
        /// </summary>
        internal ViewModeOptions ViewModeOptionsDesktop { get => viewModeOptionsDesktop!; }

        /// <summary>
        /// Internal reference of Page Size List View Desktop used by the PdfViewer control.
        /// </summary>
        internal PageSizeListView PageSizeListView { get; set; }

        /// <summary>
        /// Internal reference of Read-only Sticky note icons List View Desktop used by the PdfViewer control.
        /// </summary>
        internal StickyNoteIconListView StickyNoteIconListView { get => stickyNoteIconListView!; }

        /// <summary>
        /// Internal reference of Sticky note icons dialog without text markup editing feature is enabled.
        /// </summary>
        internal StickyNoteDialog StickyNoteDialog { get; set; }

        PasswordDialog? passwordDialog;
        private PasswordRequestedEventArgs? m_passwordRequestedEventArgs;
        MessageDialog? messageDialog;
        PageNavigationErrorDialog? pageNavigationErrorMessage;
        HyperlinkDialog? hyperlinkDialog;
        private KeyboardGestureManager? m_keyboardGestureManager;
        ListBoxFormFieldListDialog? listBoxFormFieldListDialog;
        ComboBoxFormFieldListDialog? comboBoxFormFieldListDialog;
        FreeTextDialog? freeTextDialog;

        double? m_zoomToRequest = null;
        Point? m_scrollToRequest = null;
        ZoomMode? m_zoomModeRequest = null;

        int? m_goToPageRequest = null;
        string? m_password = null;
        FlattenOptions? flattenOptions = FlattenOptions.None;
        System.Threading.CancellationTokenSource? m_cancellationTokenSource = null;
        bool? m_isAsynchronousLoadRequest = null;

        private double? m_density = null;
        ObservableCollection<OutlineElement>? documentOutline;

        /// <summary>
        /// Gets the collection of toolbars of the SfPdfViewer.
        /// </summary>
        public ToolbarCollection Toolbars { get; } = new ToolbarCollection();

        /// <summary>
        /// Gets or sets a value indicating whether the page navigation error dialog should be displayed when there is an 
        /// issue with PageNumber property. 
        /// </summary>
        public bool EnablePageNavigationDialog { get; set; } = true;


        /// <summary>
        /// Represent the annotation settings of the SfPdfViewer.
        /// </summary>
        public AnnotationSettings AnnotationSettings { get; private set; } = new();

        private bool pendingStateFlag = false;

        bool eraserPressed = false;
        List<InkAnnotation> BackUpAnnotations = new List<InkAnnotation>();
        Syncfusion.Maui.Core.Annotations.InkEraserView? eraserPointer;
        bool modificationMade = false;
        private DisplayOrientation previousDeviceOrientation;
        FreeTextAnnotation? freeText;
        Border? toast;
        Label? toastText;
        internal SfToolbar? previousToolbar;
        PrintService? printService;
        PageLayoutMode m_pageLayoutModeRequest = PageLayoutMode.Continuous;
        internal TooltipHelper tooltipHelper = null;
        SignatureViewOverlay? signatureViewOverlay;
        private SecondaryAnnotationToolbarViewModel secondaryAnnotationToolbarViewModel = new SecondaryAnnotationToolbarViewModel();
        List<Annotation> redactedTextMarkupAnnotations = new List<Annotation>();
        #endregion

        #region Bindable Properties Declaration

        static readonly BindableProperty ControlBackgroundColorProperty = BindableProperty.Create(nameof(ControlBackgroundColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#F3EDF7") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#F3EDF7") }
            ]
        });

        static readonly BindableProperty ToolbarDesktopBackgroundColorProperty = BindableProperty.Create(nameof(ToolbarDesktopBackgroundColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#F3EDF7") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#F3EDF7") }
            ]
        });

        static readonly BindableProperty ToolbarDesktopTextColorProperty = BindableProperty.Create(nameof(ToolbarDesktopTextColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#1C1B1F") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#1C1B1F") }
            ]
        });

        static readonly BindableProperty ToolbarBorderColorProperty = BindableProperty.Create(nameof(ToolbarBorderColor), typeof(Color), typeof(SfPdfViewer), Color.FromArgb("#F3EDF7"));

        static readonly BindableProperty PrimaryToolbarViewDesktopEntryViewBackgroundColorProperty = BindableProperty.Create(nameof(PrimaryToolbarViewDesktopEntryViewBackgroundColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#F3EDF7") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#F3EDF7") }
            ]
        });

        static readonly BindableProperty PrimaryToolbarViewDesktopEntryViewTextColorProperty = BindableProperty.Create(nameof(PrimaryToolbarViewDesktopEntryViewTextColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#1C1B1F") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#1C1B1F") }
            ]
        });

        static readonly BindableProperty PrimaryToolbarViewDesktopEntryViewFocusedColorProperty = BindableProperty.Create(nameof(PrimaryToolbarViewDesktopEntryViewFocusedColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#6750A4") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#6750A4") }
            ]
        });

        static readonly BindableProperty PrimaryToolbarViewDesktopEntryViewUnFocusedColorProperty = BindableProperty.Create(nameof(PrimaryToolbarViewDesktopEntryViewUnFocusedColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#938F99") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#938F99") }
            ]
        });

        static readonly BindableProperty PrimaryToolbarViewDesktopSeparatorColorProperty = BindableProperty.Create(nameof(PrimaryToolbarViewDesktopSeparatorColor), typeof(Color), typeof(SfPdfViewer), Color.FromArgb("#CAC4D0"));

        static readonly BindableProperty StampContextMenuSeparatorColorProperty = BindableProperty.Create(nameof(StampContextMenuSeparatorColor), typeof(Color), typeof(SfPdfViewer), Color.FromArgb("#CAC4D0"));

        static readonly BindableProperty PrimaryToolbarViewEntryViewStrokeColorProperty = BindableProperty.Create(nameof(PrimaryToolbarViewEntryViewStrokeColor), typeof(Color), typeof(SfPdfViewer), Color.FromArgb("#CAC4D0"));

        static readonly BindableProperty DesktopToolbarStrokeSliderActiveFillColorProperty = BindableProperty.Create(nameof(DesktopToolbarStrokeSliderActiveFillColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#6750A4") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#6750A4") }
            ]
        });

        static readonly BindableProperty DesktopToolbarStrokeSliderInActiveFillColorProperty = BindableProperty.Create(nameof(DesktopToolbarStrokeSliderInActiveFillColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#ADA7B2") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#ADA7B2") }
            ]
        });

        static readonly BindableProperty DesktopToolbarStrokeSliderThumbStyleColorProperty = BindableProperty.Create(nameof(DesktopToolbarStrokeSliderThumbStyleColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#6750A4") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#6750A4") }
            ]
        });

        static readonly BindableProperty DesktopToolbarStrokeSliderThumbOverlayStyleColorProperty = BindableProperty.Create(nameof(DesktopToolbarStrokeSliderThumbOverlayStyleColor), typeof(Color), typeof(SfPdfViewer), Color.FromArgb("#8950C4F"));

        static readonly BindableProperty DesktopToolbarIconIsPressedColorProperty = BindableProperty.Create(nameof(DesktopToolbarIconIsPressedColor), typeof(Brush), typeof(SfPdfViewer), new SolidColorBrush(Color.FromArgb("#EADDFF")));
        static readonly BindableProperty DesktopToolbarIconIsHoveredColorProperty = BindableProperty.Create(nameof(DesktopToolbarIconIsHoveredColor), typeof(Brush), typeof(SfPdfViewer), new SolidColorBrush(Color.FromArgb("#F5EEFA")));
        static readonly BindableProperty StampContextMenuBackgroundColorProperty = BindableProperty.Create(nameof(StampContextMenuBackgroundColor), typeof(Brush), typeof(SfPdfViewer), new SolidColorBrush(Color.FromArgb("#FEF7FF")));
        static readonly BindableProperty StampContextMenuIsPressedColorProperty = BindableProperty.Create(nameof(StampContextMenuIsPressedColor), typeof(Brush), typeof(SfPdfViewer), new SolidColorBrush(Color.FromArgb("#F2ECF4")));
        static readonly BindableProperty StampContextMenuIsHoveredColorProperty = BindableProperty.Create(nameof(StampContextMenuIsHoveredColor), typeof(Brush), typeof(SfPdfViewer), new SolidColorBrush(Color.FromArgb("#E6E0E9")));
        static readonly BindableProperty MobileToolbarIconIsPressedColorProperty = BindableProperty.Create(nameof(MobileToolbarIconIsPressedColor), typeof(Brush), typeof(SfPdfViewer), new SolidColorBrush(Color.FromArgb("#EADDFF")));
        static readonly BindableProperty MobileToolbarIconIsHoveredColorProperty = BindableProperty.Create(nameof(MobileToolbarIconIsHoveredColor), typeof(Brush), typeof(SfPdfViewer), new SolidColorBrush(Color.FromArgb("#F5EEFA")));

        static readonly BindableProperty MobileToolbarBackgroundColorProperty = BindableProperty.Create(nameof(MobileToolbarBackgroundColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#F3EDF7") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#F3EDF7") }
            ]
        });

        static readonly BindableProperty MobileSearchBusyIndicatorColorProperty = BindableProperty.Create(nameof(MobileSearchBusyIndicatorColor), typeof(Color), typeof(SfPdfViewer), Color.FromArgb("#6750A4"));
        static readonly BindableProperty MobileSeparatorColorProperty = BindableProperty.Create(nameof(MobileSeparatorColor), typeof(Color), typeof(SfPdfViewer), Color.FromArgb("#CAC4D0"));
        static readonly BindableProperty ToastBackgroundColorProperty = BindableProperty.Create(nameof(ToastBackgroundColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#313033") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#313033") }
            ]
        });

        static readonly BindableProperty ToastTextColorProperty = BindableProperty.Create(nameof(ToastTextColor), typeof(Color), typeof(SfPdfViewer), Color.FromArgb("#F4EFF4"));

        static readonly BindableProperty MobileToolbarTextColorProperty = BindableProperty.Create(nameof(MobileToolbarTextColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#1C1B1F") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#1C1B1F") }
            ]
        });

        static readonly BindableProperty MobileToolbarSliderActiveFillColorProperty = BindableProperty.Create(nameof(MobileToolbarSliderActiveFillColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#6750A4") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#6750A4") }
            ]
        });

        static readonly BindableProperty MobileToolbarSliderInActiveFillColorProperty = BindableProperty.Create(nameof(MobileToolbarSliderInActiveFillColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#ADA7B2") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#ADA7B2") }
            ]
        });

        static readonly BindableProperty MobileToolbarSliderThumbStyleColorProperty = BindableProperty.Create(nameof(MobileToolbarSliderThumbStyleColor), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops =
            [
                new() { Offset = 0.0f, Color = Color.FromArgb("#6750A4") },
                new() { Offset = 1.0f, Color = Color.FromArgb("#6750A4") }
            ]
        });

        static readonly BindableProperty PageLayoutModeSelectionColorProperty = BindableProperty.Create(nameof(PageLayoutModeSelectionColor), typeof(Brush), typeof(SfPdfViewer), new SolidColorBrush(Color.FromArgb("#EADDFF")));

        static readonly BindableProperty ScrollableIndicatorColorProperty = BindableProperty.Create(nameof(ScrollableIndicatorColor), typeof(Color), typeof(SfPdfViewer), Color.FromArgb("#6750A4"));

        internal static readonly BindableProperty TooltipBackgroundProperty = BindableProperty.Create(nameof(TooltipBackground), typeof(Brush), typeof(SfPdfViewer), new LinearGradientBrush()
        {
            StartPoint = new Point(0, 0),
            EndPoint = new Point(1, 0),
            GradientStops = [
                new GradientStop { Offset = 0.0f, Color = Color.FromArgb("#FEF7FF") },
                new GradientStop { Offset = 1.0f, Color = Color.FromArgb("#FEF7FF") },
            ],
        });

        internal static readonly BindableProperty TooltipTextColorProperty = BindableProperty.Create(nameof(TooltipTextColor), typeof(Color), typeof(SfPdfViewer), Color.FromArgb("#1C1B1F"));

        internal static readonly BindableProperty TooltipTextSizeProperty = BindableProperty.Create(nameof(TooltipTextSize), typeof(double), typeof(SfPdfViewer), 12d,
            propertyChanged: (d, o, n) =>
            {
                if (d is SfPdfViewer sfPdfViewer)
                {
                    if (sfPdfViewer.tooltipHelper != null)
                        sfPdfViewer.tooltipHelper.TooltipLabel.FontSize = (double)n;
                    if (sfPdfViewer.TopToolbarMobile != null && sfPdfViewer.BottomToolbarViewMobile != null)
                    {
                        sfPdfViewer?.TopToolbarMobile?.moreMatchCaseToolbarView?.Invalidate();
                        sfPdfViewer?.BottomToolbarViewMobile?.moreOptionsToolbarView?.Invalidate();
                    }
                }
            });

        /// <summary>
        /// The bindable property to indicates whether to show the outline view.
        /// </summary>
        public static readonly BindableProperty IsOutlineViewVisibleProperty =
            BindableProperty.Create(nameof(IsOutlineViewVisible),
                typeof(bool),
                typeof(SfPdfViewer),
                false,
                BindingMode.Default,
                null,
                propertyChanged: (d, o, n) =>
                {
                    if (d is SfPdfViewer viewer)
                    {
                        if ((bool)n)
                            viewer.ShowOutlineView();
                        else
                            viewer.OutlineView?.Close();
                    }
                });

        /// <summary>
        /// The bindable property to indicates whether to show the toolbars (top and bottom).
        /// </summary>
        public static readonly BindableProperty ShowToolbarsProperty =
            BindableProperty.Create(nameof(ShowToolbars),
                typeof(bool),
                typeof(SfPdfViewer),
                true,
                BindingMode.Default,
                null,
                propertyChanged: (d, o, n) =>
                {
                    if (d is SfPdfViewer viewer)
                    {
                        if ((bool)n)
                            viewer.ShowToolbar();
                        else
                            viewer.HideToolbar();
                    }
                }
                );

        /// <summary>
        /// This is the bindable property for MinZoomFactor.
        /// </summary>
        public static readonly BindableProperty MinZoomFactorProperty =
            BindableProperty.Create(nameof(MinZoomFactor),
                typeof(float),
                typeof(SfPdfViewer),
                1f,
                BindingMode.Default,
                null,
        propertyChanged: (d, o, n) =>
        {
            if (d is SfPdfViewer viewer)
            {
                viewer.ViewportManager.MinimumZoomLevel = (float)n;
                if (viewer.ScrollView != null) viewer.ScrollView.MinZoomFactor = (float)n;
            }
        });

        /// <summary>
        /// The bindable property to indicates the maximum zoom percentage value.
        /// </summary>
        public static readonly BindableProperty MaxZoomFactorProperty =
            BindableProperty.Create(nameof(MaxZoomFactor),
                typeof(float),
                typeof(SfPdfViewer),
                10f,
                BindingMode.Default,
                null,
        propertyChanged: (d, o, n) =>
        {
            if (d is SfPdfViewer viewer)
            {
                viewer.ViewportManager.MaximumZoomLevel = (float)n;
                if (viewer.ScrollView != null) viewer.ScrollView.MaxZoomFactor = (float)n;
            }
        });

        /// <summary>
        /// The bindable property to indicates the zoom factor of the document.
        /// </summary>
        public static readonly BindableProperty ZoomFactorProperty =
            BindableProperty.Create(nameof(ZoomFactor),
                typeof(float),
                typeof(SfPdfViewer),
                1f,
                BindingMode.Default,
                null,
                propertyChanged: (d, o, n) =>
                {
                    if (d is SfPdfViewer viewer)
                    {
                        viewer.ZoomTo((float)n);
                    }
                },
                coerceValue: (bindable, value) =>
                {
                    if (bindable is SfPdfViewer pdfViewer)
                        return pdfViewer.ViewportManager?.ValidateBoundedZoomLevel((float)value);
                    return value;
                });

        /// <summary>
        /// The bindable property to indicates the current page number of the document currently displayed in the PDF Viewer control.
        /// </summary>
        public static readonly BindableProperty PageNumberProperty =
            (PageNumberPropertyKey = BindableProperty.CreateReadOnly(nameof(PageNumber), typeof(int), typeof(SfPdfViewer), 0)).BindableProperty;

        /// <summary>
        /// The bindable property to indicates the count of page.
        /// </summary>
        public static readonly BindableProperty PageCountProperty =
            (PageCountPropertyKey = BindableProperty.CreateReadOnly(nameof(PageCount),
                typeof(int),
                typeof(SfPdfViewer),
                0, BindingMode.Default,
                null)).BindableProperty;

        /// <summary>
        /// The bindable property to indicates the PDF document to be loaded in the PDF viewer control.
        /// </summary>
        public static readonly BindableProperty DocumentSourceProperty =
            BindableProperty.Create(nameof(DocumentSource),
                typeof(object),
                typeof(SfPdfViewer),
                default(Stream),
                BindingMode.Default,
                propertyChanged: (d, o, n) =>
                {
                    try
                    {
                        if (d is SfPdfViewer viewer)
                        {
                            ///This method is called when setting the DocumentSource property, but also
                            ///gets called when the BindingContext is set, with default values for all
                            ///of the properties.When properties are set in XAML they are applied in
                            /// alphabetical order.Passwordis applied before DocumentSource, so be
                            /// aware that this method will be called again after DocumentSource is applied
                            /// by the XAML parser
                            ///
                            if (viewer.m_isControlLoaded && viewer.m_isAsynchronousLoadRequest != true)
                            {
                                viewer.LoadDocumentAsync(viewer.DocumentSource);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine(ex.Message);
                    }
                },
                validateValue:(d, value) =>
                {
                    if (d is SfPdfViewer viewer)
                    {
                        if (viewer.LoadingIndicator != null)
                            viewer.LoadingIndicator.IsBusy = true;
                    }
                    return true;
                });

        public static readonly BindableProperty AnnotationModeProperty =
            BindableProperty.Create(nameof(AnnotationMode),
                typeof(Maui.PdfViewer.AnnotationMode),
                typeof(SfPdfViewer),
                Maui.PdfViewer.AnnotationMode.None,
                BindingMode.Default,
                null,
                async (d, o, n) =>
                {
                    if (d is SfPdfViewer pdfViewer && pdfViewer.IsDocumentLoaded)
                    {
                        var annotationMode = (Maui.PdfViewer.AnnotationMode)n;

                        if (annotationMode != Maui.PdfViewer.AnnotationMode.FreeText)
                            pdfViewer.UpdateFreeText();

                        // Queue a re-render for all visible pages.
                        pdfViewer.DocumentView.UpdateVisiblePages();

                        // Cancel any running data loading task.
                        if (pdfViewer.m_cancellationTokenSource != null && !pdfViewer.m_cancellationTokenSource.IsCancellationRequested)
                        {
                            pdfViewer.m_cancellationTokenSource.Cancel();
                            pdfViewer.m_cancellationTokenSource.Dispose();
                        }

                        pdfViewer.OnAnnotationModeChanged(annotationMode);
                        if (annotationMode == Maui.PdfViewer.AnnotationMode.None)
                        {
                            if (pdfViewer.m_pageLayoutModeRequest != pdfViewer.m_documentManager?.PageLayoutMode)
                                pdfViewer.PageLayoutMode = pdfViewer.m_pageLayoutModeRequest;
                            pdfViewer.ScrollView?.SetScrollRequest(pdfViewer.DocumentView!.ScrollOffset);
                        }

                        if (pdfViewer.SinglePageViewContainer != null
                            && pdfViewer.SinglePageViewContainer.Count > 0)
                        {

                            // Maintain single page view scroll position while change AnnotationMode.
                            var scrollValue = pdfViewer.SinglePageViewContainer!.SelectedChild!.ScrollView!.ScrollY;

                            // IsExistingPageLayoutChanged is not updated while using pdfViewer.PageLayoutMode = pdfViewer.m_pageLayoutModeRequest. So, invoke the method here to restore the scroll position.
                            if (annotationMode == Maui.PdfViewer.AnnotationMode.None)
                                await pdfViewer.IsExistingPageLayoutChanged();

                            pdfViewer.SinglePageViewContainer.SelectedChild!.ScrollView!.ScrollY = scrollValue;
                        }
                    }
                });

        ///<summary>
        /// The bindable property to indicates the vertical offset value of the document which currently displays in PdfViewer control.
        /// </summary>
        public static readonly BindableProperty VerticalOffsetProperty =
            (VerticalOffsetPropertyKey = BindableProperty.CreateReadOnly(nameof(VerticalOffset),
                typeof(double),
                typeof(SfPdfViewer),
                0d,
                BindingMode.Default,
                null,
                null)).BindableProperty;


        /// <summary>
        /// The bindable property to indicates the horizontal offset value of the document which currently displays in PdfViewer control.
        /// </summary>

        public static readonly BindableProperty HorizontalOffsetProperty =
            (HorizontalOffsetPropertyKey = BindableProperty.CreateReadOnly(nameof(HorizontalOffset),
                typeof(double),
                typeof(SfPdfViewer),
                0d,
                BindingMode.Default,
                null,null)).BindableProperty;

        /// <summary>
        ///  The bindable property to indicates the height of the PDF document used by PDF viewer control.
        /// </summary>
        public static readonly BindableProperty ExtentHeightProperty =
            (ExtentHeightPropertyKey = BindableProperty.CreateReadOnly(nameof(ExtentHeight),
                typeof(double),
                typeof(SfPdfViewer),
                0d,
                BindingMode.Default,
                null,
                null)).BindableProperty;

        /// <summary>
        /// The bindable property to indicates the width of the PDF document used by PDF viewer control.
        /// </summary>
        public static readonly BindableProperty ExtentWidthProperty =
            (ExtentWidthPropertyKey = BindableProperty.CreateReadOnly(nameof(ExtentWidth),
                typeof(double),
                typeof(SfPdfViewer),
                0d,
                BindingMode.Default,
                null,
                null)).BindableProperty;

        /// <summary>
        /// The bindable property to indicates a value whether it can show scroll head.
        /// </summary>
        public static readonly BindableProperty ShowScrollHeadProperty =
            (ShowScrollHeadPropertyKey = BindableProperty.CreateReadOnly(nameof(ShowScrollHead),
                typeof(bool),
                typeof(SfPdfViewer),
                true,
                BindingMode.Default,
                null,
                null)).BindableProperty;

        /// <summary>
        /// The bindable property to indicates whether to enable document link navigation when a bookmark link is tapped.
        /// </summary>
        public static readonly BindableProperty EnableDocumentLinkNavigationProperty =
            BindableProperty.Create(nameof(EnableDocumentLinkNavigation),
                typeof(bool),
                typeof(SfPdfViewer),
                true,
				BindingMode.Default,
				null,
                propertyChanged: (d, o, n) =>
                {
                    if (d is SfPdfViewer pdfViewer)
                    {
                        bool isEnabled = (bool)n;
                        if (pdfViewer.annotationsLoader != null)
                            pdfViewer.annotationsLoader.EnableDocumentLinkNavigation = isEnabled;
                    }
                });

        /// <summary>
        /// The bindable property to indicates whether to enable external hyperlink navigation when tapping an external link.
        /// </summary>
        public static readonly BindableProperty EnableHyperlinkNavigationProperty =
            BindableProperty.Create(nameof(EnableHyperlinkNavigation),
                typeof(bool),
                typeof(SfPdfViewer),
                false,
				BindingMode.Default,
				null,
                propertyChanged: (d, o, n) =>
                {
                    if (d is SfPdfViewer pdfViewer)
                    {
                        bool isEnabled = (bool)n;
                        if (pdfViewer.annotationsLoader != null)
                            pdfViewer.annotationsLoader.EnableHyperlinkNavigation = isEnabled;
                    }
                });

        /// <summary>
        /// The bindable property to indicates the text search setting implements for text search.
        /// </summary>
        public static readonly BindableProperty TextSearchSettingsProperty =
            BindableProperty.Create(nameof(TextSearchSettings),
                typeof(TextSearchSettings),
                typeof(SfPdfViewer),
                null,
				BindingMode.Default,
				null,
                propertyChanged: OnTextSearchSettingsPropertyChanged,
                defaultValueCreator: (d) =>
                {
                    return new TextSearchSettings();
                });

        /// <summary>
        /// The bindable property to indicates the text selection setting implements for text selection.
        /// </summary>
        public static readonly BindableProperty TextSelectionSettingsProperty =
            BindableProperty.Create(nameof(TextSelectionSettings),
                typeof(TextSelectionSettings),
                typeof(SfPdfViewer),
                null,
				BindingMode.Default,
				null,
                propertyChanged: OnTextSelectionSettingsPropertyChanged,
                defaultValueCreator: (d) =>
                {
                    return new TextSelectionSettings();
                });

        /// <summary>
        /// The bindable property to indicates whether the text selection should be enabled.
        /// </summary>
        public static readonly BindableProperty EnableTextSelectionProperty =
            BindableProperty.Create(nameof(EnableTextSelection),
                typeof(bool),
                typeof(SfPdfViewer),
                false,
				BindingMode.Default,
				null,
                propertyChanged: (d, o, n) =>
                {
                    if (d is SfPdfViewer viewer && viewer.m_textInfoManager != null) viewer.m_textInfoManager.EnableTextSelection = (bool)n;
                });

        /// <summary>
        /// The bindable property to indicates the page layout of the PdfViewer.
        /// </summary>
        public static readonly BindableProperty PageLayoutModeProperty =
            BindableProperty.Create(nameof(PageLayoutMode),
                typeof(PageLayoutMode),
                typeof(SfPdfViewer),
                PageLayoutMode.Continuous,
				BindingMode.Default,
				null,
                propertyChanged: (d, o, n) =>
                {
                    if (d is SfPdfViewer pdfViewer && pdfViewer.IsDocumentLoaded)
                    {
                        pdfViewer.OnPageLayoutModeChanged((PageLayoutMode)n);
                    }
                }
            );

        /// <summary>
        /// The bindable property to indicates the zoom mode of the PdfViewer.
        /// </summary>
        public static readonly BindableProperty ZoomModeProperty =
            BindableProperty.Create(nameof(ZoomMode),
                typeof(ZoomMode),
                typeof(SfPdfViewer),
                ZoomMode.FitToPage,
				BindingMode.Default,
				null,
                propertyChanged: (d, o, n) =>
                {
                    if (d is SfPdfViewer pdfViewer && pdfViewer.IsDocumentLoaded)
                    {
                        pdfViewer.OnZoomModeChanged((ZoomMode)n);
                    }
                }
                );
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfPdfViewer"/> class.
        /// </summary>
        [RequiresUnreferencedCode("The SfPdfViewer Constructor is not trim compatible")]
        public SfPdfViewer()
        {
            InitializeComponent();
            this.previousDeviceOrientation = DeviceDisplay.MainDisplayInfo.Orientation;
            LicenseHelper.ValidateLicense(this, false);
            LocalizationResourceAccessor.InitializeDefaultResource("Syncfusion.Maui.PdfViewer.Resources.SfPdfViewer");
            this.HandlerChanged += SfPdfViewer_HandlerChanged;
        }
        #endregion
    }
}
