using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Tracks the change of form widget properties for undo redo related processes
    /// </summary>
    internal class FormWidgetEditCommand : IChangeCommand
    {
        /// <summary>
        /// Holds the widget’s editable property values that needs to be tracked for undo redo related process.
        /// </summary>
        internal FormWidgetChangeRecord? FormWidgetChanges;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormWidgetEditCommand"/> class.
        /// </summary>
        /// <param name="formWidgetChanges"></param>
        internal FormWidgetEditCommand(FormWidgetChangeRecord? formWidgetChanges)
        {
            // A null record makes both Undo and Redo no-ops.
            this.FormWidgetChanges = formWidgetChanges;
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
        /// Method to get and set property value of widget.
        /// </summary>
        /// <param name="isUndo">Indicates whether the current operation is undo or redo.</param>
        internal void SetPropertyValues(bool isUndo)
        {
            if (this.FormWidgetChanges != null)
            {
                object? value = isUndo ? this.FormWidgetChanges.OldValue : this.FormWidgetChanges.NewValue;
                Widget widget = this.FormWidgetChanges.FieldWidget;
                // Each property is applied only if the value has the expected type, Color for the
                // three colors. A mismatched or null value leaves the widget unchanged.
                if (this.FormWidgetChanges.PropertyName == "BackgroundColor" && value is Color backColor)
                {
                    widget.BackgroundColor = backColor;
                }
                else if (this.FormWidgetChanges.PropertyName == "BorderColor" && value is Color borderColor)
                {
                    widget.BorderColor = borderColor;
                }
                else if (this.FormWidgetChanges.PropertyName == "ForegroundColor" && value is Color foreColor)
                {
                    widget.ForegroundColor = foreColor;
                }
                // BorderWidth needs a boxed float exactly, so a boxed double is ignored. Since
                // names are exclusive, at most one branch applies even without else.
                if (this.FormWidgetChanges.PropertyName == "BorderWidth" && value is float thickness)
                {
                    widget.BorderWidth = thickness;
                }
            }
        }
    }
}
