using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a dispatcher utils for FormFields.
    /// </summary>
    internal class DispatcherUtils
    {
        /// <summary>
        /// Executes an action on the UI thread when required.
        /// </summary>
        /// <param name="view">The view whose dispatcher should be used.</param>
        /// <param name="action">The action to execute.</param>
        internal static void Dispatch(View view, Action action)
        {
            // On the UI thread the action runs synchronously. Otherwise it is queued, and this
            // method returns before the action runs.
            if (view.Dispatcher.IsDispatchRequired)
            {
                view.Dispatcher.Dispatch(action);
            }
            else
            {
                // Directly invoke the action if dispatch is not required
                action();
            }
        }
    }
}
