using System.Collections.Generic;

namespace Syncfusion.Maui.PdfViewer.Internal;

/// <summary>
/// Provides information on the status of the <see cref="SfPdfViewer.CurrentIndex"/> operation.
/// </summary> 
/// <remarks>
/// PagesChangedEventArgs class provides data for the CurrentIndex Changed event.
/// </remarks>
internal class PagesChangedEventArgs : EventArgs
{
    /// <summary>
    /// Gets the current page indexes.
    /// </summary>
    internal List<int>? CurrentPages { get; private set; }

    /// <summary>
    /// Gets or sets a value indicating whether the event is handled.
    /// </summary>
    internal bool Handled { get; set; }

    /// <summary>
    /// Stores the caller's list itself rather than a copy, and calling it with no argument resets
    /// CurrentPages to null.
    /// </summary>
    internal void SetData(List<int>? currentPages = null)
    {
        this.CurrentPages = currentPages;
    }

    /// <summary>
    /// Clears only after a handler marked the event handled, and then resets the flag so the next
    /// raise starts unhandled.
    /// </summary>
    internal void ClearData()
    {
        if (this.Handled)
        {
            // Empties the list in place, which also empties the list the caller passed to SetData.
            this.CurrentPages?.Clear();
            this.Handled = false;
        }
    }
}
