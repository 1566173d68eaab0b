/*
 * Part of the PDF viewer control that builds the mobile annotation toolbars, shows one of them at
 * a time in the bottom toolbar grid, and reacts to ink and eraser setting changes.
 * InitializeAnnotationToolbarViewMobile creates each secondary toolbar view once and registers it
 * in Toolbars. RenderToolbarView then attaches a toolbar to BottomToolbarGridViewMobile on its
 * first use, hides the one shown before it through the shared previousToolbar field, and shows or
 * hides buttons depending on SelectedAnnotation. The settings handlers pass thickness, stylus and
 * colour changes on to the page views, the eraser pointer, the scroll view and any ink not yet
 * confirmed. The remaining members wrap bindable properties, turning brush values into colours
 * where needed.
 */
using System.ComponentModel;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Graphics.Internals;
using Syncfusion.Maui.Themes;
using Syncfusion.Maui.Toolbar;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a control that displays and navigates PDF documents.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>Bind PDF Document source:</b> The <see cref="DocumentSource"/> property of the SfPdfViewer is used to set the PDF document source.
    /// </para>
    /// <code>
    /// <b>&lt;ContentPage xmlns="http://schemas.microsoft.com/dotnet/2021/maui"
    ///              xmlns:x="http://schemas.microsoft.com/winfx/2009/xaml"
    ///              xmlns:syncfusion="clr-namespace:Syncfusion.Maui.PdfViewer;assembly=Syncfusion.Maui.PdfViewer"
    ///              x:Class="MauiSamples.GettingStartedSamples.PdfViewer.NormalSample"&gt;
    ///    &lt;syncfusion:SfPdfViewer x:Name="pdfViewer" DocumentSource="{Binding Path}" /&gt;
    ///&lt;/ContentPage></b>
    /// </code>
    /// <para>
    /// <b>Secondary toolbar items:</b> It display the corresponding toolbar items based on the <see cref="AnnotationMode"/> set to the viewer and the annotation selected in the document.
    /// </para>
    /// </remarks>
    public partial class SfPdfViewer : SfView, ITouchListener, IThemeElement
    {
        /// <summary>
        /// Initializes toolbar views for annotations.
        /// </summary>
        private void InitializeAnnotationToolbarViewMobile()
        {
            // Each view is created only while its field is null, so calling this again never
            // duplicates a toolbar. If Toolbars is null the view is still assigned but not
            // registered, and a later call will not register it either, because the field is no
            // longer null.
            if (HighlightEditToolbarViewMobile == null)
            {
                HighlightEditToolbarViewMobile = new HighlightAnnotationToolbarView(this);
                Toolbars?.Add(HighlightEditToolbarViewMobile);
            }

            if (UnderlineEditToolbarViewMobile == null)
            {
                UnderlineEditToolbarViewMobile = new UnderlineAnnotationToolbarView(this);
                Toolbars?.Add(UnderlineEditToolbarViewMobile);
            }

            if (StrikeOutEditToolbarViewMobile == null)
            {
                StrikeOutEditToolbarViewMobile = new StrikeOutAnnotationToolbarView(this);
                Toolbars?.Add(StrikeOutEditToolbarViewMobile);
            }

            if (SquigglyEditToolbarViewMobile == null)
            {
                SquigglyEditToolbarViewMobile = new SquigglyAnnotationToolbarView(this);
                Toolbars?.Add(SquigglyEditToolbarViewMobile);
            }

            if (ShapeAnnotationsToolbarViewMobile == null)
            {
                ShapeAnnotationsToolbarViewMobile = new ShapeAnnotationsToolbarView(this);
                Toolbars?.Add(ShapeAnnotationsToolbarViewMobile);
            }

            if (StickyNoteIconsViewMobile == null)
            {
                StickyNoteIconsViewMobile = new StickyNoteIconsToolbarView(this);
                Toolbars?.Add(StickyNoteIconsViewMobile);
            }

            if (TextMarkupToolbarViewMobile == null)
            {
                TextMarkupToolbarViewMobile = new TextMarkupToolbarView(this);
                Toolbars?.Add(TextMarkupToolbarViewMobile);
            }

            if (LineEditToolbarViewMobile == null)
            {
                LineEditToolbarViewMobile = new LineSecondaryAnnotationToolbarView(this);
                Toolbars?.Add(LineEditToolbarViewMobile);
            }

            if (ArrowEditToolbarViewMobile == null)
            {
                ArrowEditToolbarViewMobile = new ArrowSecondaryAnnotationToolbarView(this);
                Toolbars?.Add(ArrowEditToolbarViewMobile);
            }

            if (RectangleEditToolbarViewMobile == null)
            {
                RectangleEditToolbarViewMobile = new RectangleSecondaryAnnotationToolbarView(this);
                Toolbars?.Add(RectangleEditToolbarViewMobile);
            }

            if (CircleEditToolbarViewMobile == null)
            {
                CircleEditToolbarViewMobile = new CircleSecondaryAnnotationToolbarView(this);
                Toolbars?.Add(CircleEditToolbarViewMobile);
            }

            if (PolygonEditToolbarViewMobile == null)
            {
                PolygonEditToolbarViewMobile = new PolygonSecondaryAnnotationToolbarView(this);
                Toolbars?.Add(PolygonEditToolbarViewMobile);
            }

            if (PolylineEditToolbarViewMobile == null)
            {
                PolylineEditToolbarViewMobile = new PolylineSecondaryAnnotationToolbarView(this);
                Toolbars?.Add(PolylineEditToolbarViewMobile);
            }

            if (FreeTextEditToolbarViewMobile == null)
            {
                FreeTextEditToolbarViewMobile = new FreeTextSecondaryAnnotationToolbarView(this);
                Toolbars?.Add(FreeTextEditToolbarViewMobile);
            }

            if (InkEditToolbarViewMobile == null)
            {
                InkEditToolbarViewMobile = new InkSecondaryAnnotationToolbarView(this);
                Toolbars?.Add(InkEditToolbarViewMobile);
            }

            if (EraserEditToolbarViewMobile == null)
            {
                EraserEditToolbarViewMobile = new EraserSecondaryAnnotationToolbarView(this);
                Toolbars?.Add(EraserEditToolbarViewMobile);
            }

            if (StickyNoteEditToolbarViewMobile == null)
            {
                StickyNoteEditToolbarViewMobile = new StickyNoteSecondaryAnnotationToolbarView(this);
                Toolbars?.Add(StickyNoteEditToolbarViewMobile);
            }

            if (StampEditToolbarViewMobile == null)
            {
                StampEditToolbarViewMobile = new StampSecondaryAnnotationToolbarView(this);
                Toolbars?.Add(StampEditToolbarViewMobile);
            }
        }

        /// <summary>
        /// Shows the end indicator while content is left to the right and the start indicator once
        /// the view has moved off the left edge. A one-unit margin counts positions close to an
        /// edge as the edge. Example: content width 500 and view width 300 give a threshold of 199,
        /// so ScrollX 150 shows the end indicator and ScrollX 199 hides it. ScrollX 0 or 1 hides
        /// the start indicator and ScrollX 2 shows it.
        /// </summary>
        private void ScrollView_ScrollChanged(object? sender, ScrollChangedEventArgs e)
        {
            // If the sender is not an SfInteractiveScrollView, scrollView is null and the end
            // indicator is hidden whatever the offset.
            SfInteractiveScrollView? scrollView = sender as SfInteractiveScrollView;
            if (ScrollableIndicatorEnd != null)
            {
                if (scrollView?.Content != null && (scrollView.Content.Width - scrollView.Width - 1) > e.ScrollX)
                {
                    ScrollableIndicatorEnd.IsVisible = true;
                }
                else
                {
                    ScrollableIndicatorEnd.IsVisible = false;
                }
            }

            if (ScrollableIndicatorStart != null)
            {
                if (e.ScrollX > 1)
                {
                    ScrollableIndicatorStart.IsVisible = true;
                }
                else
                {
                    ScrollableIndicatorStart.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Shows toolbar e in the bottom grid and hides whichever toolbar this method showed
        /// before. A null e only hides the previous toolbar and leaves previousToolbar pointing at
        /// it. If e is not null and not visible, the call does nothing. The isStickyNoteToolbar
        /// argument sets the visibility of the shown bar, so passing false hides it.
        /// </summary>
        internal void RenderToolbarView(Toolbar? e, bool isStickyNoteToolbar)
        {
            if (e == null || e.IsVisible == true)
            {
                // When ShowToolbars is false the method returns before any visibility changes, so
                // the previous toolbar stays as it was.
                if (!ShowToolbars)
                    return;

                // Hiding the last toolbar first keeps at most one toolbar from this method visible
                // in the bottom grid.
                if (previousToolbar != null)
                {
                    previousToolbar.IsVisible = false;
                }

                // IsAddedInView marks a toolbar whose view is already a child of the bottom grid.
                // Adding the same view to Children twice would fail, so the views are attached
                // only on the first render.
                if (e != null && !e.IsAddedInView)
                {
                    e.IsAddedInView = true;
                    // A toolbar with an overlay view is shown through that overlay. Otherwise its
                    // scrollable view is used, and the same choice is made again below for
                    // visibility and for previousToolbar.
                    if (e.OverlayToolbar != null)
                    {
                        BottomToolbarGridViewMobile?.Children.Add(e.OverlayToolbar);
                    }
                    else
                    {
                        BottomToolbarGridViewMobile?.Children.Add(e.ScrollableToolbar);
                    }

                    // On the first render only, a secondary toolbar shows Reply for a selected
                    // sticky note. It also shows TextEdit and FontFamily for any selection and
                    // hides all three when nothing is selected. Later renders do not change
                    // TextEdit and FontFamily here.
                    if (e is SecondaryAnnotationToolbarView)
                    {
                        if (SelectedAnnotation != null)
                        {
                            if (SelectedAnnotation is StickyNoteAnnotation)
                            {
                                // Buttons are found by their SfToolbarItem key in the scrollable
                                // toolbar. A missing item or view makes the pattern fail, and that
                                // button is skipped without error.
                                if (e?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "ReplyButton")?.View is View rbv)
                                {
                                    rbv.IsVisible = true;
                                }
                            }

                            if (e?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "TextEditButton")?.View is View tebv)
                            {
                                tebv.IsVisible = true;
                            }

                            if (e?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "FontFamilyButton")?.View is View ffbv)
                            {
                                ffbv.IsVisible = true;
                            }
                        }
                        else
                        {
                            if (e?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "ReplyButton")?.View is View rbv)
                            {
                                rbv.IsVisible = false;
                            }

                            if (e?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "TextEditButton")?.View is View tebv)
                            {
                                tebv.IsVisible = false;
                            }

                            if (e?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "FontFamilyButton")?.View is View ffbv)
                            {
                                ffbv.IsVisible = false;
                            }
                        }

                    }
                }

                // Runs on every render, not only the first, so visibility and the
                // selection-dependent buttons follow the current state each time the toolbar is
                // shown.
                if (e != null)
                {
                    if (e.OverlayToolbar != null)
                    {
                        e.OverlayToolbar.IsVisible = isStickyNoteToolbar;
                    }
                    else if (e.ScrollableToolbar != null)
                    {
                        e.ScrollableToolbar.IsVisible = isStickyNoteToolbar;
                    }

                    // Delete and Opacity are shown only while an annotation is selected. Reply is
                    // shown for a selected sticky note and hidden when nothing is selected. A
                    // selection of another type leaves Reply unchanged.
                    if (e is SecondaryAnnotationToolbarView annotationToolbar)
                    {
                        // The polygon toolbar always refreshes its border style buttons. Any
                        // secondary toolbar also refreshes them when the selection is a polygon.
                        if (e is PolygonSecondaryAnnotationToolbarView)
                        {
                            VisibleOrInVisibleBorderStyleIcon(annotationToolbar);
                        }

                        if (SelectedAnnotation != null)
                        {
                            if (SelectedAnnotation is StickyNoteAnnotation)
                            {
                                if (e?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "ReplyButton")?.View is View rbv)
                                {
                                    rbv.IsVisible = true;
                                }
                            }
                            else if (SelectedAnnotation is PolygonAnnotation)
                            {
                                VisibleOrInVisibleBorderStyleIcon(annotationToolbar);
                            }

                            if (e?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "Delete")?.View is View dbv)
                            {
                                dbv.IsVisible = true;
                            }

                            if (e?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "Opacity")?.View is View obv)
                            {
                                obv.IsVisible = true;
                            }
                        }
                        else
                        {
                            if (e?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "ReplyButton")?.View is View rbv)
                            {
                                rbv.IsVisible = false;
                            }

                            if (e?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "Delete")?.View is View dbv)
                            {
                                dbv.IsVisible = false;
                            }

                            if (e?.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "Opacity")?.View is View obv)
                            {
                                obv.IsVisible = false;
                            }
                        }
                    }
                }

                // Records the view just shown so that the next call can hide it. This uses the
                // same overlay-first order as the attach step.
                if (e?.OverlayToolbar != null)
                {
                    previousToolbar = e?.OverlayToolbar;
                }
                else if (e?.ScrollableToolbar != null)
                {
                    previousToolbar = e?.ScrollableToolbar;
                }
            }
        }

        /// <summary>
        /// Shows exactly one of the add and remove border style buttons. Remove is shown when the
        /// border counts as cloudy, either on the selected polygon or in the default polygon
        /// settings. Example: a selected polygon with a solid border while
        /// AnnotationSettings.Polygon is cloudy still shows Remove. If either key is missing from
        /// the toolbar, that button is left as it was.
        /// </summary>
        private void VisibleOrInVisibleBorderStyleIcon(SecondaryAnnotationToolbarView e)
        {
            View? borderStyleAddView = e.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "BorderStyleAddButton")?.View;

            View? borderStyleRemoveView = e.ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(x => x.Key == "BorderStyleRemoveButton")?.View;

            if ((SelectedAnnotation is PolygonAnnotation annotation && annotation.BorderStyle == BorderStyle.Cloudy) ||
                AnnotationSettings.Polygon.BorderStyle == BorderStyle.Cloudy)
            {
                if (borderStyleAddView is VisualElement addView)
                {
                    addView.IsVisible = false;
                }

                if (borderStyleRemoveView is VisualElement removeView)
                {
                    removeView.IsVisible = true;
                }
            }
            else
            {
                if (borderStyleAddView is VisualElement addView)
                {
                    addView.IsVisible = true;
                }

                if (borderStyleRemoveView is VisualElement removeView)
                {
                    removeView.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Any change to the eraser settings is passed to the continuous document view or the
        /// single-page container for the current page, chosen by PageLayoutMode. The handler does
        /// not check which property changed.
        /// </summary>
        private void InkEraserSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PageLayoutMode == PageLayoutMode.Continuous)
                DocumentView?.InkEraserThicknessChanged(PageNumber);
            else
                SinglePageViewContainer?.InkEraserThicknessChanged(PageNumber);
            // Resizes the eraser pointer to a square whose side equals the thickness, with its
            // top-left corner kept in place. Example: a pointer at (100, 50) with thickness 20
            // gets the bounds (100, 50, 20, 20).
            if (eraserPointer != null)
            {
                float left = (float)eraserPointer.Bounds.X;
                float top = (float)eraserPointer.Bounds.Y;
                float right = AnnotationSettings.InkEraser.Thickness;
                float bottom = AnnotationSettings.InkEraser.Thickness;
                AbsoluteLayout.SetLayoutBounds(eraserPointer, new Rect(left, top, right, bottom));
                eraserPointer.Thickness = AnnotationSettings.InkEraser.Thickness;
                eraserPointer.InvalidateDrawable();
            }
        }

        /// <summary>
        /// Reacts only while AnnotationMode is Ink, so changes made in other modes are not applied
        /// by this handler. Stylus-related properties switch zooming, and the other properties
        /// restyle inks that are not yet confirmed.
        /// </summary>
        private void InkSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (AnnotationMode == AnnotationMode.Ink)
            {
                if (e.PropertyName == "IsStylusModeWithStylusTouch" || e.PropertyName == "TouchScreenInputMode")
                {
                    // Zooming is turned off when stylus touch mode is on or when touch input
                    // accepts both finger and stylus. It is turned back on only when neither
                    // applies.
                    if (AnnotationSettings.Ink.IsStylusModeWithStylusTouch || AnnotationSettings.Ink.TouchScreenInputMode == TouchScreenInputMode.FingerAndStylus)
                    {
                        if (ScrollView != null)
                            ScrollView.AllowZoom = false;
                    }
                    else
                    {
                        if (ScrollView != null)
                            ScrollView.AllowZoom = true;
                    }
                }
                else
                {
                    // Only Color, BorderWidth and Opacity are copied onto each unconfirmed ink.
                    // Any other property name leaves those inks unchanged.
                    if (annotationsLoader != null && annotationsLoader.UnconfirmedInks != null)
                    {
                        foreach (InkAnnotation annotation in annotationsLoader.UnconfirmedInks)
                        {
                            if (e.PropertyName == "Color")
                                annotation.Color = AnnotationSettings.Ink.Color;
                            else if (e.PropertyName == "BorderWidth")
                                annotation.BorderWidth = AnnotationSettings.Ink.BorderWidth;
                            else if (e.PropertyName == "Opacity")
                                annotation.Opacity = AnnotationSettings.Ink.Opacity;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read-only access to the view model shared by the secondary annotation toolbars.
        /// </summary>
        internal SecondaryAnnotationToolbarViewModel SecondaryAnnotationToolbarViewModel
        {
            get => secondaryAnnotationToolbarViewModel;
        }

        internal Color ControlBackgroundColor
        {
            // BrushToColor turns the stored value of the bindable property into a Color, so a
            // brush value can be set on this property.
            get => BrushToColor(GetValue(ControlBackgroundColorProperty));
        }

        /// <summary>
        /// Gets the ControlPressedBackgroundColor color of the container.
        /// </summary>
        internal Color MobileToolbarIconIsPressedColor
        {
            get => BrushToColor(GetValue(MobileToolbarIconIsPressedColorProperty));
        }

        /// <summary>
        /// Gets the ControlBackgroundColor color of the container.
        /// </summary>
        internal Color MobileToolbarBackgroundColor
        {
            get => BrushToColor(GetValue(MobileToolbarBackgroundColorProperty));
        }

        /// <summary>
        /// Gets the ToastBackgroundColor color of the Toast.
        /// </summary>
        internal Color ToastBackgroundColor
        {
            get => BrushToColor(GetValue(ToastBackgroundColorProperty));
        }

        /// <summary>
        /// Gets the ToastTextColor color of the Toast.
        /// </summary>
        internal Color ToastTextColor
        {
            // Unlike the BrushToColor getters, this value is cast straight to Color, so the
            // property must hold a Color and not a brush. The same holds for the other getters
            // that use a direct cast.
            get => (Color)GetValue(ToastTextColorProperty);
        }

        /// <summary>
        /// Gets the SearchBusyIndicatorColor color of the SearchBusyIndicator.
        /// </summary>
        internal Color MobileSearchBusyIndicatorColor
        {
            get => (Color)GetValue(MobileSearchBusyIndicatorColorProperty);
        }

        /// <summary>
        /// Gets the SeparatorColor for the mobile.
        /// </summary>
        internal Color MobileSeparatorColor
        {
            get => (Color)GetValue(MobileSeparatorColorProperty);
        }

        /// <summary>
        /// Gets the ToolbarTextColor for the mobile.
        /// </summary>
        internal Color MobileToolbarTextColor
        {
            get => BrushToColor(GetValue(MobileToolbarTextColorProperty));
        }

        /// <summary>
        /// Gets the SliderActiveFillColor for the mobile.
        /// </summary>
        internal Color MobileToolbarSliderActiveFillColor
        {
            get => BrushToColor(GetValue(MobileToolbarSliderActiveFillColorProperty));
        }

        /// <summary>
        /// Gets the SliderInActiveFillColor for the mobile.
        /// </summary>
        internal Color MobileToolbarSliderInActiveFillColor
        {
            get => BrushToColor(GetValue(MobileToolbarSliderInActiveFillColorProperty));
        }

        /// <summary>
        /// Gets the SliderThumbStyleColor of the thumb.
        /// </summary>
        internal Color MobileToolbarSliderThumbStyleColor
        {
            get => BrushToColor(GetValue(MobileToolbarSliderThumbStyleColorProperty));
        }

        /// <summary>
        /// Gets the selection color of the page layout mode.
        /// </summary>
        internal Color PageLayoutModeSelectionColor
        {
            get => BrushToColor(GetValue(PageLayoutModeSelectionColorProperty));
        }

        /// <summary>
        /// Gets the selection color of the zoom mode.
        /// </summary>
        internal Color ZoomModeSelectionColor
        {
            get => BrushToColor(GetValue(PageLayoutModeSelectionColorProperty));
        }

        /// <summary>
        /// Gets the color of the scrollable indicator.
        /// </summary>
        internal Color ScrollableIndicatorColor
        {
            get => (Color)GetValue(ScrollableIndicatorColorProperty);
        }

        internal Color TooltipBackground
        {
            get { return BrushToColor(GetValue(TooltipBackgroundProperty)); }
        }

        internal Color TooltipTextColor
        {
            get { return (Color)GetValue(TooltipTextColorProperty); }
        }

        internal double TooltipTextSize
        {
            // The tooltip text size is stored as a double in its bindable property and is cast
            // without conversion.
            get { return (double)GetValue(TooltipTextSizeProperty); }
        }

        /// <summary>
        ///   Gets or sets the document source.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Document source for <see cref="SfPdfViewer"/> class is of type <see cref="System.Object"/>. The <see cref="SfPdfViewer"/> control's showcase the PDF of the  <see cref="SfPdfViewer.DocumentSource"/> property value.
        /// </para>
        /// <code>
        /// <b>&lt;ContentPage xmlns="http://schemas.microsoft.com/dotnet/2021/maui"
        ///              xmlns:x="http://schemas.microsoft.com/winfx/2009/xaml"
        ///              xmlns:syncfusion="clr-namespace:Syncfusion.Maui.PdfViewer;assembly=Syncfusion.Maui.PdfViewer"
        ///              x:Class="MauiSamples.GettingStartedSamples.PdfViewer.NormalSample"&gt;
        ///    &lt;syncfusion:SfPdfViewer x:Name="pdfViewer" DocumentSource="{Binding Path}" /&gt;
        ///&lt;/ContentPage></b>
        /// </code>
        /// </remarks>
        public object? DocumentSource
        {
            // The source is stored as an untyped object in a bindable property, so it can be set
            // from XAML bindings as well as from code.
            get => (object?)GetValue(DocumentSourceProperty);
            set => SetValue(DocumentSourceProperty, value);
        }

        /// <summary>
        ///   Gets or sets the annotation edit type.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Annotation mode for <see cref="SfPdfViewer"/> class is of type <see cref="AnnotationMode"/>. The <see cref="SfPdfViewer"/> control's showcase the annotation of the  <see cref="SfPdfViewer.AnnotationMode"/> property value.
        /// </para>
        /// <code>
        /// <b>&lt;ContentPage xmlns="http://schemas.microsoft.com/dotnet/2021/maui"
        ///              xmlns:x="http://schemas.microsoft.com/winfx/2009/xaml"
        ///              xmlns:syncfusion="clr-namespace:Syncfusion.Maui.PdfViewer;assembly=Syncfusion.Maui.PdfViewer"
        ///              x:Class="MauiSamples.GettingStartedSamples.PdfViewer.NormalSample"&gt;
        ///    &lt;syncfusion:SfPdfViewer x:Name="pdfViewer" AnnotationMode="Ink" /&gt;
        ///&lt;/ContentPage></b>
        /// </code>
        /// </remarks>
        public AnnotationMode AnnotationMode
        {
            // Besides being a bindable property, this value decides whether
            // InkSettings_PropertyChanged acts at all.
            get => (AnnotationMode)GetValue(AnnotationModeProperty);
            set => SetValue(AnnotationModeProperty, value);
        }

        /// <summary>
        /// Gets or sets the page layout mode.
        /// </summary>
        /// <remarks>
        /// <para>
        /// PageLayoutMode for <see cref="SfPdfViewer"/> class is of type <see cref="PageLayoutMode"/>. The <see cref="SfPdfViewer"/> control's showcase the pdf of the  <see cref="SfPdfViewer.PageLayoutMode"/> property value.
        /// </para>
        /// <code>
        /// SfPdfViewer pdfViewer = new SfPdfViewer();
        /// pdfViewer.PageLayoutMode = PageLayoutMode.Continuous;
        /// </code>
        /// </remarks>
        public PageLayoutMode PageLayoutMode
        {
            // The eraser handler in this class reads this value to choose between the continuous
            // document view and the single-page container.
            get => (PageLayoutMode)GetValue(PageLayoutModeProperty);
            set => SetValue(PageLayoutModeProperty, value);
        }

        /// <summary>
        /// Gets or sets the zooming mode.
        /// </summary>
        /// <remarks>
        /// <para>
        /// ZoomMode for <see cref="SfPdfViewer"/> class is of type <see cref="ZoomMode"/>. The <see cref="SfPdfViewer"/> control's showcase the pdf of the  <see cref="SfPdfViewer.ZoomMode"/> property value.
        /// </para>
        /// </remarks>
        public ZoomMode ZoomMode
        {
            // Stored through the bindable property system, so setting the value goes through
            // SetValue like the other public properties here.
            get => (ZoomMode)GetValue(ZoomModeProperty);
            set => SetValue(ZoomModeProperty, value);
        }

        internal List<Annotation> BackupAnnotations
        {
            // Returns the field's List itself, so callers that change its contents change the
            // viewer's backup list.
            get => backupAnnotations;
        }
    }
}
