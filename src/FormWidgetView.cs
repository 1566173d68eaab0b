/*
 * Base view for PDF form widgets: it holds the Widget, paints the shared border and background,
 * and tracks the field's hidden and read-only state. The constructor subscribes to PropertyChanged
 * on both the widget and its field. Field changes are forwarded by name to the virtual
 * OnFieldPropertyChanged, which derived views extend to redraw or update their content, and OnTap
 * is the matching hook for input. It also builds one accessibility node covering the view,
 * labelled with the field name (or, for a radio widget, its value) plus the field's type name.
 */
using Microsoft.Maui.Graphics;
using System.ComponentModel;
using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Graphics.Internals;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
    internal class FormWidgetView : SfView
    {
        double previousZoomFactor = 0;
        internal Widget Widget { get; }
        List<SemanticsNode> semanticsNodes = new();
        Microsoft.Maui.Graphics.Size semanticsSize = Microsoft.Maui.Graphics.Size.Zero;

        internal FormWidgetView(Widget e)
        {
            this.Widget = e;
            this.Widget.Field.PropertyChanged += Field_PropertyChanged;
            this.Widget.PropertyChanged += Widget_PropertyChanged;           
            // A background with zero alpha is replaced by FormConstants.DefaultBackgroundColor,
            // except for a read-only non-button field, which keeps the widget's own color.
            this.BackgroundColor = IsBackColorWhiteOrTransparent() ? FormConstants.DefaultBackgroundColor : this.Widget.BackgroundColor;
            if (this.Widget.Field is not ButtonFormField && this.Widget.Field.ReadOnly)
                this.BackgroundColor = e.BackgroundColor;
            this.DrawingOrder = DrawingOrder.BelowContent;
            this.IsVisible = !this.Widget.Field.IsHidden;
            this.AutomationId = this.Widget.Field.Name;
        }

        protected override List<SemanticsNode> GetSemanticsNodesCore(double width, double height)
        {
            Microsoft.Maui.Graphics.Size tempSize = new(width, height);
            double zoomFactor = AnnotationConstants.ZoomFactor;
            // The cached node list is reused only when it is non-empty and both the size and
            // AnnotationConstants.ZoomFactor equal the stored values. Otherwise a single node is
            // built whose bounds are the view size scaled by the zoom factor.
            if (semanticsNodes.Count != 0 && semanticsSize == tempSize && previousZoomFactor == zoomFactor)
            {
                return semanticsNodes;
            }
            else
            {
                semanticsSize = tempSize;
                semanticsNodes = new List<SemanticsNode>();
                SemanticsNode semantics = new()
                {
                    Bounds = new Microsoft.Maui.Graphics.Rect(0, 0, width * zoomFactor, height * zoomFactor),
                };
                // The type name is shortened by stripping the namespace and the FormField suffix,
                // so CheckboxFormField becomes Checkbox and a field named Agree is announced as
                // Agree Checkbox.
                if (this.Widget is RadioButtonWidget radioButtonWidget)
                    semantics.Text = radioButtonWidget.Value + " " + this.Widget.Field.GetType().ToString().Replace("Syncfusion.Maui.PdfViewer.", "").Replace("FormField", "");
                else
                    semantics.Text = this.Widget.Field.Name + " " + this.Widget.Field.GetType().ToString().Replace("Syncfusion.Maui.PdfViewer.", "").Replace("FormField", "");
                semanticsNodes.Add(semantics);
                return semanticsNodes;
            }
        }

        internal bool IsBackColorWhiteOrTransparent()
        {
            // A button with empty text whose BackBrush is not a PdfSolidBrush returns false, so it
            // keeps the widget color; in every other case only the alpha channel is tested.
            if (this.Widget.Field is ButtonFormField buttonFormField && string.IsNullOrEmpty(buttonFormField.Text) && buttonFormField.BackBrush as PdfSolidBrush is null)
            {
                return false;
            }
            else
                return this.Widget.BackgroundColor.Alpha == 0;
        }

        private void Field_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.PropertyName))
                this.OnFieldPropertyChanged(e.PropertyName);
            // Read-only fields show the widget's background, and editable ones fall back to the
            // default color when transparent; radio and button fields are skipped here.
            if (e.PropertyName == nameof(FormField.ReadOnly) && this.Widget.Field is not RadioButtonFormField && this.Widget.Field is not ButtonFormField)
            {
                if (this.Widget.Field.ReadOnly)
                    this.BackgroundColor = this.Widget.BackgroundColor;
                else
                    this.BackgroundColor = IsBackColorWhiteOrTransparent() ? FormConstants.DefaultBackgroundColor : this.Widget.BackgroundColor;
            }
        }

        private void Widget_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Any widget property change redraws and, except for radio and button fields, copies
            // the widget's background over any default set earlier.
            this.InvalidateDrawable();
            if (this.Widget.Field is not RadioButtonFormField && this.Widget.Field is not ButtonFormField)
            {
                this.BackgroundColor = this.Widget.BackgroundColor;                
            }
            if (e.PropertyName == nameof(FormField.IsHidden))
            {
                if (this.Widget.Field.IsHidden)
                    this.IsVisible = false;
                else
                    this.IsVisible = true;
            }
        }

        protected override void OnDraw(ICanvas e, RectF i)
        {
            base.OnDraw(e, i);
            if (this.Widget is not RadioButtonWidget)
            {
                // A zero border on a required field is raised to 1 so the red outline still
                // appears. The rectangle is inset by half the stroke so the stroke stays inside
                // the view: a 2-unit stroke on a 50-unit-wide view draws from 1 with width 48.
                float strokeSize = (float)this.Widget.BorderWidth * AnnotationConstants.PageSizeMultiplier;
                strokeSize = (strokeSize == 0 && this.Widget.Field.IsRequired) ? 1 : strokeSize;
                e.StrokeSize = strokeSize;
                e.StrokeColor = this.Widget.Field.IsRequired ? Colors.Red : this.Widget.BorderColor;
                e.DrawRectangle(strokeSize / 2, strokeSize / 2, (float)this.Width - strokeSize, (float)this.Height - strokeSize);
            }
        }

        internal virtual void OnFieldPropertyChanged(string e)
        {
            if (e == nameof(FormField.IsHidden))
            {
                if (this.Widget.Field.IsHidden)
                    this.IsVisible = false;
                else
                    this.IsVisible = true;
            }
        }

        internal virtual void OnTap(Point e)
        {
        }

        internal void Dispose()
        {
            // Releases the semantics cache and the field subscription made in the constructor.
            semanticsNodes.Clear();
            this.Widget.Field.PropertyChanged -= Field_PropertyChanged;
        }
    }
}
