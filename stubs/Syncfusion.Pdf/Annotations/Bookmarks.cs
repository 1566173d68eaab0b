// Stand-in for Syncfusion.Pdf.Interactive bookmarks, destinations and actions (Syncfusion.Pdf): the outline and link targets read with PDFsharp.
using System.Collections;
using PdfSharp.Pdf;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Primitives;
using SharpArray = PdfSharp.Pdf.PdfArray;
using SharpDictionary = PdfSharp.Pdf.PdfDictionary;
using SharpItem = PdfSharp.Pdf.PdfItem;

namespace Syncfusion.Pdf.Interactive
{
    /// <summary>
    /// A place in the document: a page and a location on it.
    /// </summary>
    public class PdfDestination
    {
        internal PdfDestination(PdfLoadedPage page, int pageIndex, PointF location)
        {
            Page = page;
            PageIndex = pageIndex;
            Location = location;
        }

        /// <summary>
        /// Gets the page.
        /// </summary>
        public PdfPageBase Page { get; }

        /// <summary>
        /// Gets the zero-based index of the page.
        /// </summary>
        public int PageIndex { get; }

        /// <summary>
        /// Gets the location, in points from the top-left corner of the page.
        /// </summary>
        public PointF Location { get; }

        /// <summary>
        /// Resolves an explicit destination array, or a named destination, of the document.
        /// </summary>
        internal static PdfDestination? Resolve(PdfLoadedDocument document, SharpItem? item)
        {
            var resolved = item.Resolve();
            if (resolved is SharpDictionary dictionary)
                resolved = dictionary.Elements["/D"].Resolve();
            if (resolved is not SharpArray array)
            {
                var name = resolved.Text();
                return name == null ? null : Resolve(document, document.FindNamedDestination(name));
            }

            if (array.Elements.Count == 0)
                return null;
            var target = array.Elements[0].Resolve();
            PdfLoadedPage? page = target is SharpDictionary pageDictionary ? document.PageCollection.Find(pageDictionary) : null;
            if (page == null && target.Number() is double number && number >= 0 && number < document.PageCount)
                page = (PdfLoadedPage)document.Pages[(int)number];
            if (page == null)
                return null;
            var box = page.Box;
            double? Arg(int i) => array.Elements.Count > i ? array.Elements[i].Number() : null;
            double left = box.X1, top = box.Y2;
            switch (array.Elements.Count > 1 ? array.Elements[1].Text() : "Fit")
            {
                case "XYZ":
                    left = Arg(2) ?? box.X1;
                    top = Arg(3) ?? box.Y2;
                    break;
                case "FitH":
                case "FitBH":
                    top = Arg(2) ?? box.Y2;
                    break;
                case "FitV":
                case "FitBV":
                    left = Arg(2) ?? box.X1;
                    break;
                case "FitR":
                    left = Arg(2) ?? box.X1;
                    top = Arg(5) ?? box.Y2;
                    break;
            }

            var location = new PointF((float)Math.Max(0, left - box.X1), (float)Math.Max(0, box.Y2 - top));
            return new PdfDestination(page, document.Pages.IndexOf(page), location);
        }
    }

    /// <summary>
    /// A named destination.
    /// </summary>
    public class PdfNamedDestination
    {
        internal PdfNamedDestination(PdfDestination? destination)
        {
            Destination = destination;
        }

        /// <summary>
        /// Gets the destination the name stands for.
        /// </summary>
        public PdfDestination? Destination { get; }
    }

    /// <summary>
    /// An action.
    /// </summary>
    public class PdfAction
    {
        internal PdfAction()
        {
        }

        /// <summary>
        /// Creates the action of an action dictionary (/A, /AA entries).
        /// </summary>
        internal static PdfAction? Create(PdfLoadedDocument document, SharpDictionary? action)
        {
            if (action == null)
                return null;
            return action.Elements.GetName("/S") == "/GoTo" ? new PdfGoToAction(PdfDestination.Resolve(document, action.Elements["/D"])) : new PdfAction();
        }
    }

    /// <summary>
    /// An action that goes to a place in the document.
    /// </summary>
    public class PdfGoToAction : PdfAction
    {
        internal PdfGoToAction(PdfDestination? destination)
        {
            Destination = destination;
        }

        /// <summary>
        /// Gets the destination.
        /// </summary>
        public PdfDestination? Destination { get; }
    }

    /// <summary>
    /// A level of the outline: its child bookmarks.
    /// </summary>
    public class PdfBookmarkBase : IEnumerable<PdfBookmark>
    {
        private readonly List<PdfBookmark> children = new List<PdfBookmark>();

        internal PdfBookmarkBase(PdfLoadedDocument document, SharpDictionary? outline)
        {
            var visited = new HashSet<SharpDictionary>(ReferenceEqualityComparer.Instance);
            var child = outline?.Elements.GetDictionary("/First");
            while (child != null && visited.Add(child))
            {
                children.Add(new PdfBookmark(document, child));
                child = child.Elements.GetDictionary("/Next");
            }
        }

        /// <summary>
        /// Gets the number of child bookmarks.
        /// </summary>
        public int Count => children.Count;

        /// <summary>
        /// Gets a child bookmark.
        /// </summary>
        public PdfBookmark this[int index] => children[index];

        /// <inheritdoc/>
        public IEnumerator<PdfBookmark> GetEnumerator() => children.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A bookmark of the outline.
    /// </summary>
    public class PdfBookmark : PdfBookmarkBase
    {
        internal PdfBookmark(PdfLoadedDocument document, SharpDictionary item)
            : base(document, item)
        {
            Title = item.Elements["/Title"].Text() ?? string.Empty;
            var dest = item.Elements["/Dest"];
            var action = item.Elements.GetDictionary("/A");
            if (dest == null && action?.Elements.GetName("/S") == "/GoTo")
                dest = action.Elements["/D"];
            var resolved = dest.Resolve();
            if (resolved is PdfSharp.Pdf.PdfString or PdfSharp.Pdf.PdfName or PdfStringObject or PdfNameObject)
                NamedDestination = new PdfNamedDestination(PdfDestination.Resolve(document, resolved));
            else
                Destination = PdfDestination.Resolve(document, dest);
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets the explicit destination, if any.
        /// </summary>
        public PdfDestination? Destination { get; }

        /// <summary>
        /// Gets the named destination, if the bookmark goes to one.
        /// </summary>
        public PdfNamedDestination? NamedDestination { get; }
    }
}
