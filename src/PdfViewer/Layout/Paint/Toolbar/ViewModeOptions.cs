namespace Syncfusion.Maui.PdfViewer
{
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Graphics;
    using Syncfusion.Maui.Core.Internals;
    using Syncfusion.Maui.ListView;
    using Syncfusion.Maui.GridCommon.ScrollAxis;
    using Syncfusion.Maui.Themes;
    using Syncfusion.Maui.Core;
    using Syncfusion.Maui.Buttons;

    /// <summary>
    /// Represents a class for performing view mode options in mobile.
    /// </summary>
    internal class ViewModeOptions : ContentView, IThemeElement
    {
        #region BindableProperty

        /// <summary>
        /// Identifies the ViewModeOptionBackgroundColor property.
        /// </summary>
        static readonly BindableProperty ViewModeOptionBackgroundColorProperty =
                   BindableProperty.Create("ViewModeOptionBackgroundColor", (typeof(Color)), typeof(ViewModeOptions), Color.FromArgb("#EEE8F4"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the ViewModeOptionTextColor property.
        /// </summary>
        static readonly BindableProperty ViewModeOptionTextColorProperty =
                   BindableProperty.Create("ViewModeOptionTextColor", (typeof(Color)), typeof(ViewModeOptions), Color.FromArgb("#49454F"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the ViewModeOptionHoverColor property.
        /// </summary>
        static readonly BindableProperty ViewModeOptionHoverColorProperty =
                   BindableProperty.Create("ViewModeOptionHoverColor", (typeof(Color)), typeof(ViewModeOptions), Color.FromArgb("#141C1B1F"), BindingMode.TwoWay);

        /// <summary>
        /// Identifies the ViewModeOptionPressedColor property.
        /// </summary>
        static readonly BindableProperty ViewModeOptionPressedColorProperty =
                   BindableProperty.Create("ViewModeOptionPressedColor", (typeof(Color)), typeof(ViewModeOptions), Color.FromArgb("#1C1B1F1F"), BindingMode.TwoWay);
        #endregion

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
        /// A instance for icon label.
        /// </summary>
        private Label? iconLabel;

        /// <summary>
        /// A instance for icon name label.
        /// </summary>
        private Label? iconNameLabel;

        /// <summary>
        /// A view that contains other views in a table.
        /// </summary>
        private Grid? grid;               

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
