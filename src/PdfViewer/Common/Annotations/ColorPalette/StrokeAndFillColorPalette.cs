/*
 * Holds the state of a popup for choosing annotation colors and opacity: a tab view with Stroke
 * and Fill tabs, each holding its own ColorGrid, and an opacity slider. Bindable color properties
 * give the palette, its text, divider line, slider and tab headers their starting appearance.
 * Opacity picked here reaches the viewer through the SelectedSliderOpacity setter, which forwards
 * every value to the viewer's AnnotationToolbarHelper. OnControlThemeChanged picks one styling
 * method per theme name, and DisposeItem releases the child views once the palette is no longer
 * needed.
 */
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.PdfViewer.Internal;
using Syncfusion.Maui.Themes;
using Color = Microsoft.Maui.Graphics.Color;
using Grid = Microsoft.Maui.Controls.Grid;
using Syncfusion.Maui.TabView;
using Syncfusion.Maui.Buttons;
using Syncfusion.Maui.Sliders;

namespace Syncfusion.Maui.PdfViewer
{
    internal partial class StrokeAndFillColorPalette : ContentView, INotifyPropertyChanged, IThemeElement
    {
        /// <summary>
        /// Disposed with the other containers in DisposeItem and then set to null, so it must not
        /// be used after that call.
        /// </summary>
        private Grid FillColorShapes;
        /// <summary>
        /// Disposed last in DisposeItem, after the grids it may contain.
        /// </summary>
        private SfTabView sfTabView;
        private SfTabItem Stroke;
        private Grid strokeGrid;
        /// <summary>
        /// Color picker for the Stroke tab; colorGrid1 is a separate ColorGrid instance for the
        /// Fill tab, and each is disposed on its own.
        /// </summary>
        private ColorGrid colorGrid;
        private Grid fillGrid;
        private ColorGrid colorGrid1;
        private Border colorPaletteBorder;
        private Grid innerFillGrid;
        private SfTabItem Fill;
        private Grid innerStrokeGrid;
        /// <summary>
        /// Needed by the SelectedSliderOpacity setter to reach AnnotationToolbarHelper, so it must
        /// be assigned before that setter first runs or the setter throws a NullReferenceException.
        /// DisposeItem does not clear it.
        /// </summary>
        private SfPdfViewer pdfViewer;
        private Grid colorPaletteGrid;
        private Grid sliderGrid;
        private SfSlider opacitySlider;
        /// <summary>
        /// No setter exists for ColorCommand or OpacityCommand, so this field and opacityCommand
        /// can only be assigned inside this class; until then both properties return null.
        /// </summary>
        private ICommand colorCommand;
        private ICommand opacityCommand;
        /// <summary>
        /// Backing field for SelectedSliderOpacity. Writing it directly skips the notification to
        /// the toolbar helper, so outside the property only use it when that is intended.
        /// </summary>
        private float selectedSliderOpacity;

        /// <summary>
        /// Identifies the <see cref="StrokeAndFillColorPaletteBackgroundColorProperty"/> bindable property.
        /// </summary>
        private static readonly BindableProperty 
            StrokeAndFillColorPaletteBackgroundColorProperty =
            BindableProperty.Create(
                nameof(StrokeAndFillColorPaletteBackgroundColor),
                typeof(Color), typeof(StrokeAndFillColorPalette),
                defaultValue: Color.FromArgb("#EEE8F4"),
                defaultValueCreator: null);

        /// <summary>
        /// Identifies the <see cref="StrokeAndFillColorPaletteTextColorProperty"/> bindable property.
        /// </summary>
        private static readonly BindableProperty 
            StrokeAndFillColorPaletteTextColorProperty =
            BindableProperty.Create(
                nameof(StrokeAndFillColorPaletteTextColor),
                typeof(Color), typeof(StrokeAndFillColorPalette),
                defaultValue: Color.FromArgb("#1C1B1F"),
                defaultValueCreator: null);

