/*
 * Supplies the theme colors of the stroke and fill color palette: each color is read from its
 * bindable property, and applying a theme ties all nine of those properties to resource keys.
 * Every one of the four theme methods runs the same bindings. The colors that appear therefore
 * depend only on which theme resources are in scope, not on which method was called. Later reads
 * of the properties then return whatever those resources hold.
 */
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="StrokeAndFillColorPalette"/> that its other part uses.
    /// </summary>
    internal partial class StrokeAndFillColorPalette
    {
        #region Theme colors

        /// <summary>
        /// The slider, tab header, background, text and line colors are read from their properties
        /// on each access. After a dynamic resource changes, the next read returns the new value
        /// without reapplying the theme.
        /// </summary>
        internal Color StrokeAndFillColorPaletteSliderThumbOverlayStyleColor => (Color)GetValue(StrokeAndFillColorPaletteSliderThumbOverlayStyleColorProperty);
        internal Color StrokeAndFillColorPaletteTabViewHeaderTextColor => (Color)GetValue(StrokeAndFillColorPaletteTabViewHeaderTextColorProperty);
        internal Color StrokeAndFillColorPaletteSelectedTabViewHeaderTextColor => (Color)GetValue(StrokeAndFillColorPaletteSelectedTabViewHeaderTextColorProperty);
        internal Color StrokeAndFillColorPaletteBackgroundColor => (Color)GetValue(StrokeAndFillColorPaletteBackgroundColorProperty);
        internal Color StrokeAndFillColorPaletteTextColor => (Color)GetValue(StrokeAndFillColorPaletteTextColorProperty);
        internal Color StrokeAndFillColorPaletteLineColor => (Color)GetValue(StrokeAndFillColorPaletteLineColorProperty);
        internal Color StrokeAndFillColorPaletteSliderTrackStyleActiveFillColor => (Color)GetValue(StrokeAndFillColorPaletteSliderTrackStyleActiveFillColorProperty);
        internal Color StrokeAndFillColorPaletteSliderTrackStyleInActiveFillColor => (Color)GetValue(StrokeAndFillColorPaletteSliderTrackStyleInActiveFillColorProperty);
        internal Color StrokeAndFillColorPaletteSliderThumbStyleColor => (Color)GetValue(StrokeAndFillColorPaletteSliderThumbStyleColorProperty);

        #endregion

        #region Themes

        /// <summary>Applies the Material light theme.</summary>
        private void MaterialLightTheme() => ApplyThemeColors();

        /// <summary>Applies the Material dark theme.</summary>
        private void MaterialDarkTheme() => ApplyThemeColors();

        /// <summary>Applies the Fluent light theme.</summary>
        private void FluentLightTheme() => ApplyThemeColors();

        /// <summary>Applies the Fluent dark theme.</summary>
        private void FluentDarkTheme() => ApplyThemeColors();

        /// <summary>
        /// Takes the colors from the current theme's resources ("SfPdfViewer" + property name); a color the theme
        /// does not define keeps its default (Material light) value.
        /// </summary>
        private void ApplyThemeColors()
        {
            // SetDynamicResource keeps each property tied to its key. When the resource dictionary
            // holding the key is swapped, or its entry changes, the property updates by itself.
            // Calling this method again only reapplies the same nine bindings.
            SetDynamicResource(StrokeAndFillColorPaletteSliderThumbOverlayStyleColorProperty, "SfPdfViewerStrokeAndFillColorPaletteSliderThumbOverlayStyleColor");
            SetDynamicResource(StrokeAndFillColorPaletteTabViewHeaderTextColorProperty, "SfPdfViewerStrokeAndFillColorPaletteTabViewHeaderTextColor");
            SetDynamicResource(StrokeAndFillColorPaletteSelectedTabViewHeaderTextColorProperty, "SfPdfViewerStrokeAndFillColorPaletteSelectedTabViewHeaderTextColor");
            SetDynamicResource(StrokeAndFillColorPaletteBackgroundColorProperty, "SfPdfViewerStrokeAndFillColorPaletteBackgroundColor");
            SetDynamicResource(StrokeAndFillColorPaletteTextColorProperty, "SfPdfViewerStrokeAndFillColorPaletteTextColor");
            SetDynamicResource(StrokeAndFillColorPaletteLineColorProperty, "SfPdfViewerStrokeAndFillColorPaletteLineColor");
            // The active and inactive track fills are bound separately. The key spells InActive
            // with a capital A, matching the property name, so a theme must define that exact
            // spelling.
            SetDynamicResource(StrokeAndFillColorPaletteSliderTrackStyleActiveFillColorProperty, "SfPdfViewerStrokeAndFillColorPaletteSliderTrackStyleActiveFillColor");
            SetDynamicResource(StrokeAndFillColorPaletteSliderTrackStyleInActiveFillColorProperty, "SfPdfViewerStrokeAndFillColorPaletteSliderTrackStyleInActiveFillColor");
            // The bindings are independent of one another, so their order here has no effect on
            // the result.
            SetDynamicResource(StrokeAndFillColorPaletteSliderThumbStyleColorProperty, "SfPdfViewerStrokeAndFillColorPaletteSliderThumbStyleColor");
        }

        #endregion
    }
}
