/*
 * Builds a rounded, shadowed border that serves as the background panel for zoom mode choices,
 * with its fill color taken from a theme-aware bindable property. The constructor first registers
 * theme resources, then copies the property's current color into Background, then sets the shape,
 * stroke, shadow and padding. A later control theme change points the property at a theme resource
 * key.
 */
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Text;
using Syncfusion.Maui.Themes;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// This class is used to render ZoomModeView
    /// </summary>
    internal class ZoomModeView : Microsoft.Maui.Controls.Border, IThemeElement
    {
        /// <summary>
        /// This method is used to instance the class of <see cref="ZoomModeView"/>.
        /// </summary>
        internal ZoomModeView()
        {
            // Runs before Background is read on the next line, so the color comes from the
            // property after theme setup.
            this.ApplyDynamicStyles();
            // Background is assigned the color value once here; it is not bound to the property.
            this.Background = this.ZoomModeViewBackgroundColor;
            RoundRectangle roundRectangle = new RoundRectangle()
            {
                CornerRadius = new CornerRadius(4)
            };
            this.Stroke = Microsoft.Maui.Controls.Brush.Transparent;
            this.StrokeShape = roundRectangle;
            Microsoft.Maui.Controls.Shadow shadow = new Microsoft.Maui.Controls.Shadow
            {
                Brush = Colors.Black,
                Offset = new Point(2, 2),
                Radius = 12,
                Opacity = 0.3f
            };
            this.Shadow = shadow;
            // Adds eight units of space above and below the content, and none at the sides.
            this.Padding = new Thickness(0, 8, 0, 8);
        }
        #region BindableProperty

        /// <summary>
        /// Gets or sets the Color value that indicates the background color of the ZoomModeView.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color ZoomModeViewBackgroundColor
        {
            get { return (Microsoft.Maui.Graphics.Color)GetValue(ZoomModeViewBackgroundColorProperty); }
        }
        private static readonly Microsoft.Maui.Controls.BindableProperty ZoomModeViewBackgroundColorProperty =
          Microsoft.Maui.Controls.BindableProperty.Create(nameof(ZoomModeViewBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(StampViewDialog), Microsoft.Maui.Graphics.Color.FromArgb("#F7F2FB"));
        #endregion BindableProperty

        private void ApplyDynamicStyles()
        {
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        #region ThemeElement
        /// <inheritdoc/>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Points the background color property at this theme key, so the property follows that
            // resource until it is set again.
            this.SetDynamicResource(ZoomModeViewBackgroundColorProperty, "SfPdfViewerPageLayoutViewBackgroundColor");
        }

        /// <inheritdoc/>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }
        #endregion
    }
}
