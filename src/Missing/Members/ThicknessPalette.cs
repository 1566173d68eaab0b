namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="ThicknessPalette"/> that its other part uses.
    /// </summary>
    internal partial class ThicknessPalette
    {
        #region Theme colors

        internal Color BorderBackgroundColor => (Color)GetValue(BorderBackgroundColorProperty);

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
            SetDynamicResource(BorderBackgroundColorProperty, "SfPdfViewerBorderBackgroundColor");
        }

        #endregion
    }
}
