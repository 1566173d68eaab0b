using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    internal partial class PageSizeListView : ContentView, IThemeElement
    {
        #region Fields

        /// <summary>
        /// List view displaying available page size options.
        /// </summary>
        SfListView? listView;

        /// <summary>
        /// Border wrapping the page size list view.
        /// </summary>
        Border? border;

        /// <summary>
        /// List view displaying zoom options.
        /// </summary>
        SfListView? zoomListView;

        /// <summary>
        /// Reference to the PDF viewer instance associated with this view.
        /// </summary>
        SfPdfViewer? pdfViewer;

        /// <summary>
        /// Label displaying the icon name.
        /// </summary>
        Label? iconNameLabel;

        /// <summary>
        /// Label displaying the icon.
        /// </summary>
        Label? iconLabel;

        /// <summary>
        /// The platform bindable property for the background color.
        /// </summary>
        private static readonly BindableProperty PageSizeListViewBackgroundColorProperty =
            BindableProperty.Create(nameof(PageSizeListViewBackgroundColor), typeof(Color), typeof(PageSizeListView), Color.FromArgb("#EEE8F4"), BindingMode.TwoWay);

        /// <summary>
        /// The platform bindable property for the text color.
        /// </summary>
        private static readonly BindableProperty PageSizeListViewTextColorProperty =
            BindableProperty.Create(nameof(PageSizeListViewTextColor), typeof(Color), typeof(PageSizeListView), Color.FromArgb("#49454F"), BindingMode.TwoWay);

        /// <summary>
        /// The platform bindable property for the hover color.
        /// </summary>
        private static readonly BindableProperty PageSizeListViewHoverColorProperty =
            BindableProperty.Create(nameof(PageSizeListViewHoverColor), typeof(Color), typeof(PageSizeListView), Color.FromArgb("#141C1B1F"), BindingMode.TwoWay);

        /// <summary>
        /// The platform bindable property for the pressed color.
        /// </summary>
        private static readonly BindableProperty PageSizeListViewPressedColorProperty =
            BindableProperty.Create(nameof(PageSizeListViewPressedColor), typeof(Color), typeof(PageSizeListView), Color.FromArgb("#EADDFF"), BindingMode.TwoWay);
        #endregion

        #region Methods

        /// <inheritdoc/>
        public void OnControlThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <inheritdoc/>
        public void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }
        #endregion
    }
}
