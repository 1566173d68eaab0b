namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// To handle the undo redo related functionality for editable actions of form widgets.
    /// </summary>
    internal class FormWidgetChangeRecord
    {
        /// <summary>
        /// Stores the widget for undo redo related processes.
        /// </summary>
        internal Widget FieldWidget { get; }

        /// <summary>
        /// Stores the older value of the widget property for undo redo processes.
        /// </summary>
        internal object? OldValue { get; set; }

        /// <summary>
        /// Stores the new value of the widget property for undo redo processes.
        /// </summary>
        internal object? NewValue { get; set; }

        /// <summary>
        /// Stores the property name for undo redo related processes.
        /// </summary>
        internal string? PropertyName { get; set; }

        /// <summary>
        /// Initializes the class with the widget and its changed property values.
        /// </summary>
        internal FormWidgetChangeRecord(Widget fieldWidget, object? oldValue, object? newValue, string propertyName)
        {
            // Holds one property change on one widget. PropertyName picks which of the four
            // properties FormWidgetEditCommand sets.
            FieldWidget = fieldWidget;
            OldValue = oldValue;
            NewValue = newValue;
            PropertyName = propertyName;
        }
    }
}
