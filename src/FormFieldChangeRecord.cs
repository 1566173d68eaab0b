namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// To handle the undo redo related functionality for editable actions of form fields.
    /// </summary>
    internal class FormFieldChangeRecord
    {
        /// <summary>
        /// Stores the form field for undo redo related processes.
        /// </summary>
        internal FormField FormField { get; }

        /// <summary>
        /// Stores the older value of form fields for undo redo processes.
        /// </summary>
        internal object? OldValue { get; set; }

        /// <summary>
        /// Stores the new value of form fields for undo redo processes.
        /// </summary>
        internal object? NewValue { get; set; }

        /// <summary>
        /// Stores the property name for undo redo related processes.
        /// </summary>
        internal string? PropertyName { get; set; }

        /// <summary>
        /// Initializes the class to update undo redo values for non-bulk edit cases.
        /// </summary>
        internal FormFieldChangeRecord(FormField formField, object? oldValue, object? newValue)
        {
            // Holds one form field change for undo and redo. This constructor leaves PropertyName
            // null, so the value's type alone selects what gets set.
            FormField = formField;
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// Initializes the class to update undo redo values for non-bulk edit cases.
        /// </summary>
        internal FormFieldChangeRecord(FormField formField, object? oldValue, object? newValue, string propertyName)
        {
            // A property name is needed for "IsHidden". Without it, a bool would be read as a
            // checkbox's checked state.
            FormField = formField;
            OldValue = oldValue;
            NewValue = newValue;
            PropertyName = propertyName;
        }

        /// <summary>
        /// Initializes the class for bulk edit.
        /// </summary>
        /// <param name="formField"></param>
        internal FormFieldChangeRecord(FormField formField)
        {
            // Both values start null, and a null value matches no setter in FormFieldEditCommand.
            // Nothing changes until OldValue and NewValue are assigned.
            FormField = formField;
        }
    }
}