        /// <summary>
        /// Identifies the <see cref="StrokeAndFillColorPaletteLineColorProperty"/> bindable property.
        /// </summary>
        private static readonly BindableProperty 
            StrokeAndFillColorPaletteLineColorProperty =
            BindableProperty.Create(
                nameof(StrokeAndFillColorPaletteLineColor),
                typeof(Color), typeof(StrokeAndFillColorPalette),
                defaultValue: Color.FromArgb("#CAC4D0"),
                defaultValueCreator: null);

        /// <summary>
        /// Identifies the <see cref="StrokeAndFillColorPaletteSliderTrackStyleActiveFillColorProperty"/> bindable property.
        /// </summary>
        private static readonly BindableProperty
            StrokeAndFillColorPaletteSliderTrackStyleActiveFillColorProperty =
            BindableProperty.Create(
                nameof(StrokeAndFillColorPaletteSliderTrackStyleActiveFillColor),
                typeof(Color), typeof(StrokeAndFillColorPalette),
                defaultValue: Color.FromArgb("#6750A4"),
                defaultValueCreator: null);

        /// <summary>
        /// Identifies the <see cref="StrokeAndFillColorPaletteSliderTrackStyleInActiveFillColorProperty"/> bindable property.
        /// </summary>
        private static readonly BindableProperty
            StrokeAndFillColorPaletteSliderTrackStyleInActiveFillColorProperty =
            BindableProperty.Create(
                nameof(StrokeAndFillColorPaletteSliderTrackStyleInActiveFillColor),
                typeof(Color), typeof(StrokeAndFillColorPalette),
                defaultValue: Color.FromArgb("#1F000000"),
                defaultValueCreator: null);

        /// <summary>
        /// Identifies the <see cref="StrokeAndFillColorPaletteSliderThumbStyleColorProperty"/> bindable property.
        /// </summary>
        private static readonly BindableProperty
            StrokeAndFillColorPaletteSliderThumbStyleColorProperty =
            BindableProperty.Create(
                nameof(StrokeAndFillColorPaletteSliderThumbStyleColor),
                typeof(Color), typeof(StrokeAndFillColorPalette),
                defaultValue: Color.FromArgb("#6750A4"),
                defaultValueCreator: null);

        /// <summary>
        /// Identifies the <see cref="StrokeAndFillColorPaletteSliderThumbOverlayStyleColorProperty"/> bindable property.
        /// </summary>
        private static readonly BindableProperty
            StrokeAndFillColorPaletteSliderThumbOverlayStyleColorProperty =
            BindableProperty.Create(
                nameof(StrokeAndFillColorPaletteSliderThumbOverlayStyleColor),
                typeof(Color), typeof(StrokeAndFillColorPalette),
                defaultValue: Color.FromArgb("#DFD8F7"),
                defaultValueCreator: null);

        /// <summary>
        /// Identifies the <see cref="StrokeAndFillColorPaletteTabViewHeaderTextColorProperty"/> bindable property.
        /// </summary>
        private static readonly BindableProperty
            StrokeAndFillColorPaletteTabViewHeaderTextColorProperty =
            BindableProperty.Create(
                nameof(StrokeAndFillColorPaletteTabViewHeaderTextColor),
                typeof(Color), typeof(StrokeAndFillColorPalette),
                defaultValue: Color.FromArgb("#49454F"),
                defaultValueCreator: null);

        /// <summary>
        /// Identifies the <see cref="StrokeAndFillColorPaletteSelectedTabViewHeaderTextColorProperty"/> bindable property.
        /// </summary>
        private static readonly BindableProperty
            StrokeAndFillColorPaletteSelectedTabViewHeaderTextColorProperty =
            BindableProperty.Create(
                nameof(StrokeAndFillColorPaletteSelectedTabViewHeaderTextColor),
                typeof(Color), typeof(StrokeAndFillColorPalette),
                defaultValue: Color.FromArgb("#6750A4"),
                defaultValueCreator: null);

