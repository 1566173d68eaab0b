using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// This class is used as a container view for the scrollable toolbar.
    /// </summary>
    internal class ScrollableViewContainer : SfView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollableViewContainer"/> class.
        /// </summary>
        public ScrollableViewContainer()
        {
        }
    }
}
