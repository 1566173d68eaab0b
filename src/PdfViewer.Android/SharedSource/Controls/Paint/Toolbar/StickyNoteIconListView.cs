namespace Syncfusion.Maui.PdfViewer
{
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    using Syncfusion.Maui.Buttons;
    using Syncfusion.Maui.Core.Internals;
    using Syncfusion.Maui.ListView;
    using Syncfusion.Maui.Themes;

    /// <summary>
    /// Represents a class for performing sticky note toolbar options.
    /// </summary>
    internal class StickyNoteIconListView : ContentView, IThemeElement
    {
        /// <summary>
        /// Identifies the StickyNoteIconListViewBackgroundColor property.
        /// </summary>
        static readonly BindableProperty StickyNoteIconListViewBackgroundColorProperty =
                   BindableProperty.Create("StickyNoteIconListViewBackgroundColor", (typeof(Color)), typeof(StickyNoteIconListView), Color.FromArgb("#EEE8F4"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StickyNoteIconListViewTextColor property.
        /// </summary>
        static readonly BindableProperty StickyNoteIconListViewTextColorProperty =
                   BindableProperty.Create("StickyNoteIconListViewTextColor", (typeof(Color)), typeof(StickyNoteIconListView), Color.FromArgb("#49454F"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StickyNoteIconListViewHoverColor property.
        /// </summary>
        static readonly BindableProperty StickyNoteIconListViewHoverColorProperty =
                   BindableProperty.Create("StickyNoteIconListViewHoverColor", (typeof(Color)), typeof(StickyNoteIconListView), Color.FromArgb("#141C1B1F"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the StickyNoteIconListViewPressedColor property.
        /// </summary>
        static readonly BindableProperty StickyNoteIconListViewPressedColorProperty =
                   BindableProperty.Create("StickyNoteIconListViewPressedColor", (typeof(Color)), typeof(StickyNoteIconListView), Color.FromArgb("#EADDFF"), BindingMode.TwoWay);

        #region Fields

        /// <summary>
        /// A view that draws a border around an other View.
        /// </summary>
        private Border? border;

        /// <summary>
        /// A view that displays items in a vertical list.
        /// </summary>
        private SfListView? sfListView;

        /// <summary>
        /// A control for displaying PDF document.
        /// </summary>
        private SfPdfViewer? pdfViewer;

        /// <summary>
        /// A boolean value that specifies whether to enable dark theme.
        /// </summary>
        private bool isDarkTheme;

        #endregion

        #region public Methods - ThemeCode
        /// <summary>
        /// Method to change the theme based on the theme changes.
        /// </summary>
        /// <param name="oldTheme">Specifying the old theme.</param>
        /// <param name="newTheme">Specifying the new theme.</param>
        public void OnControlThemeChanged(string oldTheme, string newTheme) { }

        /// <summary>
        /// Method to change the theme based on the theme changes.
        /// </summary>
        /// <param name="oldTheme">Specifying the old theme.</param>
        /// <param name="newTheme">Specifying the new theme.</param>
        public void OnCommonThemeChanged(string oldTheme, string newTheme) { }

        #endregion
    }
}
