namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="ColorGrid"/> that its other part uses.
    /// </summary>
    internal partial class ColorGrid
    {
        #region Theme colors

        internal Color ColorPaletteSelectedButtonStrokeColor => (Color)GetValue(ColorPaletteSelectedButtonStrokeColorProperty);

        #endregion

        #region Methods

        /// <summary>
        /// Releases the color buttons of the grid.
        /// </summary>
        internal void Dispose()
        {
            CircleFrame?.Dispose();
            PreButton?.Dispose();
            Children.Clear();
            colors = null;
            pdfViewer = null!;
        }

        #endregion
    }
}
