namespace Syncfusion.Maui.PdfViewer
{
    using Microsoft.Maui;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    using Syncfusion.Maui.Core;

    /// <summary>
    /// Represents the semi-transparent background shown behind dialogs of the PDF Viewer.
    /// </summary>
    internal class SemiTransparentBackgroundView : ContentView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SemiTransparentBackgroundView"/> class.
        /// </summary>
        internal SemiTransparentBackgroundView()
        {
            // Alpha 80 of 255 gives about 31% opacity, so content behind the dialog stays visible
            // but dimmed.
            this.BackgroundColor = Color.FromRgba(72, 70, 73, 80);

            TapGestureRecognizer tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += TapGestureRecognizer_Tapped;
            this.GestureRecognizers.Add(tapGesture);
        }

        /// <summary>
        /// Empty handler, so tapping the background has no effect.
        /// </summary>
        void TapGestureRecognizer_Tapped(object? sender, TappedEventArgs e)
        {
        }
    }
}
