// Stand-in for Syncfusion.Pdf.Interactive annotations (Syncfusion.Pdf): the annotation base, its enums, border and border effect, over PDFsharp annotation dictionaries.
using System.Globalization;
using PdfSharp.Pdf;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Parsing;
using Syncfusion.Pdf.Primitives;
using SharpArray = PdfSharp.Pdf.PdfArray;
using SharpDictionary = PdfSharp.Pdf.PdfDictionary;

namespace Syncfusion.Pdf.Interactive
{
    /// <summary>
    /// Annotation flags (/F).
    /// </summary>
    [Flags]
    public enum PdfAnnotationFlags
    {
        /// <summary>Hidden.</summary>
        Hidden = 2,

        /// <summary>Printed.</summary>
        Print = 4,

        /// <summary>Not scaled with the page zoom.</summary>
        NoZoom = 8,

        /// <summary>Not rotated with the page.</summary>
        NoRotate = 16,

        /// <summary>Cannot be moved, resized or deleted.</summary>
        Locked = 128,
    }

    /// <summary>
    /// The intent (/IT) of an annotation.
    /// </summary>
    public enum PdfAnnotationIntent
    {
        /// <summary>No intent.</summary>
        None,

        /// <summary>A free text callout.</summary>
        FreeTextCallout,

        /// <summary>A free text typewriter.</summary>
        FreeTextTypeWriter,
    }

    /// <summary>
    /// Line ending styles (/LE).
    /// </summary>
    public enum PdfLineEndingStyle
    {
        /// <summary>None.</summary>
        None,

        /// <summary>Square.</summary>
        Square,

        /// <summary>Circle.</summary>
        Circle,

        /// <summary>Diamond.</summary>
        Diamond,

        /// <summary>Open arrow.</summary>
        OpenArrow,

        /// <summary>Closed arrow.</summary>
        ClosedArrow,

        /// <summary>Butt.</summary>
        Butt,

        /// <summary>Reversed open arrow.</summary>
        ROpenArrow,

        /// <summary>Reversed closed arrow.</summary>
        RClosedArrow,

        /// <summary>Slash.</summary>
        Slash,
    }

    /// <summary>
    /// The kinds of text markup.
    /// </summary>
    public enum PdfTextMarkupAnnotationType
    {
        /// <summary>Highlight.</summary>
        Highlight,

        /// <summary>Underline.</summary>
        Underline,

        /// <summary>Strike-out.</summary>
        StrikeOut,

        /// <summary>Squiggly underline.</summary>
        Squiggly,
    }

    /// <summary>
    /// Icons of a text (sticky note) annotation; same order as the viewer's sticky note icons.
    /// </summary>
    public enum PdfPopupIcon
    {
        /// <summary>Note.</summary>
        Note,

        /// <summary>Comment.</summary>
        Comment,

        /// <summary>Help.</summary>
        Help,

        /// <summary>Insert.</summary>
        Insert,

        /// <summary>Key.</summary>
        Key,

        /// <summary>New paragraph.</summary>
        NewParagraph,

        /// <summary>Paragraph.</summary>
        Paragraph,
    }

    /// <summary>
    /// Icons of a rubber stamp; same order as the viewer's stamp types.
    /// </summary>
    public enum PdfRubberStampAnnotationIcon
    {
        /// <summary>Approved.</summary>
        Approved,

        /// <summary>As is.</summary>
        AsIs,

        /// <summary>Confidential.</summary>
        Confidential,

        /// <summary>Departmental.</summary>
        Departmental,

        /// <summary>Draft.</summary>
        Draft,

        /// <summary>Experimental.</summary>
        Experimental,

        /// <summary>Expired.</summary>
        Expired,

        /// <summary>Final.</summary>
        Final,

        /// <summary>For comment.</summary>
        ForComment,

        /// <summary>For public release.</summary>
        ForPublicRelease,

        /// <summary>Not approved.</summary>
        NotApproved,

        /// <summary>Not for public release.</summary>
        NotForPublicRelease,

        /// <summary>Sold.</summary>
        Sold,

        /// <summary>Top secret.</summary>
        TopSecret,

        /// <summary>Completed.</summary>
        Completed,

        /// <summary>Void.</summary>
        Void,

        /// <summary>Information only.</summary>
        InformationOnly,

