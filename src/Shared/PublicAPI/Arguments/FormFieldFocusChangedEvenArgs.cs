namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Provides data for the <see cref="SfPdfViewer.FormFieldFocusChanged"/> event.
/// </summary>
/// <remarks>
/// The FormFieldFocusChangedEvenArgs class provides data for the 
/// <see cref="SfPdfViewer.FormFieldFocusChanged"/> event.
/// </remarks>
public class FormFieldFocusChangedEvenArgs : EventArgs
{
    /// <summary>
    /// Gets the form field that is the subject of the event.
    /// </summary>
    public FormField FormField { get; }

    /// <summary>
    /// The focus state is fixed at construction, so handlers cannot change it.
    /// </summary>
    private readonly bool isFocused;

    internal FormFieldFocusChangedEvenArgs(FormField formField, bool isFocused)
    {
        this.FormField = formField;
        this.isFocused = isFocused;
    }
}
