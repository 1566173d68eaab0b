/*
 * Sets up the secondary annotation toolbar for free text editing: after the base constructor
 * builds the scrollable toolbar, it finds the text fill color, text color, text size and text
 * property separator items by name, shows each view it finds, then names the toolbar.
 */
using Syncfusion.Maui.Toolbar;
using System.Linq;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a class that generates the header view for FreeText annotation edit.
    /// </summary>
    internal class FreeTextSecondaryAnnotationToolbarView : SecondaryAnnotationToolbarView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FreeTextSecondaryAnnotationToolbarView"/> class.
        /// </summary>
        /// <param name="pdfViewer">Specifies the pdfviewer instance.</param>
        public FreeTextSecondaryAnnotationToolbarView(SfPdfViewer pdfViewer): base(pdfViewer)
        {
            // Each lookup takes the first item with the matching name, and a missing toolbar, item
            // list, item or view, or a view that is not a MAUI View, yields null so the step is
            // skipped rather than throwing.
            var textFillColorView = ScrollableToolbar?.Items?.OfType<Syncfusion.Maui.Toolbar.SfToolbarItem>().FirstOrDefault(i => i.Name == "TextFillColor")?.View as View;
            if (textFillColorView != null)
            {
                textFillColorView.IsVisible = true;
            }
            var textColorView = ScrollableToolbar?.Items?.OfType<Syncfusion.Maui.Toolbar.SfToolbarItem>().FirstOrDefault(i => i.Name == "TextColor")?.View as View;
            if (textColorView != null)
            {
                textColorView.IsVisible = true;
            }
            var textSizeView = ScrollableToolbar?.Items?.OfType<Syncfusion.Maui.Toolbar.SfToolbarItem>().FirstOrDefault(i => i.Name == "TextSize")?.View as View;
            if (textSizeView != null)
            {
                textSizeView.IsVisible = true;
            }
            var textPropertySeparatorView = ScrollableToolbar?.Items?.OfType<Syncfusion.Maui.Toolbar.SfToolbarItem>().FirstOrDefault(i => i.Name == "TextPropertySeparator")?.View as View;
            if (textPropertySeparatorView != null)
            {
                textPropertySeparatorView.IsVisible = true;
            }
            // The name is set even when some of the four items are absent.
            this.Name = "FreeTextAnnotationEditToolbar";
        }
    }
}
