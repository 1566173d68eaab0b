/*
 * A widget that also records whether its check box is currently checked.
 */
namespace Syncfusion.Maui.PdfViewer
{
    internal class CheckBoxWidget : Widget
    {
        internal bool IsChecked { get; set; }

        internal CheckBoxWidget(FormField field, RectF bounds, int index) : base(field, bounds, index)
        {
        }
    }
}
