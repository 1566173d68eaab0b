using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// A signature created in the signature dialog, which becomes an annotation when it is placed on a page.
    /// </summary>
    internal abstract class SignatureItem
    {
        /// <summary>
        /// Gets or sets an annotation already made from this item that the next placement moves instead of creating a new one.
        /// </summary>
        internal Annotation? Annotation { get; set; }
    }

    /// <summary>
    /// A hand drawn signature: its strokes, as x, y pairs, and its color.
    /// </summary>
    internal class DrawSignatureItem : SignatureItem
    {
        internal DrawSignatureItem(List<List<float>> inkPoints, Color color)
        {
            InkPoints = inkPoints;
            Color = color;
        }

        /// <summary>Gets the strokes.</summary>
        internal List<List<float>> InkPoints { get; }

        /// <summary>Gets the stroke color.</summary>
        internal Color Color { get; }
    }

    /// <summary>
    /// A typed signature: its text, font and color.
    /// </summary>
    internal class TypeSignatureItem : SignatureItem
    {
        internal TypeSignatureItem(string text, string fontFamily, Color textColor)
        {
            Text = text;
            FontFamily = fontFamily;
            TextColor = textColor;
        }

        /// <summary>Gets the text.</summary>
        internal string Text { get; }

        /// <summary>Gets the font family.</summary>
        internal string FontFamily { get; }

        /// <summary>Gets the text color.</summary>
        internal Color TextColor { get; }
    }

    /// <summary>
    /// A signature given as an image: its encoded stream and the size it is placed at.
    /// </summary>
    internal class ImageSignatureItem : SignatureItem
    {
        internal ImageSignatureItem(Stream imageStream, Size imageSize)
        {
            ImageStream = imageStream;
            ImageSize = imageSize;
        }

        /// <summary>Gets the image stream.</summary>
        internal Stream? ImageStream { get; }

        /// <summary>Gets the size the image is placed at, in page units.</summary>
        internal Size ImageSize { get; }
    }

    /// <summary>
    /// Holds the signature chosen to be placed on the next page tap.
    /// </summary>
    internal static class SignatureHelper
    {
        /// <summary>
        /// Gets or sets the signature that the next tap on a page places; null when none is pending.
        /// </summary>
        internal static SignatureItem? CurrentSignatureItem { get; set; }
    }

    /// <summary>
    /// Provides data for the event raised when a signature has been created in the signature dialog.
    /// </summary>
    internal class SignatureCreationCompletedEventArgs : EventArgs
    {
        internal SignatureCreationCompletedEventArgs(object signature, bool canShowToast)
        {
            Signature = signature;
            CanShowToast = canShowToast;
        }

        /// <summary>Gets the created signature: the annotation of a signed field, or the item waiting to be placed.</summary>
        internal object Signature { get; }

        /// <summary>Gets a value indicating whether the viewer should tell the user to tap a page to place the signature.</summary>
        internal bool CanShowToast { get; }
    }
}
