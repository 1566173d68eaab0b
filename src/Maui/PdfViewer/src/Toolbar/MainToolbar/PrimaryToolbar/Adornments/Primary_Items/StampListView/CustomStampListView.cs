using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer
{
    internal partial class CustomStampListView : Border, IThemeElement
    {
        #region Fields

        /// <summary>
        /// The custom stamp list view.
        /// </summary>
        SfListView? customStampListView;

        /// <summary>
        /// The stamp type for the stamp list view.
        /// </summary>
        StampType stampType;

        /// <summary>
        /// Holds the stamps data used within the view.
        /// </summary>
        StampsData? stampsData;

        /// <summary>
        /// A flag indicating whether the view has been initialized.
        /// </summary>
        bool isInitialized;

        /// <summary>
        /// Reference to the standard stamps used in the custom stamp list view.
        /// </summary>
        StandardStamps? standardStamps;

        /// <summary>
        /// A flag indicating whether the view requires initialization.
        /// </summary>
        bool requiresInitialization;

        /// <summary>
        /// Reference to the PDF viewer used for displaying and interacting with PDF documents.
        /// </summary>
        SfPdfViewer? pdfViewer;

        /// <summary>
        /// Specifies the default height of the stamp image popup in the standard stamps list view section.
        /// </summary>
        int? extendedHeight;

        /// <summary>
        /// Bindable property for the custom stamp list view background color.
        /// </summary>
        private static readonly BindableProperty CustomStampListViewBackgroundColorProperty =
            BindableProperty.Create(nameof(CustomStampListViewBackgroundColor), typeof(Color), typeof(CustomStampListView), Color.FromArgb("#EEE8F4"), BindingMode.TwoWay);

        /// <summary>
        /// Bindable property for the custom stamp list view text color.
        /// </summary>
        private static readonly BindableProperty CustomStampListViewTextColorProperty =
           BindableProperty.Create(nameof(CustomStampListViewTextColor), typeof(Color), typeof(CustomStampListView), Color.FromArgb("#49454F"), BindingMode.TwoWay);

        #endregion

        #region Properties

        /// <summary>
        /// Gets the StampsData.
        /// </summary>
        internal StampsData? StampsData { get; }

        /// <summary>
        /// Specifies whether the custom stamp is used for the image popup.
        /// </summary>
        internal bool CustomStamp { get; set; }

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
