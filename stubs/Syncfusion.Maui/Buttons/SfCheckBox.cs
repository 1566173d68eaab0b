// Stand-in for Syncfusion.Maui.Buttons (SfCheckBox): a check box toggled by a tap.
using Microsoft.Maui.StandIn;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Buttons
{
    /// <summary>
    /// A check box; a tap toggles IsChecked.
    /// </summary>
    public class SfCheckBox : SfView
    {
        /// <summary>Identifies the <see cref="IsChecked"/> property.</summary>
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(SfCheckBox), false, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((SfCheckBox)bindable).InvalidateDrawable());

        /// <summary>Gets or sets whether the box is checked.</summary>
        public bool IsChecked
        {
            get => (bool)this.GetValue(IsCheckedProperty);
            set => this.SetValue(IsCheckedProperty, value);
        }

        internal override bool OnInput(HostInput input, Point point)
        {
            bool handled = base.OnInput(input, point);
            if (input.Kind != HostInputKind.Tap)
                return handled;
            // A tap here only flips between checked and unchecked. This stub's IsChecked is a
            // plain bool, while Syncfusion's SfCheckBox uses a nullable bool that can also hold an
            // indeterminate state.
            this.IsChecked = !this.IsChecked;
            return true;
        }

        /// <inheritdoc/>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            float size = Math.Min(dirtyRect.Width, dirtyRect.Height) - 4;
            var box = new RectF(dirtyRect.Center.X - (size / 2), dirtyRect.Center.Y - (size / 2), size, size);
            canvas.StrokeColor = Colors.Gray;
            canvas.DrawRectangle(box);
            if (this.IsChecked)
            {
                canvas.DrawLine(box.Left + (size * 0.2f), box.Center.Y, box.Center.X, box.Bottom - (size * 0.2f));
                canvas.DrawLine(box.Center.X, box.Bottom - (size * 0.2f), box.Right - (size * 0.2f), box.Top + (size * 0.2f));
            }
        }
    }
}
