// Stand-in for the Syncfusion.Pdf.Interactive PdfLoaded*Annotation classes (Syncfusion.Pdf): annotations read from a page, by PDF subtype.
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Primitives;
using SharpDictionary = PdfSharp.Pdf.PdfDictionary;

namespace Syncfusion.Pdf.Interactive
{
    /// <summary>
    /// An annotation read from a page.
    /// </summary>
    public class PdfLoadedAnnotation : PdfAnnotation
    {
        internal PdfLoadedAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets the page of the annotation.
        /// </summary>
        public PdfLoadedPage Page => LoadedPage!;

        /// <summary>
        /// Creates the wrapper of an annotation dictionary by its subtype.
        /// </summary>
        internal static PdfLoadedAnnotation Create(SharpDictionary d, PdfLoadedPage page)
        {
            switch (d.Elements.GetName("/Subtype"))
            {
                case "/Square": return new PdfLoadedSquareAnnotation(d, page);
                case "/Circle": return new PdfLoadedCircleAnnotation(d, page);
                case "/Line": return new PdfLoadedLineAnnotation(d, page);
                case "/Polygon": return new PdfLoadedPolygonAnnotation(d, page);
                case "/PolyLine": return new PdfLoadedPolyLineAnnotation(d, page);
                case "/Ink": return new PdfLoadedInkAnnotation(d, page);
                case "/Highlight":
                case "/Underline":
                case "/StrikeOut":
                case "/Squiggly": return new PdfLoadedTextMarkupAnnotation(d, page);
                case "/Text": return new PdfLoadedPopupAnnotation(d, page);
                case "/FreeText": return new PdfLoadedFreeTextAnnotation(d, page);
                case "/Stamp": return new PdfLoadedRubberStampAnnotation(d, page);
                case "/Link":
                    var action = d.Elements.GetDictionary("/A");
                    switch (action?.Elements.GetName("/S"))
                    {
                        case "/URI": return new PdfLoadedUriAnnotation(d, page);
                        case "/Launch": return new PdfLoadedFileLinkAnnotation(d, page);
                        default: return new PdfLoadedDocumentLinkAnnotation(d, page);
                    }

                default: return new PdfLoadedAnnotation(d, page);
            }
        }
    }

    /// <summary>
    /// An annotation with border and colors read from a page.
    /// </summary>
    public class PdfLoadedStyledAnnotation : PdfLoadedAnnotation
    {
        internal PdfLoadedStyledAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets the bounds of the annotation, in points from the top-left corner of the page.
        /// </summary>
        public RectangleF ObtainBounds() => Bounds;
    }

