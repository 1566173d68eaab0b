using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    internal partial class StampListView : Border, IThemeElement
    {
        #region Fields

        /// <summary>
        /// Represents the ListView control responsible for displaying standard stamp options.
        /// </summary>
        SfListView? standardStampListView;

        /// <summary>
        /// Stores the current stamp type information used within the stamp list view.
        /// </summary>
        StampType stampType;

        /// <summary>
        /// Holds the stamps data used within the view.
        /// </summary>
        StampsData? stampsData;

        /// <summary>
        /// Flag indicating whether the view has been initialized or requires initialization.
        /// </summary>
        bool isInitialized;

        /// <summary>
        /// Refernece to the PDF viewer instance where the stamp list view is displayed.
        /// </summary>
        SfPdfViewer? pdfViewer;

        /// <summary>
        /// Specifies the background color for the standard stamp list view.
        /// </summary>
        private static readonly BindableProperty StampListViewBackgroundColorProperty =
            BindableProperty.Create(nameof(StampListViewBackgroundColor), typeof(Color), typeof(StampListView), Color.FromArgb("#EEE8F4"), BindingMode.TwoWay);

        /// <summary>
        /// Specifies the background color of the standard stamp list view when hovered with the mouse.
        /// </summary>
        private static readonly BindableProperty StampListViewMouseHoverColorProperty =
            BindableProperty.Create(nameof(StampListViewMouseHoverColor), typeof(Color), typeof(StampListView), Color.FromArgb("#141C1B1F"), BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets the color applied to the background when a stamp list view item is pressed.
        /// </summary>
        private static readonly BindableProperty StampListViewPressedColorProperty =
            BindableProperty.Create(nameof(StampListViewPressedColor), typeof(Color), typeof(StampListView), Color.FromArgb("#261C1B1E"), BindingMode.TwoWay);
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
