/*
 * Sets up the highlight editing toolbar by choosing which items of the inherited scrollable
 * toolbar are shown. Once the base constructor has run with the viewer, each item is found by its
 * Name and its view is shown or hidden. The toolbar's own Name is set last.
 */
using System.Linq;
using Syncfusion.Maui.Toolbar;

namespace Syncfusion.Maui.PdfViewer
{
    internal class HighlightAnnotationToolbarView : SecondaryAnnotationToolbarView
    {
        public HighlightAnnotationToolbarView(SfPdfViewer e) : base(e)
        {
            // Each lookup tolerates nulls: a missing toolbar, item list, matching item or view
            // just skips that step. Only the first item with a given name is changed.
            var colorEvent = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "FillColor")?.View;
            if (colorEvent != null)
                colorEvent.IsVisible = true;

            // This variable holds the view of the item named StokeColor, which is hidden.
            var thicknessEvent = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "StokeColor")?.View;
            if (thicknessEvent != null)
                thicknessEvent.IsVisible = false;

            var styleEvent = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "Thickness")?.View;
            if (styleEvent != null)
                styleEvent.IsVisible = false;

            var AnnotationTypeEvent = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "AnnotationType")?.View;
            if (AnnotationTypeEvent != null)
                AnnotationTypeEvent.IsVisible = true;

            Name = "HighlightAnnotationEditToolbar";
        }
    }
}