        /// <summary>
        /// Gets a value indicating the SelectedSliderOpacity for the StrokeAndFillColorPalette.
        /// Value of <see cref="SelectedSliderOpacity"/>  is float.
        /// </summary>
        public float SelectedSliderOpacity
        {
            // Returns the cached value; the toolbar helper is not queried.
            get { return this.selectedSliderOpacity; }
            set
            {
                // The value is stored before the helper is told, so SelectedSliderOpacity already
                // returns the new value when the helper runs. No clamping happens here: whatever
                // the slider or caller passes is stored and forwarded as is.
                this.selectedSliderOpacity = value;
                // Runs on every assignment, even when the value is unchanged, so setting 0.5 twice
                // notifies the helper twice.
                this.pdfViewer.AnnotationToolbarHelper.OnSelectedSliderOpacityValueChanged(value);
            }
        }

        /// <summary>
        /// Gets a value indicating the ColorCommand.
        /// Value of <see cref="ColorCommand"/>  is ICommand.
        /// </summary>
        public ICommand ColorCommand
        {
            get { return this.colorCommand; }
        }

        /// <summary>
        /// Gets a value indicating the OpacityCommand.
        /// Value of <see cref="OpacityCommand"/>  is ICommand.
        /// </summary>
        public ICommand OpacityCommand
        {
            get { return this.opacityCommand; }
        }

        /// <inheritdoc/>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Only newTheme decides the styling; oldTheme is ignored, so switching to the theme
            // already in use reapplies it.
            switch (newTheme)
            {
                case PdfViewerThemes.FluentLight:
                    FluentLightTheme();
                    break;
                case PdfViewerThemes.FluentDark:
                    FluentDarkTheme();
                    break;
                case PdfViewerThemes.MaterialDark:
                    MaterialDarkTheme();
                    break;
                case PdfViewerThemes.MaterialLight:
                // MaterialLight shares its branch with default, so any name not listed, and a null
                // newTheme, gets the Material light styling.
                default:
                    MaterialLightTheme();
                    break;
            }
        }

        /// <inheritdoc/>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// Disposes each child view and clears its field. The null checks make a second call do
        /// nothing, but any later code that reads these fields will find null.
        /// </summary>
        internal void DisposeItem()
        {
            if (this.sliderGrid != null)
            {
                this.sliderGrid.Dispose();
                this.sliderGrid = null!;
            }

            if (this.opacitySlider != null)
            {
                this.opacitySlider.Dispose();
                this.opacitySlider = null!;
            }

            if (this.colorGrid != null)
            {
                this.colorGrid.Dispose();
                this.colorGrid = null!;
            }

            if (this.fillGrid != null)
            {
                this.fillGrid.Dispose();
                this.fillGrid = null!;
            }

            if (this.colorGrid1 != null)
            {
                this.colorGrid1.Dispose();
                this.colorGrid1 = null!;
            }

            if (this.colorPaletteBorder != null)
            {
                this.colorPaletteBorder.Dispose();
                this.colorPaletteBorder = null!;
            }

            if (this.innerFillGrid != null)
            {
                this.innerFillGrid.Dispose();
                this.innerFillGrid = null!;
            }

            if (this.innerStrokeGrid != null)
            {
                this.innerStrokeGrid.Dispose();
                this.innerStrokeGrid = null!;
            }

            if (this.colorPaletteGrid != null)
            {
                this.colorPaletteGrid.Dispose();
                this.colorPaletteGrid = null!;
            }

            if (this.FillColorShapes != null)
            {
                this.FillColorShapes.Dispose();
                this.FillColorShapes = null!;
            }

            // Handled last, after the slider and grids have been released.
            if (this.sfTabView != null)
            {
                this.sfTabView.Dispose();
                this.sfTabView = null!;
            }
        }
    }
}