        /// <summary>Preliminary results.</summary>
        PreliminaryResults,
    }

    /// <summary>
    /// Border effect styles (/BE /S); same order as the viewer's border styles.
    /// </summary>
    public enum PdfBorderEffectStyle
    {
        /// <summary>No effect.</summary>
        Solid,

        /// <summary>Cloudy border.</summary>
        Cloudy,
    }

    /// <summary>
    /// Rotation of an annotation (/Rotate).
    /// </summary>
    public enum PdfAnnotationRotateAngle
    {
        /// <summary>Not rotated.</summary>
        RotateAngle0,

        /// <summary>Rotated 90 degrees.</summary>
        RotateAngle90,

        /// <summary>Rotated 180 degrees.</summary>
        RotateAngle180,

        /// <summary>Rotated 270 degrees.</summary>
        RotateAngle270,
    }

    /// <summary>
    /// The border of an annotation (/BS /W); its widths are one value.
    /// </summary>
    public class PdfAnnotationBorder
    {
        private readonly PdfAnnotation owner;

        internal PdfAnnotationBorder(PdfAnnotation owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Gets or sets the border width.
        /// </summary>
        public float Width
        {
            get => owner.BorderWidthCore;
            set => owner.BorderWidthCore = value;
        }

        /// <summary>
        /// Gets or sets the border width.
        /// </summary>
        public float BorderWidth
        {
            get => owner.BorderWidthCore;
            set => owner.BorderWidthCore = value;
        }

        /// <summary>
        /// Gets or sets the border width.
        /// </summary>
        public float BorderLineWidth
        {
            get => owner.BorderWidthCore;
            set => owner.BorderWidthCore = value;
        }
    }

    /// <summary>
    /// The border of a line-like annotation (/BS /W).
    /// </summary>
    public class LineBorder
    {
        private readonly PdfAnnotation owner;

        internal LineBorder(PdfAnnotation owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Gets or sets the border width.
        /// </summary>
        public int BorderWidth
        {
            get => (int)owner.BorderWidthCore;
            set => owner.BorderWidthCore = value;
        }

        /// <summary>
        /// Gets or sets the border width.
        /// </summary>
        public float BorderLineWidth
        {
            get => owner.BorderWidthCore;
            set => owner.BorderWidthCore = value;
        }
    }

    /// <summary>
    /// The border effect (/BE) of an annotation.
    /// </summary>
    public class PdfBorderEffect
    {
        /// <summary>
        /// Gets or sets the style.
        /// </summary>
        public PdfBorderEffectStyle Style { get; set; }

        /// <summary>
        /// Gets or sets the intensity of the cloudy effect (0 to 2).
        /// </summary>
        public float Intensity { get; set; }
    }

    /// <summary>
    /// The base of all annotations; each value is read from and written to the PDF annotation dictionary.
    /// </summary>
    public abstract class PdfAnnotation
    {
        private RectangleF? pendingBounds;

        /// <summary>
        /// Initializes a new annotation of the given PDF subtype, not yet on a page.
        /// </summary>
        internal PdfAnnotation(string subtype, RectangleF bounds)
        {
            Dict = new SharpDictionary();
            Dict.Elements.SetName("/Type", "/Annot");
            Dict.Elements.SetName("/Subtype", subtype);
            Dict.Elements.SetDateTime("/M", DateTime.Now);
            if (bounds != RectangleF.Empty)
                pendingBounds = bounds;
            NeedsAppearance = true;
        }

        /// <summary>
        /// Initializes an annotation read from a page.
        /// </summary>
        internal PdfAnnotation(SharpDictionary dictionary, PdfLoadedPage page)
        {
            Dict = dictionary;
            LoadedPage = page;
        }

        /// <summary>
        /// Gets or sets the bounds, in points from the top-left corner of the page.
        /// </summary>
        public RectangleF Bounds
        {
            get
            {
                if (LoadedPage == null)
                    return pendingBounds ?? RectangleF.Empty;
                var r = Dict.Elements["/Rect"].Numbers();
                return r.Count == 4 ? LoadedPage.ToPage(r[0], r[1], r[2], r[3]) : RectangleF.Empty;
            }

            set
            {
                if (LoadedPage == null)
                    pendingBounds = value;
                else
                    Dict.Elements["/Rect"] = SharpExtensions.ToArray(LoadedPage.ToPdf(value));
                Changed();
            }
        }

