/*
 * Draws a PDF checkbox form widget on a canvas and updates its field when tapped. OnDraw lets the
 * base view paint its border and adds a thin frame. It then works out whether this widget counts
 * as checked and, if so, picks one of six glyph helpers by the field's Style, each sized from the
 * widget bounds. A tap changes either IsChecked or CheckedIndex on the shared field.
 * OnFieldPropertyChanged reacts to those two properties by posting a redraw, so a tap reaches the
 * screen through the property-change path rather than a direct repaint.
 */
using System.ComponentModel;

namespace Syncfusion.Maui.PdfViewer
{
    internal class CheckboxWidgetView : FormWidgetView
    {
        public CheckboxWidgetView(Widget e):base(e)
        {
            // The base constructor also subscribes to Widget.PropertyChanged, so a widget change
            // runs both handlers; the base one also redraws.
            this.Widget.PropertyChanged += Widget_PropertyChanged;
        }

        private void Widget_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            this.BackgroundColor = this.Widget.BackgroundColor;
        }

        protected override void OnDraw(ICanvas e, RectF i)
        {
            base.OnDraw(e, i);
            // Centre of the view, used only by the Circle style.
            PointF point = new((float)Bounds.Width / 2, (float)Bounds.Height / 2);
            CheckBoxWidget? checkBoxWidget = this.Widget as CheckBoxWidget;
            if (checkBoxWidget != null && checkBoxWidget.Field is CheckboxFormField checkboxField)
            {
                // With no border width the frame falls back to a 1-unit black stroke. Otherwise
                // the width is scaled by PageSizeMultiplier, and red marks a required field, so a
                // required field shows red only when its border width is non-zero.
                float strokeSize = this.Widget.BorderWidth == 0 ? 1 : (float)this.Widget.BorderWidth * AnnotationConstants.PageSizeMultiplier;
                e.StrokeColor = this.Widget.BorderWidth == 0 ? Colors.Black : this.Widget.Field.IsRequired ? Colors.Red : this.Widget.BorderColor;
                e.StrokeSize = strokeSize;
                // The frame is inset by half a unit and shrunk by one unit so a 1-unit stroke
                // stays inside the bounds; for a 20 x 20 view it spans 0.5 to 19.5 and dimension
                // is 19.
                float x = 0.5f;
                float y = 0.5f;
                float checkboxWidth = (float)Bounds.Width - 1;
                float checkboxHeight = (float)Bounds.Height - 1;
                e.DrawRectangle(x, y, checkboxWidth, checkboxHeight);
                float dimension = Math.Min(checkboxWidth, checkboxHeight);
                bool isChecked = checkboxField.IsChecked;
                // In a mutually exclusive group the field's IsChecked is replaced by whether this
                // widget is the one at CheckedIndex, so only that widget draws a glyph; with
                // CheckedIndex at -1 the field's IsChecked is used for every widget.
                if (checkboxField.IsMutuallyExclusive && checkboxField.CheckedIndex != -1)
                    isChecked = checkBoxWidget == checkboxField.Widgets[checkboxField.CheckedIndex];          
                if (isChecked)
                {
                    // Glyph strokes are a tenth of the width, 2 units for a 20-unit-wide view.
                    e.StrokeSize = (float)(Bounds.Width * 0.1);
                    if (checkboxField.Style == CheckBoxStyle.Check)
                    {
                        this.DrawCheck(e, x, y, dimension, this.Widget.ForegroundColor);
                    }
                    else if (checkboxField.Style == CheckBoxStyle.Circle)
                    {
                        // Circle is the only style centred on point, with a radius of a quarter of
                        // the width (5 for a 20-unit-wide view) instead of a size taken from
                        // dimension.
                        this.DrawCircle(e, point, (float)Bounds.Width / 4, this.Widget.ForegroundColor);
                    }
                    else if (checkboxField.Style == CheckBoxStyle.Cross)
                    {
                        this.DrawCross(e, x, y, dimension, this.Widget.ForegroundColor);
                    }
                    else if (checkboxField.Style == CheckBoxStyle.Star)
                    {
                        this.DrawStar(e, x, y, dimension, this.Widget.ForegroundColor);
                    }
                    else if (checkboxField.Style == CheckBoxStyle.Diamond)
                    {
                        this.DrawDiamond(e, x, y, dimension, this.Widget.ForegroundColor);
                    }
                    else if (checkboxField.Style == CheckBoxStyle.Square)
                    {
                        this.DrawSquare(e, x, y, dimension, this.Widget.ForegroundColor);
                    }
                }
            }            
        }

        private void DrawCircle(ICanvas e, PointF point, float radius, Color color)
        {
            e.FillColor = color;
            e.FillCircle(point, radius);
        }

