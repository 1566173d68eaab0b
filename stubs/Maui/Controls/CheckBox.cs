// Stand-in for MAUI (Microsoft.Maui.Controls): CheckBox and RadioButton, toggled by the taps the host delivers.
using Microsoft.Maui.Graphics;
using Microsoft.Maui.StandIn;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// A box that is checked or not; a tap toggles it.
    /// </summary>
    public class CheckBox : View
    {
        /// <summary>Bindable property for <see cref="IsChecked"/>.</summary>
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CheckBox), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((CheckBox)b).CheckedChanged?.Invoke(b, new CheckedChangedEventArgs((bool)n)));

        /// <summary>Bindable property for <see cref="Color"/>.</summary>
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(CheckBox), null);

        /// <summary>Raised when <see cref="IsChecked"/> changed.</summary>
        public event EventHandler<CheckedChangedEventArgs>? CheckedChanged;

        /// <summary>Gets or sets whether the box is checked.</summary>
        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        /// <summary>Gets or sets the box color.</summary>
        public Color? Color
        {
            get => (Color?)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        /// <inheritdoc/>
        protected internal override bool OnHostInput(HostInput input)
        {
            if (input.Kind != HostInputKind.Tap)
                return base.OnHostInput(input);
            if (IsEnabled)
                IsChecked = !IsChecked;
            return true;
        }

        /// <inheritdoc/>
        protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
            => new Size(40, 40);
    }

    /// <summary>
    /// A button checked by a tap, which unchecks the radio buttons beside it.
    /// </summary>
    public class RadioButton : View
    {
        /// <summary>Bindable property for <see cref="IsChecked"/>.</summary>
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(RadioButton), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((RadioButton)b).OnIsCheckedChanged((bool)n));

        /// <summary>Raised when <see cref="IsChecked"/> changed.</summary>
        public event EventHandler<CheckedChangedEventArgs>? CheckedChanged;

        /// <summary>Gets or sets whether the button is checked.</summary>
        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        void OnIsCheckedChanged(bool isChecked)
        {
            if (isChecked && Parent is Layout layout)
            {
                foreach (var sibling in layout.Children.OfType<RadioButton>())
                {
                    if (sibling != this)
                        sibling.IsChecked = false;
                }
            }

            CheckedChanged?.Invoke(this, new CheckedChangedEventArgs(isChecked));
        }

        /// <inheritdoc/>
        protected internal override bool OnHostInput(HostInput input)
        {
            if (input.Kind != HostInputKind.Tap)
                return base.OnHostInput(input);
            if (IsEnabled)
                IsChecked = true;
            return true;
        }

        /// <inheritdoc/>
        protected override Size MeasureOverride(double widthConstraint, double heightConstraint)
            => new Size(40, 40);
    }
}
