namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Provides data for the events raised when a built-in modal view is about to be displayed.
/// </summary>
public class ModalViewAppearingEventArgs
{
    /// <summary>
    /// Starts false, so the modal view is shown unless a handler sets Cancel.
    /// </summary>
    private bool cancel;

    /// <summary>
    /// Gets or sets a value indicating whether to cancel the event.
    /// </summary>
    /// <value>A bool value.</value>
    public bool Cancel { get => cancel; set => cancel = value; }

    /// <summary>
    /// Only the library creates these or derives from them.
    /// </summary>
    internal ModalViewAppearingEventArgs()
    {
    }
}