        /// <summary>
        /// Gets or sets the color (/C).
        /// </summary>
        public PdfColor Color
        {
            get => GetColor("/C");
            set => SetColor("/C", value);
        }

        /// <summary>
        /// Gets or sets the interior color (/IC).
        /// </summary>
        public PdfColor InnerColor
        {
            get => GetColor("/IC");
            set => SetColor("/IC", value);
        }

        /// <summary>
        /// Gets or sets the opacity (/CA).
        /// </summary>
        public float Opacity
        {
            get => (float)(Dict.Elements["/CA"].Number() ?? 1);
            set
            {
                Dict.Elements.SetReal("/CA", Math.Clamp(value, 0, 1));
                Changed();
            }
        }

        /// <summary>
        /// Gets or sets the author (/T).
        /// </summary>
        public string Author
        {
            get => GetText("/T");
            set => SetText("/T", value);
        }

        /// <summary>
        /// Gets or sets the subject (/Subj).
        /// </summary>
        public string Subject
        {
            get => GetText("/Subj");
            set => SetText("/Subj", value);
        }

        /// <summary>
        /// Gets or sets the text (/Contents).
        /// </summary>
        public string Text
        {
            get => GetText("/Contents");
            set => SetText("/Contents", value);
        }

        /// <summary>
        /// Gets or sets the unique name (/NM).
        /// </summary>
        public string Name
        {
            get => GetText("/NM");
            set => SetText("/NM", value);
        }

        /// <summary>
        /// Gets or sets the flags (/F).
        /// </summary>
        public PdfAnnotationFlags AnnotationFlags
        {
            get => (PdfAnnotationFlags)Dict.Elements.GetInteger("/F");
            set
            {
                Dict.Elements.SetInteger("/F", (int)value);
                Changed();
            }
        }

        /// <summary>
        /// Gets or sets whether the annotation is drawn into the page content and removed when the document is saved.
        /// </summary>
        public bool Flatten { get; set; }

        /// <summary>
        /// Gets the annotation dictionary.
        /// </summary>
        public Primitives.PdfDictionary Dictionary => Primitives.PdfDictionary.Get(Dict);

        /// <summary>
        /// Gets the page the annotation is on.
        /// </summary>
        public PdfLoadedPage? LoadedPage { get; private set; }

        /// <summary>
        /// Gets the border.
        /// </summary>
        public PdfAnnotationBorder Border => new PdfAnnotationBorder(this);

        /// <summary>
        /// Gets the PDFsharp annotation dictionary.
        /// </summary>
        internal SharpDictionary Dict { get; private set; }

        /// <summary>
        /// Gets or sets whether the appearance stream must be rebuilt on save.
        /// </summary>
        internal bool NeedsAppearance { get; set; }

        /// <summary>
        /// Gets the page this annotation was flattened into.
        /// </summary>
        internal PdfLoadedPage? FlattenedInto { get; set; }

        /// <summary>
        /// Gets or sets the border width (/BS /W, else /Border).
        /// </summary>
        internal float BorderWidthCore
        {
            get
            {
                var bs = Dict.Elements.GetDictionary("/BS");
                var w = bs?.Elements["/W"].Number();
                if (w.HasValue)
                    return (float)w.Value;
                var border = Dict.Elements["/Border"].Numbers();
                return border.Count >= 3 ? (float)border[2] : 1;
            }

            set
            {
                var bs = Dict.Elements.GetDictionary("/BS");
                if (bs == null)
                {
                    bs = new SharpDictionary();
                    bs.Elements.SetName("/S", "/S");
                    Dict.Elements["/BS"] = bs;
                }

                bs.Elements.SetReal("/W", value);
                Dict.Elements.Remove("/Border");
                Changed();
            }
        }

        /// <summary>
        /// Gets or sets the border effect (/BE).
        /// </summary>
        internal PdfBorderEffect BorderEffectCore
        {
            get
            {
                var be = Dict.Elements.GetDictionary("/BE");
                return new PdfBorderEffect
                {
                    Style = be?.Elements.GetName("/S") == "/C" ? PdfBorderEffectStyle.Cloudy : PdfBorderEffectStyle.Solid,
                    Intensity = (float)(be?.Elements["/I"].Number() ?? 0),
                };
            }

            set
            {
                var be = new SharpDictionary();
                be.Elements.SetName("/S", value.Style == PdfBorderEffectStyle.Cloudy ? "/C" : "/S");
                if (value.Style == PdfBorderEffectStyle.Cloudy)
                    be.Elements.SetReal("/I", Math.Clamp(value.Intensity, 0, 2));
                Dict.Elements["/BE"] = be;
                Changed();
            }
        }

