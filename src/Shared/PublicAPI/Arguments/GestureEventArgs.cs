using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Provides information on the id for Link navigation and first visible page index operations, when PDF document is loaded in viewer.
/// </summary> 
/// <remarks>
/// The GestureEventArgs class provides data for the <see cref="SfPdfViewer.GestureRecognized"/> events.
/// </remarks>
public class GestureEventArgs : EventArgs
{
    /// <summary>
    /// Holds the gesture position in DocumentView coordinates, unlike PagePosition, which is
    /// relative to the page.
    /// </summary>
    private Point position;

    /// <summary>
    /// Gets the zero based page number of the clicked location.
    /// </summary>
    public int PageNumber { get; internal set; } = -1;

    /// <summary>
    /// Gets the x and y co-ordinates over the current clicked location in the page of the PDF document loaded.
    /// </summary>
    public Syncfusion.Drawing.PointF PagePosition { get; internal set; } = new Syncfusion.Drawing.PointF(-1, -1);

    /// <summary>
    /// Sets the position of gesture at DocumentView.
    /// </summary>
    internal Point Position { set => position = value; }
}
