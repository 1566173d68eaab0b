using System.Collections.Generic;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Tracks the change of form field editable properties for undo redo related process.
    /// </summary>
    internal class FormFieldEditCommand : IChangeCommand
    {
        /// <summary>
        /// Indicates whether it is a bulk editing related change.
        /// </summary>
        internal bool IsBulkEdit { get; }

        /// <summary>
        /// Keeps the track of form field editable property values for undo redo related process.
        /// </summary> 
        private List<FormFieldChangeRecord>? formFieldChanges;

        /// <summary>
        /// Initializes an instance of this class to handle bulk editable changes.
        /// </summary>
        /// <param name="formFieldChanges"></param>
        internal FormFieldEditCommand(List<FormFieldChangeRecord> formFieldChanges)
        {
            this.formFieldChanges = formFieldChanges;
            // Only this constructor marks a bulk edit. ChangeTracker exposes that as
            // IsBulkFormChangeInProgress while the command replays.
            this.IsBulkEdit = true;
        }

        /// <summary>
        /// Initializes an instance of this class to handle non-bulk editable changes.
        /// </summary>
        /// <param name="formFieldChange"></param>
        internal FormFieldEditCommand(FormFieldChangeRecord formFieldChange)
        {
            // A single record is wrapped in a one-element list so both kinds share
            // SetPropertyValues. IsBulkEdit stays false.
            this.formFieldChanges = new List<FormFieldChangeRecord>
            {
                formFieldChange
            };
        }

        /// <summary>
        /// Performs the redo related action.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.RequiresUnreferencedCode("The Redo method is not trim compatible")]
        public void Redo()
        {
            this.SetPropertyValues(false);
        }

        /// <summary>
        /// Performs the undo related action.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.RequiresUnreferencedCode("The Undo method is not trim compatible")]
        public void Undo()
        {
            this.SetPropertyValues(true);
        }

        /// <summary>
        /// Method to find and set the property value of corresponding form field.
        /// </summary>
        /// <param name="isUndo">Indicates whether the current operation is undo or redo.</param>
        internal void SetPropertyValues(bool isUndo)
        {
            if(this.formFieldChanges != null)
            {
                foreach (var change in this.formFieldChanges)
                {
                    // Records are applied in list order. A null value, or one whose type matches
                    // no branch below, leaves the field unchanged.
                    var value = isUndo ? change.OldValue : change.NewValue;

                    // Checked first, for every field type, so a hidden-state bool is never taken
                    // as a text, checkbox or selection value.
                    if (value is bool hiddenValue && change.PropertyName == "IsHidden")
                    {
                        change.FormField.IsHidden = hiddenValue;
                    }
                    else if (change.FormField is TextFormField textField && value is string text)
                    {
                        textField.Text = text;
                    }
                    else if (change.FormField is CheckboxFormField checkboxField)
                    {
                        // A bool sets the checked state and an int sets CheckedIndex. Any other
                        // value type is skipped.
                        if (value is bool isChecked && change.PropertyName != "IsHidden")
                        {
                            checkboxField.IsChecked = isChecked;
                        }
                        else if (value is int checkedIndex)
                        {
                            checkboxField.CheckedIndex = checkedIndex;
                        }
                    }
                    else if (change.FormField is RadioButtonFormField radioButton && value is string radioSelectedItem)
                    {
                        radioButton.SelectedItem = radioSelectedItem;
                    }
                    else if (change.FormField is ComboBoxFormField comboBoxField && value is string selectedItem)
                    {
                        comboBoxField.SelectedItem = selectedItem;
                    }
                    else if (change.FormField is ListBoxFormField listboxField && value is System.Collections.ObjectModel.ObservableCollection<string> newItems)
                    {
                        // The stored collection itself is assigned as the selection, replacing the
                        // whole set.
                        listboxField.SelectedItems = newItems;
                    }
                }
            }
        }
    }
}
