namespace Syncfusion.Maui.PdfViewer.Internal;

/// <summary>
/// Represents a link tapped event data.
/// </summary>
internal class LinkTappedEventArgs : EventArgs
{
    /// <summary>
    /// Gets or sets the LinkView instance.
    /// </summary>
    /// <value>A <see cref="LinkView"/> instance.</value>
    internal LinkView? LinkView { get; set; }
    
    /// <summary>
    /// Initializes a new instance of the <see cref="LinkTappedEventArgs"/> class.
    /// </summary>
    /// <param name="linkView">A <see cref="LinkView"/> instance.</param>
    internal LinkTappedEventArgs(LinkView linkView)
    {
        // The constructor needs a link, but the property stays nullable and settable, so handlers
        // should expect null.
        this.LinkView = linkView;
    }
}
