/*
 * Provides the rounded, shadowed Border that holds the mobile more-options menu, with a background
 * color taken from the viewer theme. The constructor initializes theme resources before reading
 * the themed color, and OnControlThemeChanged ties that color to its theme resource key.
 */
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    internal class MoreOptionToolbarLayout : Border, IThemeElement
    {
        // Backing store for MoreOptionToolbarLayoutBackgroundColor property
        static readonly BindableProperty MoreOptionToolbarLayoutBackgroundColorProperty =
            BindableProperty.Create("MoreOptionToolbarLayoutBackgroundColor", typeof(Microsoft.Maui.Graphics.Color), typeof(StampViewDialog),  Microsoft.Maui.Graphics.Color.FromArgb("#F7F2FB"), BindingMode.OneWay);

        /// <summary>
        /// Reads the theme-linked value, which defaults to the color given in the property
        /// registration.
        /// </summary>
        internal Microsoft.Maui.Graphics.Color MoreOptionToolbarLayoutBackgroundColor => (Microsoft.Maui.Graphics.Color)GetValue(MoreOptionToolbarLayoutBackgroundColorProperty);

        public MoreOptionToolbarLayout()
        {
            ApplyDynamicStyles();
            // Assigned once from the value current after theme initialization.
            this.Background = this.MoreOptionToolbarLayoutBackgroundColor;
            Microsoft.Maui.Controls.Shapes.RoundRectangle roundRectangle = new Microsoft.Maui.Controls.Shapes.RoundRectangle() { CornerRadius = 4 };
            // A transparent stroke keeps the 4-unit rounded shape without a visible outline.
            this.Stroke = Brush.Transparent;
            this.StrokeShape = roundRectangle;
            Shadow shadow = new Shadow()
            {
                Brush = Microsoft.Maui.Graphics.Colors.Black,
                Offset = new Microsoft.Maui.Graphics.Point(2, 2),
                Radius = 12,
                Opacity = 0.30f
            };
            this.Shadow = shadow;
            // Vertical padding of 8 above the first menu entry and below the last.
            this.Padding = new Thickness(0, 8, 0, 8);
        }

        /// <summary>
        /// Lays the menu out again, e.g. after the size of its text changed.
        /// </summary>
        internal void Invalidate()
        {
            this.InvalidateMeasure();
        }
        
        /// <summary>
        /// Initialize the theme elements.
        /// </summary>
        private void ApplyDynamicStyles()
        {
            ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
        }

        /// <inheritdoc/>
        public void OnControlThemeChanged(string oldValue, string newValue)
        {
            // Links the background property to the theme key so it follows changes in the theme
            // dictionary.
            this.SetDynamicResource(MoreOptionToolbarLayoutBackgroundColorProperty, "SfPdfViewerMoreOptionToolbarLayoutBackgroundColor");
        }

        /// <inheritdoc/>
        public void OnCommonThemeChanged(string oldValue, string newValue)
        {
        }

       
    }
}
