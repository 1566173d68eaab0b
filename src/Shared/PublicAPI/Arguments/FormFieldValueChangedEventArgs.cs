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
    
    /// <summary>
    /// Gets the form field whose value changed.
    /// </summary>
    public FormField FormField => formField;

    /// <summary>
    /// Gets the value of the form field before the change.
    /// </summary>
    public object? OldValue => oldValue;

    /// <summary>
    /// Gets the value of the form field after the change.
    /// </summary>
    public object? NewValue => newValue;

    /// <summary>
    /// All values are fixed at construction, and either value may be null when the field had or has
    /// no value.
    /// </summary>
    internal FormFieldValueChangedEventArgs(FormField formField, object? oldValue, object? newValue)
    {
        this.formField = formField;
        this.oldValue = oldValue;
        this.newValue = newValue;
    } 
}
