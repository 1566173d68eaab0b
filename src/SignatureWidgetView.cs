/*
 * Keeps an ink signature's color in step with its widget: when the widget's ForegroundColor
 * changes and the signature field holds an InkAnnotation, that annotation's Color is set to the
 * new color.
 */
namespace Syncfusion.Maui.PdfViewer
{
    internal class SignatureWidgetView : FormWidgetView
    {

        internal SignatureWidgetView(Widget e) : base(e)
        {
            e.PropertyChanged += Widget_PropertyChanged;
        }

        void Widget_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Widget.ForegroundColor) && this.Widget.Field is SignatureFormField widgetField && widgetField.Signature != null)
            {
                if (widgetField.Signature is InkAnnotation widgetSignature)
                {
                    widgetSignature.Color = this.Widget.ForegroundColor;
                }

            }

        }
    }
}
