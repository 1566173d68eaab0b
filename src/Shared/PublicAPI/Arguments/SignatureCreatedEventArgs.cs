namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Provides the event data for the <see cref="SfPdfViewer.SignatureCreated"/> event.
/// </summary>
/// <remarks>The <see cref="SfPdfViewer"/> object raises the <see cref="SfPdfViewer.SignatureCreated"/> event to 
/// notify client that the signature has been created.
/// </remarks>
public class SignatureCreatedEventArgs : EventArgs
{
    private object? signature;
    
    /// <summary>
    /// The signature may be null, and once set it cannot be read or changed by subscribers.
    /// </summary>
    internal SignatureCreatedEventArgs(object? signature)
    {
        this.Signature = signature;
    }

    /// <summary>
    /// Sets the value which denotes the signature
    /// </summary>
    /// <value>The signature object .</value>
    private object? Signature { set => signature = value; }
}
