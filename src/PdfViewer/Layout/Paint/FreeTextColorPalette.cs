namespace Syncfusion.Maui.PdfViewer
{
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    using System.Windows.Input;
    using Syncfusion.Maui.Core.Internals;
    using Syncfusion.Maui.Sliders;
    using Syncfusion.Maui.TabView;
    using Syncfusion.Maui.PdfViewer.Internal;
#if ANDROID
    using Android.Views;
    using PlatformView = global::Android.Views.View;
#elif IOS || MACCATALYST
    using PlatformView = UIKit.UIView;
#elif WINDOWS
    using PlatformView = Microsoft.UI.Xaml.UIElement;
#endif

    /// <summary>
    /// Represent a class for FreeTextColor Palette option in toolbar.
    /// </summary>
    internal class FreeTextColorPalette : ContentView
    {
        #region Fields

        /// <summary>
        /// A variabe for grid.
        /// </summary>
        Grid? FillColorShapes;

        /// <summary>
        /// A variable for SfTabView.
        /// </summary>
        SfTabView? sfTabView;

        /// <summary>
        /// A variable for SfTabItem.
        /// </summary>
        SfTabItem? Stroke;

        /// <summary>
        /// A variable for SfTabItem.
        /// </summary>
        SfTabItem? Font;

        /// <summary>
        /// Grid instance for Font.
        /// </summary>
        private Grid? fontGrid;

        /// <summary>
        /// A variable for ColorGrid.
        /// </summary>
        ColorGrid? colorGrid2;

        /// <summary>
        /// Grid instance for Stroke.
        /// </summary>
        private Grid? strokeGrid;

        /// <summary>
        /// A variable for ColorGrid.
        /// </summary>
        ColorGrid? colorGrid;

        /// <summary>
        /// Grid instance for Fill.
        /// </summary>
        private Grid? fillGrid;

        /// <summary>
        /// A variable for ColorGrid.
        /// </summary>
        ColorGrid? colorGrid1;

        /// <summary>
        /// A variable for Border.
        /// </summary>
        Border? colorPaletteBorder;

        /// <summary>
        /// Grid instance for innerFill.
        /// </summary>
        private Grid? innerFillGrid;

        /// <summary>
        /// A variable for SfTabItem.
        /// </summary>
        SfTabItem? Fill;

        /// <summary>
        /// Grid instance for innerStroke.
        /// </summary>
        private Grid? innerStrokeGrid;

        /// <summary>
        /// A control for displaying PDF document.
        /// </summary>
        private SfPdfViewer? pdfViewer;

        /// <summary>
        /// Grid instance for colorPalette.
        /// </summary>
        Grid? colorPaletteGrid;

        /// <summary>
        /// Grid instance for opacitySlider.
        /// </summary>
        private Grid? opacitySliderGrid;

        /// <summary>
        /// A variable for SfSlider.
        /// </summary>
        SfSlider? opacitySlider;

        /// <summary>
        /// A variable specifies that FreeText color palette ICommand color.
        /// </summary>
        ICommand? colorCommand;

        /// <summary>
        /// A variable specifies that FreeText color palette ICommand opacity.
        /// </summary>
        ICommand? opacityCommand;

        /// <summary>
        /// A variable for selectedOpacity.
        /// </summary>
        float selectedOpacity;
        #endregion

        #region internal Methods
        /// <summary>
        /// Invoked whenever the underlying platform sub view is disposed.
        /// </summary>
        internal void DisposeItem() { }
        #endregion

        #region BindableProperty

        /// <summary>
        /// Identifies the StrokeAndFillColorPaletteBackgroundColor property.
        /// </summary>
        static readonly BindableProperty StrokeAndFillColorPaletteBackgroundColorProperty =
                   BindableProperty.Create("StrokeAndFillColorPaletteBackgroundColor", (typeof(Color)), typeof(StrokeAndFillColorPalette), Color.FromArgb("#EEE8F4"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StrokeAndFillColorPaletteTextColor property.
        /// </summary>
        static readonly BindableProperty StrokeAndFillColorPaletteTextColorProperty =
                   BindableProperty.Create("StrokeAndFillColorPaletteTextColor", (typeof(Color)), typeof(StrokeAndFillColorPalette), Color.FromArgb("#1C1B1F"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StrokeAndFillColorPaletteLineColor property.
        /// </summary>
        static readonly BindableProperty StrokeAndFillColorPaletteLineColorProperty =
                   BindableProperty.Create("StrokeAndFillColorPaletteLineColor", (typeof(Color)), typeof(StrokeAndFillColorPalette), Color.FromArgb("#CAC4D0"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StrokeAndFillColorPaletteSliderTrackStyleActiveFillColor property.
        /// </summary>
        static readonly BindableProperty StrokeAndFillColorPaletteSliderTrackStyleActiveFillColorProperty =
                   BindableProperty.Create("StrokeAndFillColorPaletteSliderTrackStyleActiveFillColor", (typeof(Color)), typeof(StrokeAndFillColorPalette), Color.FromArgb("#6750A4"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StrokeAndFillColorPaletteSliderTrackStyleInActiveFillColor property.
        /// </summary>
        static readonly BindableProperty StrokeAndFillColorPaletteSliderTrackStyleInActiveFillColorProperty =
                   BindableProperty.Create("StrokeAndFillColorPaletteSliderTrackStyleInActiveFillColor", (typeof(Color)), typeof(StrokeAndFillColorPalette), Color.FromArgb("#1F000000"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StrokeAndFillColorPaletteSliderThumbStyleColor property.
        /// </summary>
        static readonly BindableProperty StrokeAndFillColorPaletteSliderThumbStyleColorProperty =
                   BindableProperty.Create("StrokeAndFillColorPaletteSliderThumbStyleColor", (typeof(Color)), typeof(StrokeAndFillColorPalette), Color.FromArgb("#6750A4"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StrokeAndFillColorPaletteSliderThumbOverlayStyleColor property.
        /// </summary>
        static readonly BindableProperty StrokeAndFillColorPaletteSliderThumbOverlayStyleColorProperty =
                   BindableProperty.Create("StrokeAndFillColorPaletteSliderThumbOverlayStyleColor", (typeof(Color)), typeof(StrokeAndFillColorPalette), Color.FromArgb("#DFD8F7"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StrokeAndFillColorPaletteTabViewHeaderTextColor property.
        /// </summary>
        static readonly BindableProperty StrokeAndFillColorPaletteTabViewHeaderTextColorProperty =
                   BindableProperty.Create("StrokeAndFillColorPaletteTabViewHeaderTextColor", (typeof(Color)), typeof(StrokeAndFillColorPalette), Color.FromArgb("#49454F"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StrokeAndFillColorPaletteSelectedTabViewHeaderTextColor property.
        /// </summary>
        static readonly BindableProperty StrokeAndFillColorPaletteSelectedTabViewHeaderTextColorProperty =
                   BindableProperty.Create("StrokeAndFillColorPaletteSelectedTabViewHeaderTextColor", (typeof(Color)), typeof(StrokeAndFillColorPalette), Color.FromArgb("#6750A4"), BindingMode.TwoWay);
        #endregion
    }
}
