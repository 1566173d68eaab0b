using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    internal partial class ColorGrid : Grid, IThemeElement
    {
        #region Fields

        /// <summary>
        /// The colors shown in the grid.
        /// </summary>
        Color[]? colors;

        /// <summary>
        /// The platform bindable property for the selected button stroke color.
        /// </summary>
        private static readonly BindableProperty ColorPaletteSelectedButtonStrokeColorProperty =
            BindableProperty.Create(nameof(ColorPaletteSelectedButtonStrokeColor), typeof(Color), typeof(ColorGrid), Colors.Black, BindingMode.TwoWay);

        /// <summary>
        /// Border that represents the color circle.
        /// </summary>
        internal Border CircleFrame;

        /// <summary>
        /// Ellipse indicating the selected color.
        /// </summary>
        internal Ellipse SelectedColorButtonHighlight;

        /// <summary>
        /// Border for the previous button.
        /// </summary>
        internal Border PreButton;

        /// <summary>
        /// Reference to the pdf viewer
        /// </summary>
        internal SfPdfViewer pdfViewer;
        #endregion

        #region methods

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