        /// <summary>
        /// Gets or sets the rotation (/Rotate).
        /// </summary>
        internal PdfAnnotationRotateAngle RotateCore
        {
            get => (((Dict.Elements.GetInteger("/Rotate") % 360) + 360) % 360) switch
            {
                90 => PdfAnnotationRotateAngle.RotateAngle90,
                180 => PdfAnnotationRotateAngle.RotateAngle180,
                270 => PdfAnnotationRotateAngle.RotateAngle270,
                _ => PdfAnnotationRotateAngle.RotateAngle0,
            };
            set
            {
                Dict.Elements.SetInteger("/Rotate", (int)value * 90);
                Changed();
            }
        }

        /// <summary>
        /// Gets or sets the modification date (/M).
        /// </summary>
        internal DateTime ModifiedDateCore
        {
            get
            {
                var text = Dict.Elements["/M"].Text() ?? Dict.Elements["/CreationDate"].Text();
                return text != null && TryParseDate(text, out var date) ? date : DateTime.MinValue;
            }

            set
            {
                Dict.Elements.SetDateTime("/M", value);
                Changed();
            }
        }

        /// <summary>
        /// Requests that the appearance stream is (re)built when the document is saved.
        /// </summary>
        public void SetAppearance(bool appearance)
        {
            NeedsAppearance = appearance;
        }

        /// <summary>
        /// Stores a custom text entry in the annotation dictionary.
        /// </summary>
        public void SetValues(string key, string? value)
        {
            if (value == null)
                Dict.Elements.Remove(Primitives.PdfDictionary.Key(key));
            else
                Dict.Elements[Primitives.PdfDictionary.Key(key)] = TextString(value);
        }

        /// <summary>
        /// Reads the text values of an entry of the annotation dictionary.
        /// </summary>
        public List<string> GetValues(string key)
        {
            var values = new List<string>();
            var item = Dict.Elements[Primitives.PdfDictionary.Key(key)].Resolve();
            if (item is SharpArray array)
            {
                foreach (var element in array.Elements)
                {
                    var text = element.Text();
                    if (text != null)
                        values.Add(text);
                }
            }
            else if (item.Text() is string text)
            {
                values.Add(text);
            }

            return values;
        }

        /// <summary>
        /// Puts the annotation on a page of a document.
        /// </summary>
        internal void Attach(PdfLoadedPage page)
        {
            var document = page.Document.SharpDocument;
            if (Dict.Owner == null)
            {
                document.Internals.AddObject(Dict);
            }
            else if (!ReferenceEquals(Dict.Owner, document))
            {
                var copy = new SharpDictionary(document);
                foreach (var key in Dict.Elements.Keys)
                {
                    var item = Dict.Elements[key];
                    if (item is not PdfSharp.Pdf.Advanced.PdfReference && key is not ("/P" or "/AP" or "/Popup" or "/IRT" or "/Parent"))
                        copy.Elements[key] = item.Clone();
                }

                document.Internals.AddObject(copy);
                Dict = copy;
                NeedsAppearance = true;
            }

            Dict.Elements["/P"] = page.SharpPage.ReferenceOf();
            LoadedPage = page;
            OnAttached(page);
        }

        /// <summary>
        /// Writes what was set before the annotation had a page.
        /// </summary>
        internal virtual void OnAttached(PdfLoadedPage page)
        {
            if (pendingBounds.HasValue)
            {
                Dict.Elements["/Rect"] = SharpExtensions.ToArray(page.ToPdf(pendingBounds.Value));
                pendingBounds = null;
            }
        }

