/*
 * Keeps the undo and redo history as two stacks of change commands and moves a command from one to
 * the other on each undo or redo. New changes enter through RegisterChange, which empties the redo
 * stack. While a command is being replayed, registrations are ignored. CanUndo and CanRedo mirror
 * whether each stack is non-empty and raise PropertyChanged only when their value flips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Syncfusion.Maui.PdfViewer
{
    internal class ChangeTracker : INotifyPropertyChanged
    {
        internal Stack<IChangeCommand> UndoStack = new Stack<IChangeCommand>();
        internal Stack<IChangeCommand> RedoStack = new Stack<IChangeCommand>();

        /// <summary>
        /// True only while Undo or Redo is running a popped command. RegisterChange checks it, so
        /// property setters triggered by the replayed command do not push new entries or clear the
        /// redo stack.
        /// </summary>
        internal bool UndoRedoOperationInProgress { get; set; }


        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        private bool canUndo;

        private bool canRedo;

        internal bool CanUndo 
        { 
            get => this.canUndo;
            set 
            { 
              // The equality check means listeners are notified only on real transitions. A second
              // undoable change while CanUndo is already true raises nothing.
              if(this.canUndo != value)
                {
                    this.canUndo = value;
                    OnPropertyChanged("CanUndo");
                }
            } 
        }

        internal bool CanRedo
        { 
            get => this.canRedo;
            set
            {
                if(this.canRedo != value)
                {
                    this.canRedo = value;
                    OnPropertyChanged("CanRedo");
                }
            }
        }

        /// <summary>
        /// Indicates whether the current change (undo/redo) is a bulk form field editing.
        /// </summary>
        internal bool IsBulkFormChangeInProgress { get; private set; }

        /// <summary>
        /// Method called when any property changes its value.
        /// </summary>
        /// <param name="propertyName">The property name.</param>
        private void OnPropertyChanged(String? propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        [System.Diagnostics.CodeAnalysis.RequiresUnreferencedCode("The Undo method is not trim compatible")]
        internal void Undo()
        {
            if (this.CanUndo)
            {       
                this.UndoRedoOperationInProgress = true;
                
                var change = this.UndoStack.Pop();

                // Set from the popped command before it runs, so code reacting to the changes made
                // inside change.Undo can tell a bulk form edit apart. It is reset to false once
                // both availability flags are updated.
                this.IsBulkFormChangeInProgress = change is FormFieldEditCommand formFieldChange && formFieldChange.IsBulkEdit;

                change.Undo();

                this.RedoStack.Push(change);

                // Cleared only after the command has been pushed to the opposite stack, so the
                // command's own side effects could not register a change.
                this.UndoRedoOperationInProgress = false;

                this.UpdateCanUndo();

                this.UpdateCanRedo();

                this.IsBulkFormChangeInProgress = false;
            }
        }

        [System.Diagnostics.CodeAnalysis.RequiresUnreferencedCode("The Redo method is not trim compatible")]
        internal void Redo()
        {
            if (this.CanRedo)
            {
                this.UndoRedoOperationInProgress = true;
              
                var change = this.RedoStack.Pop();

                this.IsBulkFormChangeInProgress = change is FormFieldEditCommand formFieldChange && formFieldChange.IsBulkEdit;

                change.Redo();

                this.UndoStack.Push(change);

                this.UndoRedoOperationInProgress = false;

                this.UpdateCanRedo();

                this.UpdateCanUndo();

                this.IsBulkFormChangeInProgress = false;
            }
        }

        private void UpdateCanUndo() 
        {
            this.CanUndo = this.UndoStack.Count > 0;
        }

        private void UpdateCanRedo() 
        {
            this.CanRedo= this.RedoStack.Count > 0;
        }

        internal void RegisterChange(IChangeCommand command)
        {
            if (!UndoRedoOperationInProgress)
            {
                this.UndoStack.Push(command); 
                // A new change discards the redo history. After three undos RedoStack holds three
                // commands; registering one new change empties it and turns CanRedo false.
                this.RedoStack.Clear();
                this.UpdateCanUndo();
                this.UpdateCanRedo();
            }
        }

        internal void ClearStacks()
        {
            this.UndoStack.Clear();
            this.RedoStack.Clear();
            // Recomputing after clearing raises PropertyChanged for each flag that was true
            // before.
            this.UpdateCanUndo();
            this.UpdateCanRedo();
        }
    }
}
