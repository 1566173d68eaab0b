// Stand-in for the Syncfusion.Pdf.Interactive annotation classes the viewer creates (Syncfusion.Pdf): new PDF annotation dictionaries for PDFsharp.
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Primitives;

namespace Syncfusion.Pdf.Interactive
{
    /// <summary>
    /// A new square annotation.
    /// </summary>
    public class PdfSquareAnnotation : PdfAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSquareAnnotation"/> class.
        /// </summary>
        public PdfSquareAnnotation(RectangleF bounds)
            : base("/Square", bounds)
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
    /// A new circle annotation.
    /// </summary>
    public class PdfCircleAnnotation : PdfAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfCircleAnnotation"/> class.
        /// </summary>
        public PdfCircleAnnotation(RectangleF bounds)
            : base("/Circle", bounds)
        {
        }
    }

    /// <summary>
    /// A new line annotation.
    /// </summary>
    public class PdfLineAnnotation : PdfAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfLineAnnotation"/> class.
        /// </summary>
        public PdfLineAnnotation(RectangleF bounds)
            : base("/Line", bounds)
        {
        }

        /// <summary>
        /// Sets the end points (x1, y1, x2, y2) from the lower-left corner of the page.
        /// </summary>
        public int[] LinePoints
        {
            set => AnnotationData.SetPoints(this, "/L", value);
        }

        /// <summary>
        /// Sets the ending style of the line end.
        /// </summary>
        public PdfLineEndingStyle EndLineStyle
        {
            set => AnnotationData.SetEndStyle(this, value);
        }

        /// <summary>
        /// Gets the line border.
        /// </summary>
        public LineBorder lineBorder => new LineBorder(this);

        internal override void OnAttached(PdfLoadedPage page)
        {
            ShiftPoints("/L");
            base.OnAttached(page);
        }
    }

    /// <summary>
    /// A new polygon annotation.
    /// </summary>
    public class PdfPolygonAnnotation : PdfAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfPolygonAnnotation"/> class.
        /// </summary>
        public PdfPolygonAnnotation(int[] points, string text)
            : base("/Polygon", RectangleF.Empty)
        {
            PolygonPoints = points;
            Text = text;
        }

        /// <summary>
        /// Sets the vertices (x, y pairs) from the lower-left corner of the page.
        /// </summary>
        public int[] PolygonPoints
        {
            set => AnnotationData.SetPoints(this, "/Vertices", value);
        }

        /// <summary>
        /// Gets or sets the border effect.
        /// </summary>
        public PdfBorderEffect BorderEffect
        {
            get => BorderEffectCore;
            set => BorderEffectCore = value;
        }

        internal override void OnAttached(PdfLoadedPage page)
        {
            ShiftPoints("/Vertices");
            base.OnAttached(page);
        }
    }

    /// <summary>
    /// A new polyline annotation.
    /// </summary>
    public class PdfPolyLineAnnotation : PdfAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfPolyLineAnnotation"/> class.
        /// </summary>
        public PdfPolyLineAnnotation(int[] points, string text)
            : base("/PolyLine", RectangleF.Empty)
        {
            PolylinePoints = points;
            Text = text;
        }

        /// <summary>
        /// Sets the vertices (x, y pairs) from the lower-left corner of the page.
        /// </summary>
        public int[] PolylinePoints
        {
            set => AnnotationData.SetPoints(this, "/Vertices", value);
        }

        internal override void OnAttached(PdfLoadedPage page)
        {
            ShiftPoints("/Vertices");
            base.OnAttached(page);
        }
    }

    /// <summary>
    /// A new ink annotation.
    /// </summary>
    public class PdfInkAnnotation : PdfAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfInkAnnotation"/> class.
        /// </summary>
        public PdfInkAnnotation()
            : base("/Ink", RectangleF.Empty)
        {
        }

        /// <summary>
        /// Sets the stroke width.
        /// </summary>
        public int BorderWidth
        {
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
        /// Sets the strokes (x, y pairs from the lower-left corner of the page).
        /// </summary>
        public List<List<float>> InkPointsCollection
        {
            set => AnnotationData.SetInk(this, value);
        }

        internal override void OnAttached(PdfLoadedPage page)
        {
            ShiftPoints("/InkList");
            base.OnAttached(page);
        }
    }

    /// <summary>
    /// A new text markup annotation.
    /// </summary>
    public class PdfTextMarkupAnnotation : PdfAnnotation
    {
        private List<RectangleF>? pendingQuads;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfTextMarkupAnnotation"/> class.
        /// </summary>
        public PdfTextMarkupAnnotation()
            : base("/Highlight", RectangleF.Empty)
        {
        }

        /// <summary>
        /// Sets the marked text rectangles, in points from the top-left corner of the page.
        /// </summary>
        public List<RectangleF> BoundsCollection
        {
            set
            {
                if (LoadedPage == null)
                    pendingQuads = value;
                else
                    AnnotationData.SetQuads(this, value);
            }
        }

        /// <summary>
        /// Sets the kind of markup.
        /// </summary>
        public PdfTextMarkupAnnotationType TextMarkupAnnotationType
        {
            set => AnnotationData.SetMarkupType(this, value);
        }

        /// <summary>
        /// Sets the markup color.
        /// </summary>
        public PdfColor TextMarkupColor
        {
            set => Color = value;
        }

        internal override void OnAttached(PdfLoadedPage page)
        {
            base.OnAttached(page);
            if (pendingQuads != null)
            {
                AnnotationData.SetQuads(this, pendingQuads);
                pendingQuads = null;
            }
        }
    }

    /// <summary>
    /// A new text (sticky note) annotation.
    /// </summary>
    public class PdfPopupAnnotation : PdfAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfPopupAnnotation"/> class.
        /// </summary>
        public PdfPopupAnnotation(RectangleF bounds)
            : base("/Text", bounds)
        {
        }

        /// <summary>
        /// Sets the icon.
        /// </summary>
        public PdfPopupIcon Icon
        {
            set => AnnotationData.SetPopupIcon(this, value);
        }

        /// <summary>
        /// Sets the date of the last change.
        /// </summary>
        public DateTime ModifiedDate
        {
            set => ModifiedDateCore = value;
        }
    }

    /// <summary>
    /// A new free text annotation.
    /// </summary>
    public class PdfFreeTextAnnotation : PdfAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFreeTextAnnotation"/> class.
        /// </summary>
        public PdfFreeTextAnnotation(RectangleF bounds)
            : base("/FreeText", bounds)
        {
        }

        /// <summary>
        /// Sets the border color.
        /// </summary>
        public PdfColor BorderColor
        {
            set => AnnotationData.SetDefaultAppearance(this, border: value);
        }

        /// <summary>
        /// Sets the text color.
        /// </summary>
        public PdfColor TextMarkupColor
        {
            set => AnnotationData.SetDefaultAppearance(this, text: value);
        }

        /// <summary>
        /// Sets the font.
        /// </summary>
        public PdfFont Font
        {
            set => AnnotationData.SetDefaultAppearance(this, font: value);
        }

        /// <summary>
        /// Sets the text.
        /// </summary>
        public string MarkupText
        {
            set => Text = value;
        }

        /// <summary>
        /// Sets the rotation.
        /// </summary>
        public PdfAnnotationRotateAngle Rotate
        {
            set => RotateCore = value;
        }
    }

    /// <summary>
    /// A new rubber stamp annotation.
    /// </summary>
    public class PdfRubberStampAnnotation : PdfAnnotation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfRubberStampAnnotation"/> class.
        /// </summary>
        public PdfRubberStampAnnotation(RectangleF bounds)
            : base("/Stamp", bounds)
        {
        }

        /// <summary>
        /// Sets the icon.
        /// </summary>
        public PdfRubberStampAnnotationIcon Icon
        {
            set => AnnotationData.SetStampIcon(this, value);
        }

        /// <summary>
        /// Sets the rotation.
        /// </summary>
        public PdfAnnotationRotateAngle Rotate
        {
            set => RotateCore = value;
        }

        /// <summary>
        /// Gets the custom appearance; what is drawn on it becomes the stamp's appearance.
        /// </summary>
        public PdfAppearance Appearance { get; } = new PdfAppearance();
    }

    /// <summary>
    /// A link to a URI.
    /// </summary>
    public class PdfUriAnnotation : PdfAnnotation
    {
        private PdfUriAnnotation()
            : base("/Link", RectangleF.Empty)
        {
        }

        /// <summary>
        /// Gets the URI.
        /// </summary>
        public string Uri => Dict.Elements.GetDictionary("/A")?.Elements["/URI"].Text() ?? string.Empty;
    }
}
