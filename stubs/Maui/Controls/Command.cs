// Stand-in for MAUI (Microsoft.Maui.Controls): Command.
using System.Windows.Input;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// An <see cref="ICommand"/> whose Execute and CanExecute run the delegates it was made with.
    /// </summary>
    public class Command : ICommand
    {
        readonly Action<object?> m_execute;
        readonly Func<object?, bool>? m_canExecute;

        /// <summary>Initializes a command that takes a parameter.</summary>
        public Command(Action<object?> execute)
        {
            m_execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        /// <summary>Initializes a command with no parameter.</summary>
        public Command(Action execute) : this(execute == null ? null! : _ => execute())
        {
        }

        /// <summary>Initializes a command with no parameter, with a CanExecute check.</summary>
        public Command(Action execute, Func<bool> canExecute) : this(execute)
        {
            ArgumentNullException.ThrowIfNull(canExecute);
            m_canExecute = _ => canExecute();
        }

        /// <summary>Occurs when the result of CanExecute may have changed.</summary>
        public event EventHandler? CanExecuteChanged;

        /// <summary>Returns whether the command can run with the parameter.</summary>
        public bool CanExecute(object? parameter) => m_canExecute == null || m_canExecute(parameter);

        /// <summary>Runs the command.</summary>
        public void Execute(object? parameter) => m_execute(parameter);

        /// <summary>Raises <see cref="CanExecuteChanged"/>.</summary>
        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
