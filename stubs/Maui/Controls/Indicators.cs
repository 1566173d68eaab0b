// Stand-in for MAUI (Microsoft.Maui.Controls): ActivityIndicator and BoxView.
using Microsoft.Maui.Graphics;
namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// Shows that work is in progress while <see cref="IsRunning"/>.
    /// </summary>
    public class ActivityIndicator : View
    {
        /// <summary>Bindable property for <see cref="IsRunning"/>.</summary>
        public static readonly BindableProperty IsRunningProperty = BindableProperty.Create(nameof(IsRunning), typeof(bool), typeof(ActivityIndicator), false);

        /// <summary>Gets or sets whether the indicator runs.</summary>
        public bool IsRunning
        {
            get => (bool)GetValue(IsRunningProperty);
            set => SetValue(IsRunningProperty, value);
        }

        /// <summary>Gets or sets the color.</summary>
        public Color? Color { get; set; }
    }

    /// <summary>
    /// A filled rectangle.
    /// </summary>
    public class BoxView : View
    {
        /// <summary>Gets or sets the fill color.</summary>
        public Color? Color { get; set; }

        /// <inheritdoc/>
        protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
            => new Size(40, 40);
    }
}