    /// <summary>
    /// A square annotation read from a page.
    /// </summary>
    public class PdfLoadedSquareAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedSquareAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets or sets the border effect.
        /// </summary>
        public PdfBorderEffect BorderEffect
        {
            get => BorderEffectCore;
            set => BorderEffectCore = value;
        }
    }

    /// <summary>
    /// A rectangle annotation read from a page.
    /// </summary>
    public class PdfLoadedRectangleAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedRectangleAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets or sets the border effect.
        /// </summary>
        public PdfBorderEffect BorderEffect
        {
            get => BorderEffectCore;
            set => BorderEffectCore = value;
        }

        /// <summary>
        /// Gets the line border.
        /// </summary>
        public LineBorder LineBorder => new LineBorder(this);
    }

    /// <summary>
    /// A circle annotation read from a page.
    /// </summary>
    public class PdfLoadedCircleAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedCircleAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }
    }

    /// <summary>
    /// An ellipse annotation read from a page.
    /// </summary>
    public class PdfLoadedEllipseAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedEllipseAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }
    }

    /// <summary>
    /// A line annotation read from a page.
    /// </summary>
    public class PdfLoadedLineAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedLineAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets or sets the end points (x1, y1, x2, y2) from the lower-left corner of the page.
        /// </summary>
        public int[] LinePoints
        {
            get => AnnotationData.GetPoints(this, "/L");
            set => AnnotationData.SetPoints(this, "/L", value);
        }

        /// <summary>
        /// Gets the ending style of the line end.
        /// </summary>
        public PdfLineEndingStyle EndLineStyle => AnnotationData.GetEndStyle(this);

        /// <summary>
        /// Gets the line border.
        /// </summary>
        public LineBorder LineBorder => new LineBorder(this);
    }

    /// <summary>
    /// A polygon annotation read from a page.
    /// </summary>
    public class PdfLoadedPolygonAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedPolygonAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets or sets the vertices (x, y pairs) from the lower-left corner of the page.
        /// </summary>
        public int[] PolygonPoints
        {
            get => AnnotationData.GetPoints(this, "/Vertices");
            set => AnnotationData.SetPoints(this, "/Vertices", value);
        }

        /// <summary>
        /// Gets or sets the border.
        /// </summary>
        public new PdfAnnotationBorder Border
        {
            get => base.Border;
            set => BorderWidthCore = value.Width;
        }

        /// <summary>
        /// Gets or sets the border effect.
        /// </summary>
        public PdfBorderEffect BorderEffect
        {
            get => BorderEffectCore;
            set => BorderEffectCore = value;
        }
    }

    /// <summary>
    /// A polyline annotation read from a page.
    /// </summary>
    public class PdfLoadedPolyLineAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedPolyLineAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets or sets the vertices (x, y pairs) from the lower-left corner of the page.
        /// </summary>
        public int[] PolylinePoints
        {
            get => AnnotationData.GetPoints(this, "/Vertices");
            set => AnnotationData.SetPoints(this, "/Vertices", value);
        }

        /// <summary>
        /// Gets the line border.
        /// </summary>
        public LineBorder LineBorder => new LineBorder(this);
    }

    /// <summary>
    /// An ink annotation read from a page.
    /// </summary>
    public class PdfLoadedInkAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedInkAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets or sets the stroke width.
        /// </summary>
        public int BorderWidth
        {
            get => (int)Math.Round(BorderWidthCore);
            set => BorderWidthCore = value;
        }

        /// <summary>
        /// Sets the stroke width.
        /// </summary>
        public int BorderLineWidth
        {
            set => BorderWidthCore = value;
        }

        /// <summary>
        /// Gets or sets the strokes (x, y pairs from the lower-left corner of the page).
        /// </summary>
        public List<List<float>> InkPointsCollection
        {
            get => AnnotationData.GetInk(this);
            set => AnnotationData.SetInk(this, value);
        }
    }

    /// <summary>
    /// A text markup annotation read from a page.
    /// </summary>
    public class PdfLoadedTextMarkupAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedTextMarkupAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets or sets the marked text rectangles, in points from the top-left corner of the page.
        /// </summary>
        public List<RectangleF> BoundsCollection
        {
            get => AnnotationData.GetQuads(this);
            set => AnnotationData.SetQuads(this, value);
        }

        /// <summary>
        /// Gets the kind of markup.
        /// </summary>
        public PdfTextMarkupAnnotationType TextMarkupAnnotationType => AnnotationData.GetMarkupType(this);
    }

    /// <summary>
    /// A text (sticky note) annotation read from a page.
    /// </summary>
    public class PdfLoadedPopupAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedPopupAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        public PdfPopupIcon Icon
        {
            get => AnnotationData.GetPopupIcon(this);
            set => AnnotationData.SetPopupIcon(this, value);
        }

        /// <summary>
        /// Gets the date of the last change.
        /// </summary>
        public DateTime ModifiedDate => ModifiedDateCore;
    }

    /// <summary>
    /// A free text annotation read from a page.
    /// </summary>
    public class PdfLoadedFreeTextAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedFreeTextAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets or sets the border color.
        /// </summary>
        public PdfColor BorderColor
        {
            get => AnnotationData.GetDefaultAppearance(this).Border;
            set => AnnotationData.SetDefaultAppearance(this, border: value);
        }

        /// <summary>
        /// Gets or sets the text color.
        /// </summary>
        public PdfColor TextMarkupColor
        {
            get => AnnotationData.GetDefaultAppearance(this).Text;
            set => AnnotationData.SetDefaultAppearance(this, text: value);
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        public PdfFont Font
        {
            get
            {
                var da = AnnotationData.GetDefaultAppearance(this);
                return new PdfStandardFont(PdfStandardFont.FamilyOf(da.Font), da.Size);
            }

            set => AnnotationData.SetDefaultAppearance(this, font: value);
        }

        /// <summary>
        /// Gets the intent.
        /// </summary>
        public PdfAnnotationIntent AnnotationIntent => AnnotationData.GetIntent(this);

        /// <summary>
        /// Gets the rotation.
        /// </summary>
        public PdfAnnotationRotateAngle Rotate => RotateCore;
    }

    /// <summary>
    /// A rubber stamp annotation read from a page.
    /// </summary>
    public class PdfLoadedRubberStampAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedRubberStampAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets the icon.
        /// </summary>
        public PdfRubberStampAnnotationIcon Icon => AnnotationData.GetStampIcon(this);
    }

    /// <summary>
    /// A link to a place in the document, read from a page.
    /// </summary>
    public class PdfLoadedDocumentLinkAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedDocumentLinkAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets the destination, or null when it cannot be resolved.
        /// </summary>
        public PdfDestination? Destination
        {
            get
            {
                var dest = Dict.Elements["/Dest"] ?? Dict.Elements.GetDictionary("/A")?.Elements["/D"];
                return PdfDestination.Resolve(Page.Document, dest);
            }
        }
    }

    /// <summary>
    /// A link to a URI, read from a page.
    /// </summary>
    public class PdfLoadedUriAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedUriAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets the URI.
        /// </summary>
        public string Uri => Dict.Elements.GetDictionary("/A")?.Elements["/URI"].Text() ?? string.Empty;
    }

    /// <summary>
    /// A web link made from page text.
    /// </summary>
    public class PdfLoadedTextWebLinkAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedTextWebLinkAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }

        /// <summary>
        /// Gets the URL.
        /// </summary>
        public string Url => Dict.Elements.GetDictionary("/A")?.Elements["/URI"].Text() ?? string.Empty;
    }

    /// <summary>
    /// A web link annotation read from a page.
    /// </summary>
    public class PdfLoadedWebLinkAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedWebLinkAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }
    }

    /// <summary>
    /// A link that launches a file, read from a page.
    /// </summary>
    public class PdfLoadedFileLinkAnnotation : PdfLoadedStyledAnnotation
    {
        internal PdfLoadedFileLinkAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
            : base(dictionary, page)
        {
        }
    }
}
