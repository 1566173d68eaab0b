namespace Syncfusion.Maui.PdfViewer
{
}
