namespace Syncfusion.PdfViewerCore
{
    /// <summary>
    /// Represents the owner of a form filling task of an XFA form toolbar item.
    /// </summary>
    internal class PdfFormFieldsTaskOwner
    {
    }
}
