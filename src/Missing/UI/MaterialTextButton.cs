namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a flat button that shows a text, as in the footer of the dialogs.
    /// </summary>
    internal class MaterialTextButton : MaterialButton
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MaterialTextButton"/> class.
        /// </summary>
        internal MaterialTextButton()
        {
            this.Padding = new Thickness(12, 0);
            this.HeightRequest = 40;
            this.CornerRadius = 20;
            this.BorderWidth = 0;
            this.NormalBackgroundColor = Colors.Transparent;
            this.HoverBackgroundColor = Color.FromRgba(103, 80, 164, 20);
            this.PressedBackgroundColor = Color.FromRgba(103, 80, 164, 31);
            this.NormalTextColor = Color.FromRgb(103, 80, 164);
            this.DisabledTextColor = Color.FromRgba(28, 27, 31, 97);
        }
    }
}
