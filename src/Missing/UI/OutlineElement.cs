using Syncfusion.Pdf.Interactive;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents an entry of the outline (bookmarks) of a PDF document: its title, its child entries and the
    /// page and position it goes to.
    /// </summary>
    public class OutlineElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutlineElement"/> class from a bookmark of the document.
        /// </summary>
        /// <param name="bookmark">The bookmark of the document.</param>
        internal OutlineElement(PdfBookmark bookmark)
        {
            this.Title = bookmark.Title ?? string.Empty;
            if (bookmark.NamedDestination != null && bookmark.NamedDestination.Destination != null)
            {
                this.PageIndex = bookmark.NamedDestination.Destination.PageIndex;
                this.Destination = new Microsoft.Maui.Graphics.PointF(bookmark.NamedDestination.Destination.Location.X, bookmark.NamedDestination.Destination.Location.Y);
            }
            else if (bookmark.Destination != null)
            {
                this.PageIndex = bookmark.Destination.PageIndex;
                this.Destination = new Microsoft.Maui.Graphics.PointF(bookmark.Destination.Location.X, bookmark.Destination.Location.Y);
            }

            List<OutlineElement> children = new List<OutlineElement>();
            foreach (PdfBookmark child in bookmark)
            {
                children.Add(new OutlineElement(child));
            }

            this.Children = children.AsReadOnly();
        }

        /// <summary>
        /// Gets the title of the element.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets the child elements of the element.
        /// </summary>
        public IReadOnlyList<OutlineElement> Children { get; }

        /// <summary>
        /// Gets the zero-based index of the page the element goes to.
        /// </summary>
        public int PageIndex { get; }

        /// <summary>
        /// Gets the position on that page the element goes to, in PDF points from the top left of the page.
        /// </summary>
        public Microsoft.Maui.Graphics.PointF Destination { get; }
    }
}
