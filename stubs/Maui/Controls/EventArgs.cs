// Stand-in for MAUI (Microsoft.Maui.Controls): event arguments of the controls.
namespace Microsoft.Maui.Controls
{
    /// <summary>Arguments of a tap gesture.</summary>
    public class TappedEventArgs : EventArgs
    {
    }

    /// <summary>Arguments of a text change.</summary>
    public class TextChangedEventArgs : EventArgs
    {
        /// <summary>Initializes the arguments.</summary>
        public TextChangedEventArgs(string? oldTextValue, string? newTextValue)
        {
            OldTextValue = oldTextValue;
            NewTextValue = newTextValue;
        }

        /// <summary>Gets the text before the change.</summary>
        public string? OldTextValue { get; }

        /// <summary>Gets the text after the change.</summary>
        public string? NewTextValue { get; }
    }

    /// <summary>Arguments of a focus change.</summary>
    public class FocusEventArgs : EventArgs
    {
        /// <summary>Initializes the arguments.</summary>
        public FocusEventArgs(VisualElement visualElement, bool isFocused)
        {
            // A null element is stored as it is here; MAUI's constructor throws
            // ArgumentNullException for it.
            VisualElement = visualElement;
            IsFocused = isFocused;
        }

        /// <summary>Gets whether the element has focus now.</summary>
        public bool IsFocused { get; }

        /// <summary>Gets the element.</summary>
        public VisualElement VisualElement { get; }
    }

    /// <summary>Arguments of a check change.</summary>
    public class CheckedChangedEventArgs : EventArgs
    {
        /// <summary>Initializes the arguments.</summary>
        public CheckedChangedEventArgs(bool value)
        {
            Value = value;
        }

        /// <summary>Gets the new checked state.</summary>
        public bool Value { get; }
    }

    /// <summary>Arguments of a scroll.</summary>
    public class ScrolledEventArgs : EventArgs
    {
        /// <summary>Initializes the arguments.</summary>
        public ScrolledEventArgs(double x, double y)
        {
            ScrollX = x;
            ScrollY = y;
        }

        /// <summary>Gets the horizontal offset.</summary>
        public double ScrollX { get; }

        /// <summary>Gets the vertical offset.</summary>
        public double ScrollY { get; }
    }
}
