using Microsoft.Maui.Platform;
using Syncfusion.Maui.ListView;

namespace Syncfusion.Maui.PdfViewer
{
    internal partial class FileOperationListView : ContentView
    {
        #region Fields

        /// <summary>
        /// Holds the border element.
        /// </summary>
        Border? border;

        /// <summary>
        /// Layout for the "Open" operation, dynamically adjusts its displayed content.
        /// </summary>
        HorizontalStackLayout? openLayout;

        /// <summary>
        /// Layout for the "Save" operation, dynamically adjusts its displayed content.
        /// </summary>
        HorizontalStackLayout? saveLayout;

        /// <summary>
        /// Layout for the "Print" operation, dynamically adjusts its displayed content.
        /// </summary>
        HorizontalStackLayout? printLayout;

        /// <summary>
        /// Main layout container responsible for arranging and positioning dynamic layout items.
        /// Serves as the central layout host for the Open, Save, and Print containers.
        /// </summary>
        Grid? grid;

        /// <summary>
        /// Reference to the PDF viewer instance associated with this file operation view.
        /// </summary>
        SfPdfViewer? pdfViewer;

        /// <summary>
        /// Event raised when an item is tapped in the list view.
        /// </summary>
        private EventHandler<ItemTappedEventArgs>? itemTapped;

        /// <summary>
        /// Bindable property for the background color of the file operation list view.
        /// </summary>
        private static readonly BindableProperty FileOperationListViewBackgroundColorProperty =
            BindableProperty.Create(nameof(FileOperationListViewBackgroundColor), typeof(Color), typeof(ViewModeOptions), Color.FromArgb("#EEE8F4"), BindingMode.TwoWay);

        /// <summary>
        /// Bindable property for the text color of the file operation list view.
        /// </summary>
        private static readonly BindableProperty FileOperationListViewTextColorProperty =
            BindableProperty.Create(nameof(FileOperationListViewTextColor), typeof(Color), typeof(ViewModeOptions), Color.FromArgb("#49454F"), BindingMode.TwoWay);
        #endregion

        #region Properties

        /// <summary>
        /// Event triggered when an item is tapped in the list view.
        /// </summary>
        public event EventHandler<ItemTappedEventArgs>? ItemTapped
        {
            add
            {
                // Adding the same handler twice makes it run twice per tap. Combining creates a
                // new delegate, so an invocation list already captured is unchanged.
                itemTapped += value;
            }

            remove
            {
                // This removes the last matching occurrence. Removing a handler that was never
                // added does nothing. Removing the only handler leaves itemTapped null, so it must
                // be null-checked before raising.
                itemTapped -= value;
            }
        }
        #endregion
    }
}
