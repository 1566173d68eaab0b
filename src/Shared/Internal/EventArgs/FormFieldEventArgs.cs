using Syncfusion.Pdf.Parsing;

namespace Syncfusion.Maui.PdfViewer.Internal;

/// <summary>
/// Represents a form field event data.
/// </summary>
internal class FormFieldEventArgs
{
    /// <summary>
    /// A <see cref="FormField"/> instance.
    /// </summary>
    internal FormField? FormField => this.FieldWidget.Field;

    /// <summary>
    /// A <see cref="Widget"/> instance.
    /// </summary>
    internal Widget FieldWidget { get; }
    
    /// <summary>
    /// Initializes a new instance of <see cref="FormFieldEventArgs"/> class.
    /// </summary>
    /// <param name="field">A widget.</param>
    internal FormFieldEventArgs(Widget field)
    {
        // The field is read through the widget on each access, so FormField follows whatever the
        // widget currently points to and may be null.
        this.FieldWidget = field;
    }
}
