using Microsoft.Maui.Platform;
using Syncfusion.Maui.ListView;

namespace Syncfusion.Maui.PdfViewer
{
    internal partial class FontSizeListView : ContentView
    {
        #region Fields

        /// <summary>
        /// Border wrapping the font size list view.
        /// </summary>
        Border? border;

        /// <summary>
        /// List view displaying available font sizes.
        /// </summary>
        SfListView? fontListView;

        /// <summary>
        /// Reference to the PDF viewer instance this list view belongs to.
        /// </summary>
        SfPdfViewer? pdfViewer;

        /// <summary>
        /// Label displaying the dropdown icon.
        /// </summary>
        internal Label? IconLabel;

        /// <summary>
        /// Holds the currently selected font size.
        /// </summary>
        internal double? SelectedFontSize;

        /// <summary>
        /// Bindable property for the page size list view background color.
        /// </summary>
        private static readonly BindableProperty PageSizeListViewBackgroundColorProperty =
            BindableProperty.Create(nameof(PageSizeListViewBackgroundColor), typeof(Color), typeof(PageSizeListView), Color.FromArgb("#EEE8F4"), BindingMode.TwoWay);

        /// <summary>
        /// Bindable property for the page size list view text color.
        /// </summary>
        private static readonly BindableProperty PageSizeListViewTextColorProperty =
            BindableProperty.Create(nameof(PageSizeListViewTextColor), typeof(Color), typeof(PageSizeListView), Color.FromArgb("#49454F"), BindingMode.TwoWay);

        /// <summary>
        /// Bindable property for the page size list view hover color.
        /// </summary>
        private static readonly BindableProperty PageSizeListViewHoverColorProperty =
            BindableProperty.Create(nameof(PageSizeListViewHoverColor), typeof(Color), typeof(PageSizeListView), Color.FromArgb("#141C1B1F"), BindingMode.TwoWay);

        /// <summary>
        /// Bindable property for the page size list view pressed color.
        /// </summary>
        private static readonly BindableProperty PageSizeListViewPressedColorProperty =
            BindableProperty.Create(nameof(PageSizeListViewPressedColor), typeof(Color), typeof(PageSizeListView), Color.FromArgb("#EADDFF"), BindingMode.TwoWay);
        #endregion
    }
}
