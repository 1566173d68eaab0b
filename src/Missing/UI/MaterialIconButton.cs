namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a round button that shows a glyph of the Material icon font.
    /// </summary>
    internal class MaterialIconButton : MaterialButton
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialIconButton"/> class.
        /// </summary>
        internal MaterialIconButton()
        {
            this.FontFamily = "MauiMaterialAssets";
            this.Padding = new Thickness(0);
            this.WidthRequest = 40;
            this.HeightRequest = 40;
            this.CornerRadius = 20;
            this.BorderWidth = 0;
            this.NormalBackgroundColor = Colors.Transparent;
            this.HoverBackgroundColor = Color.FromRgba(103, 80, 164, 20);
            this.PressedBackgroundColor = Color.FromRgba(103, 80, 164, 31);
            this.NormalTextColor = Color.FromArgb("#49454F");
            this.DisabledTextColor = Color.FromRgba(28, 27, 31, 97);
        }
    }
}
