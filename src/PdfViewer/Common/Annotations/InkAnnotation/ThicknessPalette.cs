/*
 * Holds a thickness picker for ink annotations: a Border around a Grid that contains an SfSlider,
 * plus integer limits for pen and eraser sizes. A bindable background color gives the border its
 * default look. OnControlThemeChanged applies one styling method per theme name, and DisposeItem
 * releases the grid and slider.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.PdfViewer.Internal;
using Syncfusion.Maui.Sliders;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    internal partial class ThicknessPalette : ContentView, IThemeElement
    {
        /// <summary>
        /// Reference to the owning viewer; DisposeItem leaves it set.
        /// </summary>
        private SfPdfViewer pdfViewer;

        /// <summary>
        /// Minimum size of the eraser
        /// </summary>
        int MinimumEraserThickness;
        /// <summary>
        /// Maximum size of the eraser
        /// </summary>
        int MaximumEraserThickness;

        /// <summary>
        /// With no access modifier this is private; together with maximumThickness it holds the pen
        /// size limits, separate from the eraser limits above.
        /// </summary>
        int minimumThickness;

        int maximumThickness;
        private Grid gridView;
        private SfSlider slider;
        /// <summary>
        /// Not disposed by DisposeItem, which only releases gridView and slider.
        /// </summary>
        private Border Thicknessborder;

        /// <summary>
        /// Identifies the <see cref="BorderBackgroundColorProperty"/> bindable property.
        /// </summary>
        private static readonly BindableProperty
            BorderBackgroundColorProperty =
            BindableProperty.Create(nameof(BorderBackgroundColor),
                typeof(Color), typeof(ThicknessPalette), defaultValue: Color.FromArgb("#EEE8F4"),
                defaultValueCreator: null);


        /// <inheritdoc/>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Only newTheme is read; an unlisted or null name uses the Material light branch.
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
        /// Each field is disposed and then set to null, so a second call does nothing, but later
        /// use of gridView or slider will find null.
        /// </summary>
        internal void DisposeItem()
        {
            if (this.gridView != null)
            {
                this.gridView.Dispose();
                this.gridView = null!;
            }

            if (this.slider != null)
            {
                this.slider.Dispose();
                this.slider = null!;
            }
        }
    }
}
