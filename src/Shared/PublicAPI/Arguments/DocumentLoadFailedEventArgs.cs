namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Provides the eventdata when the PDF is failed to load.
/// </summary>
/// <remarks>
/// EventArgs class provides data for the DocumentLoadFailed event 
/// </remarks>
public class DocumentLoadFailedEventArgs : EventArgs
{
    private Exception? exception;
    private bool handled;

    /// <summary>
    /// Write-only, so callers can read only the message and never the stored exception.
    /// </summary>
    private Exception? Exception { set => exception = value; }

    /// <summary>
    /// Gets the description of the error that occurred while loading the file
    /// </summary>
    public string? Message { get; private set; }

    /// <summary>
    /// Gets a value indicating whether the event is handled.
    /// </summary>
    public bool Handled { get => handled; }

    /// <summary>
    /// Overwrites the exception and message, so a reused instance does not keep the details of an
    /// earlier failure.
    /// </summary>
    internal void SetData(Exception? e, string? i, Stream? s = null, byte[]? t = null)
    {
        this.Exception = e;
        this.Message = i;
    }
}
