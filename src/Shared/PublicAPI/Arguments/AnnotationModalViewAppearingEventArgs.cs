using Syncfusion.Maui.PdfViewer.Internal;

namespace Syncfusion.Maui.PdfViewer;

/// <summary>
/// Provides data for the <see cref="SfPdfViewer.AnnotationModalViewAppearing"/> event when the built-in modal view for annotation editor is about to be displayed within the PDF Viewer.
/// </summary>
/// <remarks>
/// The AnnotationModalViewAppearingEventArgs class provides data for the 
/// <see cref="SfPdfViewer.AnnotationModalViewAppearing"/> event.
/// </remarks>
public class AnnotationModalViewAppearingEventArgs : ModalViewAppearingEventArgs
{
    private readonly Annotation annotation;

    /// <summary>
    /// Only the library creates this, and it keeps the annotation for the lifetime of the event
    /// data.
    /// </summary>
    internal AnnotationModalViewAppearingEventArgs(Annotation annotation)
    {
        this.annotation = annotation;
    }
}
