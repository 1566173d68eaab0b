using Microsoft.Maui.Controls;
using System.IO;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Generates image for custom stamps.
    /// </summary>
    internal class StampImage : Image
    {
        /// <summary>
        /// Holds the stream assigned through ImageStream.
        /// </summary>
        Stream? data;
        public Stream? ImageStream { set => data = value; }

        /// <summary>
        /// Initializes an instance of the class.
        /// </summary>
        internal StampImage() 
        {
            // Centers the stamp image horizontally within its parent layout.
            this.HorizontalOptions = LayoutOptions.Center;
        }
    }
}
