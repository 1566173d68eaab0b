// Stand-in for MAUI (Microsoft.Maui.Controls): TapGestureRecognizer, fired by the taps the host delivers to its view.
using System.Windows.Input;
using Microsoft.Maui.StandIn;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// Recognizes taps: raises <see cref="Tapped"/> and runs <see cref="Command"/>.
    /// </summary>
    public sealed class TapGestureRecognizer : GestureRecognizer
    {
        /// <summary>Bindable property for <see cref="Command"/>.</summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TapGestureRecognizer), null);

        /// <summary>Raised when the view is tapped.</summary>
        public event EventHandler<TappedEventArgs>? Tapped;

        /// <summary>Gets or sets the command run on a tap.</summary>
        public ICommand? Command
        {
            get => (ICommand?)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <inheritdoc/>
        protected internal override bool OnHostInput(View view, HostInput input)
        {
            if (input.Kind != HostInputKind.Tap || !view.IsEnabled)
                return false;
            Tapped?.Invoke(view, new TappedEventArgs());
            if (Command?.CanExecute(null) == true)
                Command.Execute(null);
            return true;
        }
    }
}
