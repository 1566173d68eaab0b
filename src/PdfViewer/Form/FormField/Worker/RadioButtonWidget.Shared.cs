/*
 * A widget that carries a string value for its radio button, set once at construction.
 */
namespace Syncfusion.Maui.PdfViewer
{
    internal class RadioButtonWidget : Widget
    {
        internal string Value { get; }
        internal RadioButtonWidget(FormField field, string value, RectF bounds, int index) : base(field, bounds, index)
        {
            Value = value;
        }
    }
}
