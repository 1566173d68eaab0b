/*
 * Draws a radio button widget as a filled, outlined circle, with a centre dot when its value is
 * the field's selected item, and selects that value on tap; any field property change schedules a
 * redraw.
 */
namespace Syncfusion.Maui.PdfViewer
{
    internal class RadioButtonWidgetView : FormWidgetView
    {
        internal RadioButtonWidgetView(RadioButtonWidget e) : base(e)
        {
            this.BackgroundColor = Colors.Transparent;
        }
        internal void Dispose()
        {
            this.Children.Clear();
            this.Clear();
            base.Dispose();
        }

        protected override void OnDraw(ICanvas e, RectF i)
        {
            // The base draw skips the rectangular border for radio widgets, so the circle is the
            // only outline.
            base.OnDraw(e, i);
            e.StrokeColor = this.Widget.Field.IsRequired ? Colors.Red : this.Widget.BorderColor;
            if (this.Widget.Field.ReadOnly)
                e.FillColor = this.Widget.BackgroundColor;
            else
                e.FillColor = IsBackColorWhiteOrTransparent() ? FormConstants.DefaultBackgroundColor : this.Widget.BackgroundColor;
            float strokeSize = (float)this.Widget.BorderWidth * AnnotationConstants.PageSizeMultiplier;
            e.StrokeSize = strokeSize;
            var point = new PointF((float)this.Bounds.Width / 2, (float)this.Bounds.Height / 2);
            // The circle diameter is the smaller side less the stroke, and the dot radius is a
            // fifth of that side: on a 30 x 20 view with a 2-unit stroke the circle has radius 9
            // at (15, 10) and the dot radius 4.
            var radius = Math.Min(this.Bounds.Width, this.Bounds.Height);
            e.FillCircle(point, (float)(radius - strokeSize)/ 2);
            e.DrawCircle(point, (float)(radius - strokeSize) / 2);
            if (this.Widget is RadioButtonWidget radioButtonField && radioButtonField.Field is RadioButtonFormField radioButtonFormField)
            {
                var isChecked = radioButtonField.Value == radioButtonFormField.SelectedItem;
                if (isChecked)
                {
                    e.FillColor = this.Widget.ForegroundColor;
                    e.FillCircle(point, (float)radius / 5);
                }
            }
        }

        internal override void OnFieldPropertyChanged(string e)
        {
            base.OnFieldPropertyChanged(e);
            DispatcherUtils.Dispatch(this, () =>
            {
                this.InvalidateDrawable();
            });
        }

        internal override void OnTap(Point e)
        {
            base.OnTap(e);
            // This method does not redraw; the view repaints only when the field reports a
            // property change.
            if (this.Widget is RadioButtonWidget radioButtonField && radioButtonField.Field is RadioButtonFormField radioButtonFormField)            
                radioButtonFormField.SelectedItem = radioButtonField.Value;            
        }
    }
}