        private void DrawCheck(ICanvas e, float x, float y, float dimension, Color color)
        {
            // The tick runs through three points given as fractions of the bounds; for a 20 x 20
            // view they are about (3.3, 10), (6.7, 15) and (15, 3.3).
            float controlPointX = (float)(Bounds.Width * 0.166);
            float controlPointY = (float)(Bounds.Height * 0.500);
            float controlPoint1X = (float)(Bounds.Width * 0.333);
            float controlPoint1Y = (float)(Bounds.Height * 0.750);
            float controlPoint2X = (float)(Bounds.Width * 0.750);
            float controlPoint2Y = (float)(Bounds.Height * 0.166);
            e.StrokeColor = color;
            PathF path = new();
            path.MoveTo(controlPointX, controlPointY);
            path.LineTo(controlPoint1X, controlPoint1Y);
            path.LineTo(controlPoint2X, controlPoint2Y);
            e.DrawPath(path);
        }

        private void DrawCross(ICanvas e, float x, float y, float dimension, Color color)
        {
            // The cross is two-thirds of dimension and offset by a quarter of its own size; with
            // dimension 19, crosssize is about 12.67 and both diagonals run from about 3.67 to
            // 16.33 on each axis.
            float crosssize = dimension / 1.5f;
            float crossX = x + crosssize / 4;
            float crossY = y + crosssize / 4;
            e.StrokeColor = color;
            e.DrawLine(crossX, crossY, crossX + crosssize, crossY + crosssize);
            e.DrawLine(crossX, crossY + crosssize, crossX + crosssize, crossY);
        }


        private void DrawSquare(ICanvas e, float x, float y, float dimension, Color color)
        {
            e.FillColor = color;
            // The square is half of dimension and starts a quarter in, so it is centred in the
            // frame; with dimension 19 it is 9.5 wide from 5.25. It is outlined with the frame's
            // stroke color, which this method leaves unchanged.
            float squareX = x + dimension / 4;
            float squareY = y + dimension / 4;
            e.FillRectangle(squareX, squareY, dimension / 2, dimension / 2); 
            e.DrawRectangle(squareX, squareY, dimension / 2, dimension / 2); 
        }
        private void DrawStar(ICanvas e, float x, float y, float dimension, Color color)
        {
            float starSize = dimension / 1.5f;
            int pointsCount = 5;
            float centerX = x + dimension / 2;
            float centerY = y + dimension / 2;
            float startAngle = 90;
            // For dimension 19 the outer radius is about 6.33 and the inner radius, 40% of that,
            // about 2.53.
            float outerRadius = starSize / 2;
            float innerRadius = outerRadius * 0.4f;
            PathF path = new PathF();
            // Ten vertices alternate between the outer and inner radius, 36 degrees apart.
            // Subtracting 90 degrees puts vertex 0 straight above the centre because canvas y
            // grows downward, and 0.017453292 converts degrees to radians.
            for (int i = 0; i < pointsCount * 2; i++)
            {
                float radius = (i % 2 == 0) ? outerRadius : innerRadius;
                float angle = (i * 360 / (2 * pointsCount) - startAngle) * 0.017453292f;

                float px = centerX + radius * (float)Math.Cos(angle);
                float py = centerY + radius * (float)Math.Sin(angle);

                if (i == 0)
                {
                    path.MoveTo(px, py);
                }
                else
                {
                    path.LineTo(px, py);
                }
            }
            path.Close();
            e.FillColor = color;
            e.FillPath(path);
        }

        private void DrawDiamond(ICanvas e, float x, float y, float dimension, Color color)
        {
            float centerX = x + dimension / 2;
            float centerY = y + dimension / 2;
            float width = dimension / 1.5f;  // Width of the diamond
            float height = dimension / 1.5f; // Height of the diamond

            PathF path = new PathF();
            float halfDimX = width / 2;
            float halfDimY = height / 2;

            path.MoveTo(centerX, centerY - halfDimY); // Top corner
            path.LineTo(centerX + halfDimX, centerY); // Right corner
            path.LineTo(centerX, centerY + halfDimY); // Bottom corner
            path.LineTo(centerX - halfDimX, centerY); // Left corner
            path.Close(); // Close the path back to the top corner

            e.FillColor = color;
            e.FillPath(path);
        }

        internal override void OnFieldPropertyChanged(string e)
        {
            base.OnFieldPropertyChanged(e);
            // Only the two properties that change the checked state trigger a redraw, and it is
            // posted through DispatcherUtils.Dispatch rather than run inline.
            if (e == "IsChecked" || e == "CheckedIndex")
            {
                DispatcherUtils.Dispatch(this, () =>
                {
                    this.InvalidateDrawable();
                });
            }
        }

        internal override void OnTap(Point e)
        {
            base.OnTap(e);
            if (this.Widget.Field is CheckboxFormField checkboxField)
            {
                // In a mutually exclusive group a tap selects this widget by storing its index, so
                // tapping the already selected widget leaves it selected. Otherwise the shared
                // IsChecked flag is flipped, which affects every widget of the field.
                if (checkboxField.IsMutuallyExclusive)
                {
                    checkboxField.CheckedIndex = checkboxField.Widgets.IndexOf(this.Widget as CheckBoxWidget);
                }
                else
                    checkboxField.IsChecked = !checkboxField.IsChecked;
            }
        }

        /// <summary>
        /// Clears the child views and then runs the base Dispose, which empties the semantics cache
        /// and detaches the field handler.
        /// </summary>
        internal void Dispose()
        {
            this.Children.Clear();
            this.Clear();
            base.Dispose();
        }
    }
}
