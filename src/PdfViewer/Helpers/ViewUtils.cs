using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a view clip utils.
    /// </summary>
    internal class ViewUtils
    {
        /// <summary>
        /// Has no effect on this platform, at any scale.
        /// </summary>
        internal static void PreserveQualityOnZoom(View view, double scale)
        {
        }
    }
}
