namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Provides data for the <see cref="SfPdfViewer.FormFieldValueChanged"/> event.
/// </summary>
/// <remarks>
/// The FormFieldValueChangedEventArgs class provides data for the 
/// <see cref="SfPdfViewer.FormFieldValueChanged"/> event.
/// </remarks>
public class FormFieldValueChangedEventArgs : EventArgs
{
    private readonly FormField formField;
    
    private readonly object? oldValue;
    
    private readonly object? newValue;
    
    internal FormFieldValueChangedEventArgs(FormField formField, object? oldValue, object? newValue)
    {
        this.formField = formField;
        this.oldValue = oldValue;
        this.newValue = newValue;
    } 
}
