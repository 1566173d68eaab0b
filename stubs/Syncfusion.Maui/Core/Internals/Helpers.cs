// Stand-in for Syncfusion.Maui.Core.Internals (BindingHelper, LicenseHelper, SeparatorView).
using System.Diagnostics;

namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>
    /// Makes bindings from a property name and its accessors.
    /// </summary>
    public static class BindingHelper
    {
        /// <summary>
        /// Creates a binding that reads <paramref name="getter"/> (and writes <paramref name="setter"/>) on a <typeparamref name="TSource"/>,
        /// following the changes of <paramref name="propertyName"/>; the source is
        /// <paramref name="source"/>, else <paramref name="bindingContext"/> when it is a <typeparamref name="TSource"/>,
        /// else the target's binding context.
        /// </summary>
        public static Binding CreateBinding<TSource, TProperty>(string propertyName, Func<TSource, TProperty> getter, Action<TSource, TProperty>? setter = null,
            BindingMode bindingMode = BindingMode.Default, IValueConverter? converter = null, object? converterParameter = null, object? source = null, object? bindingContext = null)
        {
            source ??= bindingContext is TSource ? bindingContext : null;
            return new Microsoft.Maui.Controls.Internals.TypedBinding<TSource, TProperty>(getter, setter, propertyName, bindingMode, converter, converterParameter, source);
        }
    }

    /// <summary>
    /// Checks the licence of a control. No licence key exists, so every control is reported as unlicensed.
    /// </summary>
    public static class LicenseHelper
    {
        /// <summary>
        /// Validates the licence of the control: reports it as unlicensed and returns false.
        /// </summary>
        public static bool ValidateLicense(View control, bool isLicensePopupDisabled)
        {
            Trace.WriteLine($"Syncfusion license: no license key is registered; {control.GetType().Name} is unlicensed.");
            return false;
        }
    }

    /// <summary>
    /// A thin separator line.
    /// </summary>
    public class SeparatorView : SfView
    {
        readonly bool isVertical;

        /// <summary>Initializes a new instance; a vertical one is drawn top to bottom.</summary>
        public SeparatorView(bool isVertical)
        {
            this.isVertical = isVertical;
            if (isVertical)
                this.WidthRequest = 1;
            else
                this.HeightRequest = 1;
        }

        /// <inheritdoc/>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        {
            canvas.StrokeColor = (this.Background as SolidColorBrush)?.Color ?? Colors.Gray;
            if (this.isVertical)
                canvas.DrawLine(dirtyRect.Center.X, dirtyRect.Top, dirtyRect.Center.X, dirtyRect.Bottom);
            else
                canvas.DrawLine(dirtyRect.Left, dirtyRect.Center.Y, dirtyRect.Right, dirtyRect.Center.Y);
        }
    }
}
