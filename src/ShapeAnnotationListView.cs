using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Themes;
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// This class is used for customize the ShapeAnnotationListView.
    /// </summary>
    internal class ShapeAnnotationListView : Microsoft.Maui.Controls.ContentView, IThemeElement
    {
        #region Fields
        /// <summary>
        /// The ListView which displays the contents.
        /// </summary>
        private SfListView? listView;

        /// <summary>
        /// The border of the pageListView.
        /// </summary>
        private Microsoft.Maui.Controls.Border? border;
        /// <summary>
        /// Null until a viewer is assigned, so callers must check before use.
        /// </summary>
        private SfPdfViewer? pdfViewer;
        #endregion

        #region BindableProperty

        /// <summary>
        /// Gets or sets the Color value that indicates the background color of the ShapeAnnotationListView.
        /// </summary>
        internal Color ShapeAnnotationListViewBackgroundColor
        {
            // Read-only wrapper: the value changes only through the bindable property, for example
            // from a dynamic theme resource. Otherwise it returns the registered default.
            get { return (Color)GetValue(ShapeAnnotationListViewBackgroundColorProperty); }
        }

        /// <summary>
        /// Gets or sets the Color value that indicates the foreground color of the ShapeAnnotationListView.
        /// </summary>
        internal Color ShapeAnnotationListViewTextColor
        {
            // The cast holds because the property is registered with the Color return type, which
            // the bindable system enforces whenever a value is set.
            get { return (Color)GetValue(ShapeAnnotationListViewTextColorProperty); }
        }

        /// <summary>
        /// Gets or sets the Color value that indicates the hover color of the ShapeAnnotationListView.
        /// </summary>
        internal Color ShapeAnnotationListViewHoverColor
        {
            get { return (Color)GetValue(ShapeAnnotationListViewHoverColorProperty); }
        }

        /// <summary>
        /// Gets or sets the Color value that indicates the pressed color of the ShapeAnnotationListView.
        /// </summary>
        internal Color ShapeAnnotationListViewPressedColor
        {
            get { return (Color)GetValue(ShapeAnnotationListViewPressedColorProperty); }
        }

        /// <summary>
        /// Registered with nameof the wrapper, so renaming the wrapper keeps the key that styles
        /// and resources look up in step.
        /// </summary>
        private static readonly Microsoft.Maui.Controls.BindableProperty ShapeAnnotationListViewBackgroundColorProperty =
           Microsoft.Maui.Controls.BindableProperty.Create(nameof(ShapeAnnotationListViewBackgroundColor), typeof(Microsoft.Maui.Graphics.Color), typeof(ShapeAnnotationListView), Microsoft.Maui.Graphics.Color.FromArgb("#EEE8F4"));

        private static readonly Microsoft.Maui.Controls.BindableProperty ShapeAnnotationListViewTextColorProperty =
          Microsoft.Maui.Controls.BindableProperty.Create(nameof(ShapeAnnotationListViewTextColor), typeof(Microsoft.Maui.Graphics.Color), typeof(ShapeAnnotationListView), Microsoft.Maui.Graphics.Color.FromArgb("#49454F"));

        /// <summary>
        /// The hover and pressed defaults apply until a theme supplies its own colours through
        /// these properties.
        /// </summary>
        private static readonly Microsoft.Maui.Controls.BindableProperty ShapeAnnotationListViewHoverColorProperty =
         Microsoft.Maui.Controls.BindableProperty.Create(nameof(ShapeAnnotationListViewHoverColor), typeof(Microsoft.Maui.Graphics.Color), typeof(ShapeAnnotationListView), Microsoft.Maui.Graphics.Color.FromArgb("#141C1B1F"));

        private static readonly Microsoft.Maui.Controls.BindableProperty ShapeAnnotationListViewPressedColorProperty =
         Microsoft.Maui.Controls.BindableProperty.Create(nameof(ShapeAnnotationListViewPressedColor), typeof(Microsoft.Maui.Graphics.Color), typeof(ShapeAnnotationListView), Microsoft.Maui.Graphics.Color.FromArgb("#EADDFF"));

        #endregion

        /// <summary>
        /// The icon label and its caption label are null until created, so code that touches them
        /// must check for null.
        /// </summary>
        private Microsoft.Maui.Controls.Label? iconLabel;
        private Microsoft.Maui.Controls.Label? iconNameLabel;

        #region Internal Methods
        /// <summary>
        /// This method is used to dispose the items of the ShapeAnnotationListView.
        /// </summary>
        internal void DisposeItem()
        {
        }
        #endregion

        #region ThemeElement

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
