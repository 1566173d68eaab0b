/*
 * Defines a themed list popup for text markup annotation choices, built from a border, an
 * SfListView and two labels, with a reference to the owning SfPdfViewer. Four bindable colors set
 * its default background, text, hover and pressed appearance. OnControlThemeChanged maps a theme
 * name to one styling method, and DisposeItem releases the list view when the popup is torn down.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.PdfViewer.Internal;
using Syncfusion.Maui.Themes;

namespace Syncfusion.Maui.PdfViewer;

internal partial class TextMarkupAnnotationListView : ContentView, IThemeElement
{
    /// <summary>
    /// The border, both labels and the viewer reference are not touched by DisposeItem; only
    /// listView is released there.
    /// </summary>
    private Border border;
    private SfListView listView;
    private Label iconNameLabel;
    private Label iconLabel;
    /// <summary>
    /// Reference to the owning viewer; DisposeItem leaves it set.
    /// </summary>
    private SfPdfViewer pdfViewer;

    /// <summary>
    /// A repeated call finds listView null and does nothing; code that uses listView after this
    /// call gets null.
    /// </summary>
    internal void DisposeItem()
    {
        if (this.listView != null)
        {
            this.listView.Dispose();
            this.listView = null!;
        }
    }
    
    /// <summary>
    /// Identifies the <see cref="TextMarkupAnnotationListViewBackgroundColorProperty"/> bindable property.
    /// </summary>
    private static readonly BindableProperty
        TextMarkupAnnotationListViewBackgroundColorProperty =
        BindableProperty.Create(
            nameof(TextMarkupAnnotationListViewBackgroundColor),
            typeof(Color), typeof(TextMarkupAnnotationListView),
            defaultValue: Color.FromArgb("#EEE8F4"),
            defaultValueCreator: null);

    /// <summary>
    /// Identifies the <see cref="TextMarkupAnnotationListViewTextColorProperty"/> bindable property.
    /// </summary>
    private static readonly BindableProperty
        TextMarkupAnnotationListViewTextColorProperty =
        BindableProperty.Create(
            nameof(TextMarkupAnnotationListViewTextColor),
            typeof(Color), typeof(TextMarkupAnnotationListView),
            defaultValue: Color.FromArgb("#49454F"),
            defaultValueCreator: null);

    /// <summary>
    /// Identifies the <see cref="TextMarkupAnnotationListViewHoverColorProperty"/> bindable property.
    /// </summary>
    private static readonly BindableProperty
        TextMarkupAnnotationListViewHoverColorProperty =
        BindableProperty.Create(
            nameof(TextMarkupAnnotationListViewHoverColor),
            typeof(Color), typeof(TextMarkupAnnotationListView),
            defaultValue: Color.FromArgb("#141C1B1F"),
            defaultValueCreator: null);

    /// <summary>
    /// Identifies the <see cref="TextMarkupAnnotationListViewPressedColorProperty"/> bindable property.
    /// </summary>
    private static readonly BindableProperty
        TextMarkupAnnotationListViewPressedColorProperty =
        BindableProperty.Create(
            nameof(TextMarkupAnnotationListViewPressedColor),
            typeof(Color), typeof(TextMarkupAnnotationListView),
            defaultValue: Color.FromArgb("#EADDFF"),
            defaultValueCreator: null);
    
    public void OnControlThemeChanged(string oldTheme, string newTheme)
    {
        // The choice depends only on newTheme; oldTheme is unused.
        switch (newTheme)
        {
            case PdfViewerThemes.FluentLight:
                FluentLightTheme();
                break;
            case PdfViewerThemes.FluentDark:
                FluentDarkTheme();
                break;
            case PdfViewerThemes.MaterialDark:
                MaterialDarkTheme();
                break;
            case PdfViewerThemes.MaterialLight:
            // Names not listed, and null, fall through to the Material light styling.
            default:
                MaterialLightTheme();
                break;
        }
    }

    public void OnCommonThemeChanged(string oldTheme, string newTheme)
    {
    }
}
