using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Platform;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a custom color icon with a border and circular fill for color selection.
    /// </summary>
    internal class ToolbarColorIcon : Border, IThemeElement
    {
        #region Fields

        /// <summary>
        /// Defines the stroke color of the fill ellipse.
        /// </summary>
        private static readonly BindableProperty ToolbarColorIconFillEllipseStrokeColorProperty =
           BindableProperty.Create(nameof(ToolbarColorIconFillEllipseStrokeColor), typeof(Color), typeof(ToolbarColorIcon),
           Color.FromArgb("#49454F"), BindingMode.OneWay);

        /// <summary>
        /// Defines the stroke color of the selection ellipse.
        /// </summary>
        private static readonly BindableProperty ToolbarColorIconSelectionStrokeColorProperty =
           BindableProperty.Create(nameof(ToolbarColorIconSelectionStrokeColor), typeof(Color), typeof(ToolbarColorIcon),
           Color.FromArgb("#1C1B1F"), BindingMode.OneWay);

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the color of the fill for the color icon.
        /// </summary>
        internal Color Color { get; set; }

        /// <summary>
        /// Gets or sets the ellipse shape for the fill inside the color icon.
        /// </summary>
        internal Ellipse FillEllipse { get; set; }

        /// <summary>
        /// Gets or sets the ellipse shape for the selection stroke.
        /// </summary>
        internal Ellipse SelectionStroke { get; set; }

        #endregion


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolbarColorIcon"/> class.
        /// </summary>
        /// <param name="fillColorPass">The fill color of the element that passes color icon</param>
        public ToolbarColorIcon(Color fillColorPass = null)
        {
            // Theme resources are set up first, because the ellipse stroke colors below are read
            // from the themed properties.
            this.ApplyDynamicStyles();
            this.Color = fillColorPass;
            // With a null color, the border gets no content, and FillEllipse and SelectionStroke
            // remain null.
            if (fillColorPass != null)
            {
                Grid grid = new Grid();
                this.FillEllipse = new Ellipse();
                FillEllipse.Fill = fillColorPass;
                FillEllipse.Stroke = this.ToolbarColorIconFillEllipseStrokeColor;
                // The stroke thickness is zero, so the themed stroke color has no visible effect
                // on the fill circle.
                FillEllipse.StrokeThickness = 0;
                FillEllipse.HeightRequest = 32;
                FillEllipse.WidthRequest = 32;
                // The margins of 5 and 16 around the 32x32 circle give a cell that is 42 wide and
                // 64 tall.
                FillEllipse.Margin = new Thickness(5, 16, 5, 16);
                FillEllipse.HorizontalOptions = LayoutOptions.Center;
                FillEllipse.VerticalOptions = LayoutOptions.Center;
                grid.Children.Add(FillEllipse);
                // The selection ring has the same size and margin as the fill circle, so it sits
                // exactly on the fill's edge. It is added after the fill so it draws on top.
                this.SelectionStroke = new Ellipse();
                SelectionStroke.Stroke = this.ToolbarColorIconSelectionStrokeColor;
                SelectionStroke.StrokeThickness = 2;
                SelectionStroke.HeightRequest = 32;
                SelectionStroke.WidthRequest = 32;
                SelectionStroke.Margin = new Thickness(5, 16, 5, 16);
                SelectionStroke.HorizontalOptions = LayoutOptions.Center;
                SelectionStroke.VerticalOptions = LayoutOptions.Center;
                // The ring starts hidden. Showing it marks this color as the selected one.
                SelectionStroke.IsVisible = false;
                grid.Children.Add(SelectionStroke);

                this.Stroke = Brush.Transparent;

                this.Content = grid;
            }
        }

        /// <summary>
        /// Gets the stroke color of the fill ellipse.
        /// </summary>
        internal Color ToolbarColorIconFillEllipseStrokeColor
        {
            get => (Color)this.GetValue(ToolbarColorIconFillEllipseStrokeColorProperty);
        }

        /// <summary>
        /// Gets the stroke color of the selection ellipse.
        /// </summary>
        internal Color ToolbarColorIconSelectionStrokeColor
        {
            get => (Color)this.GetValue(ToolbarColorIconSelectionStrokeColorProperty);
        }

        #endregion

        #region IThemeElement implementation

        /// <summary>
        /// Initialize the dynamic styles using the theme manager.
        /// </summary>
        private void ApplyDynamicStyles()
        {
            this.InitializeThemeResources("SfPdfViewerTheme");
        }

        /// <summary>
        /// Applies the current theme of the control key to this icon.
        /// </summary>
        private void InitializeThemeResources(string controlKey)
        {
            ThemeElement.InitializeThemeResources(this, controlKey);
        }

        /// <summary>
        /// Method to obtain get value based on last changed property.
        /// </summary>
        /// <param name="oldTheme">Previous theme of the application.</param>
        /// <param name="newTheme">Present theme of the application.</param>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
            // Both strokes follow the same theme resource key, so they always share one color once
            // the theme is applied.
            base.SetDynamicResource(ToolbarColorIconFillEllipseStrokeColorProperty, "SfPdfViewerColorPaletteSelectedButtonStrokeColor");
            base.SetDynamicResource(ToolbarColorIconSelectionStrokeColorProperty, "SfPdfViewerColorPaletteSelectedButtonStrokeColor");
        }

        /// <summary>
        /// Action to perform on theme property name changes.
        /// </summary>
        /// <param name="oldTheme">Specifies the old theme of the application.</param>
        /// <param name="newTheme">Specifies the new theme of the application.</param>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        #endregion
    }
}
