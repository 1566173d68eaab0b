using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics.Text;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Sliders;
using Syncfusion.Maui.Themes;
using Thickness = Microsoft.Maui.Thickness;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// This class is used to render Opacity Palette
    /// </summary>
    internal class OpacityPalette : ContentView, IThemeElement
    {
        #region Fields
        /// <summary>
        /// Stays null until a viewer is assigned, so any use has to check for null first.
        /// </summary>
        private SfPdfViewer? pdfViewer;
        /// <summary>
        /// Lower and upper opacity bounds; as floats both start at zero until assigned.
        /// </summary>
        private float minimumOpacity;
        private float maximumOpacity;
        /// <summary>
        /// Represents the header label for the opacity settings.
        /// </summary>
        private Microsoft.Maui.Controls.Grid? headerLabel;

        /// <summary>
        /// Represents the slider control for adjusting the opacity in the opacity dialog box.
        /// </summary>
        private SfSlider? opacitySlider;

        /// <summary>
        /// Represents the border around the slider for adjusting the opacity.
        /// </summary>
        private Border? OpacityBorder;
        #endregion

        #region ThemeElement
        ///<inheritdoc/>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {

        }

        ///<inheritdoc/>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {

        }
        #endregion

        #region Internal Method
        /// <summary>
        /// This method is used to dispose the items of the Opacity Palette.
        /// </summary>
        internal void DisposeItem()
        {
        }
        #endregion
        /// <summary>
        /// This default colour applies until a value or dynamic resource is set on the instance.
        /// The string name is the key that styles and resources must use.
        /// </summary>
        private static readonly Microsoft.Maui.Controls.BindableProperty BorderBackgroundColorProperty =
           Microsoft.Maui.Controls.BindableProperty.Create("BorderBackgroundColor", typeof(Microsoft.Maui.Graphics.Color), typeof(OpacityPalette), Microsoft.Maui.Graphics.Color.FromArgb("#EEE8F4"));
    }
}
