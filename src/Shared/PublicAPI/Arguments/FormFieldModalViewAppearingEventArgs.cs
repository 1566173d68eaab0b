using Syncfusion.Maui.PdfViewer.Internal;

namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Provides data for the <see cref="SfPdfViewer.FormFieldModalViewAppearing"/> event when the built-in modal view for form fields is about to be displayed within the PDF Viewer.
/// </summary>
/// <remarks>
/// The FormFieldModalViewAppearingEventArgs class provides data for the 
/// <see cref="SfPdfViewer.FormFieldModalViewAppearing"/> event.
/// </remarks>
public class FormFieldModalViewAppearingEventArgs : ModalViewAppearingEventArgs
{
    private readonly FormField formField;

    /// <summary>
    /// Only the library creates this; the Cancel flag is inherited from the base class.
    /// </summary>
    internal FormFieldModalViewAppearingEventArgs(FormField formField)
    {
        this.formField = formField;
    }
}
