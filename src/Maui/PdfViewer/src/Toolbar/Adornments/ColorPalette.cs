using System.ComponentModel;
using System.Windows.Input;
using Syncfusion.Maui.Sliders;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    internal partial class ColorPalette : ContentView, INotifyPropertyChanged, IThemeElement
    {
        #region Fields
        /// <summary>
        /// Represents the grid that displays and manages color values in the palette.
        /// </summary>
        Grid? colorPaletteGrid;

        /// <summary>
        /// Represents the visual grid used to display and interact with color options in the palette.
        /// </summary>
        ColorGrid? colorGrid;

        /// <summary>
        /// Reference to the PDF viewer associated with the current color palette.
        /// </summary>
        SfPdfViewer? pdfViewer;

        /// <summary>
        /// Represents the visual border around the color palette area.
        /// </summary>
        Border? colorPaletteBorder;

        /// <summary>
        /// Represents the opacity slider control used to adjust opacity in the color palette.
        /// </summary>
        SfSlider? opacitySlider;

        /// <summary>
        /// Background color of the color palette bindable property.
        /// </summary>
        private static readonly BindableProperty ColorPaletteBackgroundColorProperty =
            BindableProperty.Create(nameof(ColorPaletteBackgroundColor), typeof(Color), typeof(ColorPalette), Color.FromArgb("#EEE8F4"), BindingMode.TwoWay);

        /// <summary>
        /// Text color of the color palette bindable property.
        /// </summary>
        private static readonly BindableProperty ColorPaletteTextColorProperty =
            BindableProperty.Create(nameof(ColorPaletteTextColor), typeof(Color), typeof(ColorPalette), Color.FromArgb("#49454F"), BindingMode.TwoWay);

        /// <summary>
        /// Line color of the color palette bindable property.
        /// </summary>
        private static readonly BindableProperty ColorPaletteLineColorProperty =
            BindableProperty.Create(nameof(ColorPaletteLineColor), typeof(Color), typeof(ColorPalette), Color.FromArgb("#CAC4D0"), BindingMode.TwoWay);

        /// <summary>
        /// Slider track style active fill color of the color palette bindable property.
        /// </summary>
        private static readonly BindableProperty ColorPaletteSliderTrackStyleActiveFillColorProperty =
            BindableProperty.Create(nameof(ColorPaletteSliderTrackStyleActiveFillColor), typeof(Color), typeof(ColorPalette), Color.FromArgb("#6750A4"), BindingMode.TwoWay);

        /// <summary>
        /// Slider track style inactive fill color of the color palette bindable property.
        /// </summary>
        private static readonly BindableProperty ColorPaletteSliderTrackStyleInActiveFillColorProperty =
            BindableProperty.Create(nameof(ColorPaletteSliderTrackStyleInActiveFillColor), typeof(Color), typeof(ColorPalette), Color.FromArgb("#1F000000"), BindingMode.TwoWay);

        /// <summary>
        /// Slider thumb style color of the color palette bindable property.
        /// </summary>
        private static readonly BindableProperty ColorPaletteSliderThumbStyleColorProperty =
            BindableProperty.Create(nameof(ColorPaletteSliderThumbStyleColor), typeof(Color), typeof(ColorPalette), Color.FromArgb("#6750A4"), BindingMode.TwoWay);

        /// <summary>
        /// Slider thumb overlay style color of the color palette bindable property.
        /// </summary>
        private static readonly BindableProperty ColorPaletteSliderThumbOverlayStyleColorProperty =
            BindableProperty.Create(nameof(ColorPaletteSliderThumbOverlayStyleColor), typeof(Color), typeof(ColorPalette), Color.FromArgb("#DFD8F7"), BindingMode.TwoWay);

        /// <summary>
        /// Backing field for the selected opacity value.
        /// </summary>
        private float selectedOpacity;

        /// <summary>
        /// Command executed when a color is selected in the palette.
        /// </summary>
        private ICommand? colorCommand;

        /// <summary>
        /// Command executed when the opacity value changes.
        /// </summary>
        private ICommand? opacityCommand;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the selected opacity value for the annotation or color palette.
        /// </summary>
        public float SelectedOpacity
        {
            // Returns the last value assigned, even when no viewer was attached at the time it was
            // set.
            get => selectedOpacity;
            set
            {
                // The backing field is stored before the viewer is updated, so the getter reflects
                // the new value even without a viewer. There is no range check and no comparison
                // with the old value, so every assignment reaches the viewer.
                selectedOpacity = value;

                // Without a viewer the value stays local only; this setter does not push it to a
                // viewer attached later.
                if (pdfViewer != null)
                {
                    // Forwards the opacity so the viewer's selected opacity matches the palette's
                    // value.
                    pdfViewer.SelectedOpacity = value;
                }
            }
        }

        /// <summary>
        /// Gets the command that is executed when the user selects a color.
        /// </summary>
        public ICommand? ColorCommand
        {
            get
            {
                // Created on first read and cached, so every binding and caller shares one Command
                // instance that runs ColorChangedEvent when executed.
                colorCommand ??= new Command(ColorChangedEvent);
                return colorCommand;
            }
        }

        /// <summary>
        /// Gets the command executed when the user changes the annotation opacity.
        /// </summary>
        public ICommand? OpacityCommand
        {
            get
            {
                // Created lazily and cached like ColorCommand, so repeated reads return the same
                // instance that runs OpacityValueChanged.
                opacityCommand ??= new Command(OpacityValueChanged);
                return opacityCommand;
            }
        }

        #endregion

        #region Methods
        #region Theme

        /// <inheritdoc/>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <inheritdoc/>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }
        #endregion
        #endregion
    }
}
