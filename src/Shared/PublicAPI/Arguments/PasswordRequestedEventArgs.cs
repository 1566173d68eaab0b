namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Represents a password requested event data.
/// </summary>
public class PasswordRequestedEventArgs : EventArgs
{
    private string? password;
    
    private bool handled;
   
    private Exception? exception;

    /// <summary>
    /// Gets the password string.
    /// </summary>
    /// <value>A string.</value>
    public string? Password { get => password; }
    
    /// <summary>
    /// Gets a value indicating whether the event is handled.
    /// </summary>
    /// <value><c>true</c> if the event is handled; otherwise, <c>false</c>.</value>
    public bool Handled { get => handled; }
    
    internal object? DocumentSource { get; set; }
    
    internal Exception? Exception { set => exception = value; }

    /// <summary>
    /// Drops the document source and exception so this event data no longer keeps them alive.
    /// </summary>
    internal void Unload()
    {
        this.DocumentSource = null;
        this.Exception = null;
    }
}
