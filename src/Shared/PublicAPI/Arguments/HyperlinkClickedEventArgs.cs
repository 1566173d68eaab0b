namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Represents a hyperlink clicked event data.
/// </summary>
public class HyperlinkClickedEventArgs : EventArgs
{
    /// <summary>
    /// Starts false and is read-only to subscribers.
    /// </summary>
    private bool handled;

    /// <summary>
    /// Gets the uri.
    /// </summary>
    /// <value>A string.</value>
    public string? Uri { get; internal set; }

    /// <summary>
    /// Gets a value indicating whether the event is handled.
    /// </summary>
    /// <value><c>true</c> if the event is handled; otherwise, <c>false</c>.</value>
    public bool Handled { get => handled; }
    
    /// <summary>
    /// Only the library creates this, and Uri can be changed only from within the library.
    /// </summary>
    internal HyperlinkClickedEventArgs(string uri)
    {
        this.Uri = uri;
    }
}