        /// <summary>
        /// Moves points stored before the annotation had a page by the origin of the page box.
        /// </summary>
        internal void ShiftPoints(string key)
        {
            var (ox, oy) = LoadedPage!.Origin;
            if ((ox == 0 && oy == 0) || Dict.Elements[key].Resolve() is not SharpArray array)
                return;
            if (array.Elements.Count > 0 && array.Elements[0].Resolve() is SharpArray)
            {
                var nested = new SharpArray();
                foreach (var stroke in array.Elements)
                    nested.Elements.Add(Shift(stroke.Numbers(), ox, oy));
                Dict.Elements[key] = nested;
            }
            else
            {
                Dict.Elements[key] = Shift(array.Numbers(), ox, oy);
            }
        }

        /// <summary>
        /// Marks the annotation as changed, so that its appearance is rebuilt on save.
        /// </summary>
        internal void Changed() => NeedsAppearance = true;

        internal PdfColor GetColor(string key)
        {
            var c = Dict.Elements[key].Numbers();
            return PdfColor.FromComponents(c);
        }

        internal void SetColor(string key, PdfColor value)
        {
            if (value.IsEmpty)
                Dict.Elements.Remove(key);
            else
                Dict.Elements[key] = SharpExtensions.ToArray(value.ToComponents());
            Changed();
        }

        internal string GetText(string key) => Dict.Elements[key].Text() ?? string.Empty;

        internal void SetText(string key, string? value)
        {
            if (value == null)
                Dict.Elements.Remove(key);
            else
                Dict.Elements[key] = TextString(value);
            Changed();
        }

        /// <summary>
        /// Reads user-space points of a number array (x y pairs).
        /// </summary>
        internal List<(double X, double Y)> PointsOf(string key)
        {
            var n = Dict.Elements[key].Numbers();
            var points = new List<(double, double)>();
            for (int i = 0; i + 1 < n.Count; i += 2)
                points.Add((n[i], n[i + 1]));
            return points;
        }

        /// <summary>
        /// Converts points relative to the lower-left corner of the page to user space, and back.
        /// </summary>
        internal double[] ToUserSpace(IReadOnlyList<float> relative)
        {
            var (ox, oy) = LoadedPage?.Origin ?? (0, 0);
            var values = new double[relative.Count];
            for (int i = 0; i < relative.Count; i++)
                values[i] = relative[i] + (i % 2 == 0 ? ox : oy);
            return values;
        }

        internal List<float> FromUserSpace(IReadOnlyList<double> values)
        {
            var (ox, oy) = LoadedPage?.Origin ?? (0, 0);
            var list = new List<float>();
            for (int i = 0; i < values.Count; i++)
                list.Add((float)(values[i] - (i % 2 == 0 ? ox : oy)));
            return list;
        }

        /// <summary>
        /// Creates a PDF text string, in UTF-16 when it has characters beyond Latin-1.
        /// </summary>
        internal static PdfSharp.Pdf.PdfString TextString(string value) => new PdfSharp.Pdf.PdfString(value, value.Any(c => c > 126) ? PdfStringEncoding.Unicode : PdfStringEncoding.PDFDocEncoding);

        private static SharpArray Shift(List<double> values, double ox, double oy) => SharpExtensions.ToArray(values.Select((v, i) => v + (i % 2 == 0 ? ox : oy)));

        private static bool TryParseDate(string text, out DateTime date)
        {
            var s = text.StartsWith("D:") ? text.Substring(2) : text;
            var digits = new string(s.TakeWhile(char.IsDigit).ToArray());
            string[] formats = { "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyyMMddHH", "yyyyMMdd", "yyyyMM", "yyyy" };
            foreach (var format in formats)
            {
                if (digits.Length >= format.Length && DateTime.TryParseExact(digits.Substring(0, format.Length), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                {
                    var rest = s.Substring(digits.Length);
                    if (rest.Length > 0 && (rest[0] == '+' || rest[0] == '-'))
                    {
                        var parts = rest.Substring(1).Split('\'', StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length > 0 && int.TryParse(parts[0], out var hours))
                        {
                            int minutes = parts.Length > 1 && int.TryParse(parts[1], out var m) ? m : 0;
                            var offset = new TimeSpan(hours, minutes, 0);
                            date = new DateTimeOffset(date, rest[0] == '-' ? -offset : offset).LocalDateTime;
                        }
                    }
                    else if (rest.StartsWith('Z'))
                    {
                        date = DateTime.SpecifyKind(date, DateTimeKind.Utc).ToLocalTime();
                    }

                    return true;
                }
            }

            date = DateTime.MinValue;
            return false;
        }
    }
}
