/*
 * Renders a combo box form widget as a label showing the field's selected item, next to a
 * drop-down triangle drawn on the canvas. Initialize builds the label once from the constructor,
 * and OnFieldPropertyChanged keeps its text in step with SelectedItem through the LabelText
 * setter. OnSizeAllocated rescales the font and drops the cached triangle so the next OnDraw
 * rebuilds it for the new size. Taps are ignored.
 */
using Microsoft.Maui.Controls.Shapes;
using System.ComponentModel;
using Syncfusion.Maui.Core.Internals;
using Android.Widget;
 
namespace Syncfusion.Maui.PdfViewer
{
    internal class ComboBoxWidgetView : FormWidgetView
    {
        Label? label;
        private string labelText = string.Empty;
        private PathF? trianglePath;
        private bool isInEditMode;

        internal string LabelText
        {
            set
            {
                // Ignored until the label exists, and when the text is unchanged; since labelText
                // starts empty, an empty selected item never writes to the label.
                if (this.labelText != value && this.label != null)
                {
                    this.labelText = value;
                    this.label.Text = this.labelText;
                    this.OnPropertyChanged(nameof(LabelText));
                }
            }
        }

        internal bool IsInEditMode
        {
            get { return isInEditMode; }
            set
            {
                if (this.isInEditMode != value)
                {
                    this.isInEditMode = value;
                    this.OnPropertyChanged(nameof(IsInEditMode));
                }
            }
        }

        internal ComboBoxWidgetView(Widget e) : base(e)
        {
            this.Initialize();
            this.Widget.PropertyChanged += Widget_PropertyChanged;
        }

        private void Widget_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.BackgroundColor = this.Widget.BackgroundColor;
        }

        private void Initialize()
        {
            this.label = new Label();
            this.label.LineBreakMode = LineBreakMode.NoWrap;
            // The 13-unit right margin keeps the text clear of the triangle, which sits within the
            // rightmost 11 units (6 wide plus 5 of end margin), all scaled by PageSizeMultiplier.
            this.label.Margin = new Thickness(2 * AnnotationConstants.PageSizeMultiplier, 0,13* AnnotationConstants.PageSizeMultiplier, 0);
            this.label.VerticalOptions = LayoutOptions.Center;
            this.label.VerticalTextAlignment = TextAlignment.Center;
            if (this.Widget.Field is ComboBoxFormField comboBoxField)
                LabelText = comboBoxField.SelectedItem;
            this.label.BindingContext = (this.Widget);
            // Text color follows the widget's ForegroundColor through the binding, so no handler
            // is needed for it.
            this.label.SetBinding(Label.TextColorProperty, BindingHelper.CreateBinding<Widget, Color>("ForegroundColor", (widget) => widget.ForegroundColor));           
            this.Children.Add(this.label);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Clearing the cached path forces OnDraw to recompute the triangle from the new width
            // and height.
            this.trianglePath = null;
            if (this.label != null)
            {
                // Font size is half the height, 10 for a 20-unit-tall box; on Android the native
                // TextView is also set to that size in Dip units.
                this.label.FontSize = height * 0.5;
                if(this.label.Handler != null && this.label.Handler.PlatformView is TextView nativeView)
                    nativeView.SetTextSize(Android.Util.ComplexUnitType.Dip,(float)this.label.FontSize);
            }
        }

        internal override void OnFieldPropertyChanged(string e)
        {
            base.OnFieldPropertyChanged(e);
            if (e == nameof(ComboBoxFormField.SelectedItem) && this.Widget.Field is ComboBoxFormField comboBoxField)
            {
                DispatcherUtils.Dispatch(this, () => LabelText = comboBoxField.SelectedItem);
            }
        }

        protected override void OnDraw(ICanvas e, RectF i)
        {
            base.OnDraw(e, i);
            // With PageSizeMultiplier 1 on a 100 x 20 view the points are (89, 8), (95, 8) and
            // (92, 12): a downward triangle 6 wide and 4 tall, whose height equals margin.
            if (this.trianglePath == null)
            {
                float margin = (float)(4* AnnotationConstants.PageSizeMultiplier);
                float rightMargin = (float)(6 * AnnotationConstants.PageSizeMultiplier);
                float rightEndMargin = (float)(5 * AnnotationConstants.PageSizeMultiplier);
                float startX = (float)this.Width - rightEndMargin - rightMargin;
                float startY = ((float)this.Height - margin) / 2;
                float cp1X = (float)this.Width - rightEndMargin;
                float cp1Y = ((float)this.Height - margin) / 2;
                float cp2X = (float)this.Width - rightEndMargin - rightMargin / 2;
                float cp2Y = (float)(this.Height - ((this.Height - margin) / 2));
                this.trianglePath = new PathF();
                this.trianglePath.MoveTo(startX, startY);
                this.trianglePath.LineTo(cp1X, cp1Y);
                this.trianglePath.LineTo(cp2X, cp2Y);
                this.trianglePath.LineTo(startX, startY);
            }
            this.trianglePath.Close();
            e.FillColor = Colors.Black;
            e.StrokeLineCap = LineCap.Round;
            e.FillPath(this.trianglePath);
        }

        internal override void OnTap(Point e)
        {
            // Returns without calling the base, so a tap has no effect on this widget.
            return;
        }

        internal void Dispose()
        {
            this.Children.Clear();
            this.Clear();
            base.Dispose();
        }
    }
}
