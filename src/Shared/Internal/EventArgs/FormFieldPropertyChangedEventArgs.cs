using System.ComponentModel;

namespace Syncfusion.Maui.PdfViewer.Internal;

/// <summary>
/// Provides data for the <see cref="FormField.PropertyChanged"/> event.
/// </summary>
internal class FormFieldPropertyChangedEventArgs : PropertyChangedEventArgs
{
    /// <summary>
    /// Gets the old value of the changed property.
    /// </summary>
    internal object? OldValue { get; }

    /// <summary>
    /// Gets the new value of the changed property.
    /// </summary>
    internal object? NewValue { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="FormFieldPropertyChangedEventArgs"/> class.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    /// <param name="oldValue">The old value.</param>
    /// <param name="newValue">The new value.</param>
    internal FormFieldPropertyChangedEventArgs(string? propertyName, object? oldValue, object? newValue)
        : base(propertyName)
    {
        // Both values are typed as object, so value types such as bool or int arrive boxed and
        // must be unboxed by the receiver.
        this.OldValue = oldValue;
        this.NewValue = newValue;
    }
}
