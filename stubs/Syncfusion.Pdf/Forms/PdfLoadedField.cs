// Stand-in for Syncfusion.Pdf (Syncfusion.Pdf.Parsing.PdfLoadedField, PdfLoadedStyledField, PdfLoadedFieldItem): a terminal AcroForm field and its widgets, over PDFsharp.
using System.Collections;
using System.Text;
using PdfSharp.Pdf;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;

namespace Syncfusion.Pdf.Parsing
{
    /// <summary>
    /// A terminal field of a loaded form.
    /// </summary>
    public abstract class PdfLoadedField
    {
        internal const int FlagReadOnly = 1, FlagRequired = 2, FlagMultiline = 1 << 12, FlagPassword = 1 << 13,
            FlagRadio = 1 << 15, FlagPushButton = 1 << 16, FlagCombo = 1 << 17, FlagEdit = 1 << 18,
            FlagMultiSelect = 1 << 21, FlagDoNotScroll = 1 << 23, FlagComb = 1 << 24;

        private const int AnnotHidden = 2, AnnotPrint = 4, AnnotNoView = 32;
        private bool flatten;

        internal PdfLoadedField(PdfLoadedForm form, PdfNode node, string name)
        {
            Form = form;
            Node = node;
            Name = name;
        }

        internal PdfLoadedForm Form { get; }

        internal PdfNode Node { get; }

        internal PdfDictionary D => Node.D;

        internal PdfDocument Sharp => Form.Sharp;

        /// <summary>Gets the fully qualified name of the field.</summary>
        public string Name { get; }

        /// <summary>Gets the dictionary of the field.</summary>
        public Primitives.PdfDictionary Dictionary => Primitives.PdfDictionary.Get(D);

        /// <summary>Gets or sets whether the field can not be changed (field flag 1).</summary>
        public bool ReadOnly
        {
            get => (Flags & FlagReadOnly) != 0;
            set => SetFlag(FlagReadOnly, value);
        }

        /// <summary>Gets whether the field must have a value (field flag 2).</summary>
        public bool Required => (Flags & FlagRequired) != 0;

        internal int Flags => FormUtil.Int(FormUtil.Inherited(D, "/Ff"));

        /// <summary>Gets the page of the first widget.</summary>
        public PdfLoadedPage Page => PageAt(PageIndexOfWidget(Widgets[0]));

        /// <summary>Gets the bounds of the first widget, in points from the top left of its page.</summary>
        public RectangleF Bounds => WidgetBounds(Widgets[0]);

        /// <summary>Gets or sets the visibility, kept in the flags of every widget.</summary>
        public PdfFormFieldVisibility Visibility
        {
            get
            {
                int f = FormUtil.Int(Widgets[0].D.Elements["/F"]);
                if ((f & AnnotHidden) != 0)
                    return PdfFormFieldVisibility.Hidden;
                if ((f & AnnotNoView) != 0)
                    return (f & AnnotPrint) != 0 ? PdfFormFieldVisibility.HiddenPrintable : PdfFormFieldVisibility.Hidden;
                return (f & AnnotPrint) != 0 ? PdfFormFieldVisibility.Visible : PdfFormFieldVisibility.VisibleNotPrintable;
            }

            set
            {
                if (value == Visibility)
                    return;
                foreach (var w in Widgets)
                {
                    int f = FormUtil.Int(w.D.Elements["/F"]) & ~(AnnotHidden | AnnotPrint | AnnotNoView);
                    f |= value switch
                    {
                        PdfFormFieldVisibility.Visible => AnnotPrint,
                        PdfFormFieldVisibility.Hidden => AnnotHidden,
                        PdfFormFieldVisibility.HiddenPrintable => AnnotNoView | AnnotPrint,
                        _ => 0,
                    };
                    w.D.Elements["/F"] = new PdfInteger(f);
                }
            }
        }

        /// <summary>Gets whether the field is shown on screen.</summary>
        public bool Visible => Visibility is PdfFormFieldVisibility.Visible or PdfFormFieldVisibility.VisibleNotPrintable;

        /// <summary>
        /// Gets or sets whether the field is flattened: setting it draws the field's appearance into its pages and removes the field.
        /// </summary>
        public bool Flatten
        {
            get => flatten;
            set
            {
                if (value && !flatten)
                {
                    flatten = true;
                    FormAppearance.FlattenField(this);
                }
            }
        }

        /// <summary>Gets a custom string entry of the field dictionary.</summary>
        public string GetValue(string key) => FormUtil.Str(D.Elements["/" + key.TrimStart('/')]) ?? string.Empty;

        /// <summary>Sets (or with null removes) a custom string entry of the field dictionary.</summary>
        public void SetValue(string key, string? value)
        {
            key = "/" + key.TrimStart('/');
            if (value == null)
                D.Elements.Remove(key);
            else
                D.Elements[key] = FormUtil.MakeString(value);
        }

        /// <summary>Gets the widget annotations of the field (the field itself when merged with its widget).</summary>
        internal List<PdfNode> Widgets
        {
            get
            {
                var list = new List<PdfNode>();
                if (FormUtil.Arr(D, "/Kids") is PdfArray kids)
                {
                    foreach (var k in kids.Elements)
                    {
                        if (PdfNode.From(k) is PdfNode n)
                            list.Add(n);
                    }
                }

                if (list.Count == 0)
                    list.Add(Node);
                return list;
            }
        }

        /// <summary>Gets the kid widgets (empty when the field is merged with its only widget).</summary>
        internal List<PdfNode> KidWidgets => FormUtil.Arr(D, "/Kids") != null ? Widgets : new List<PdfNode>();

        internal void SetFlag(int flag, bool on)
        {
            int f = Flags;
            int n = on ? f | flag : f & ~flag;
            if (n != f)
                D.Elements["/Ff"] = new PdfInteger(n);
        }

        internal int PageIndexOfWidget(PdfNode widget) => Form.PageIndexOf(widget);

        internal PdfLoadedPage PageAt(int index) => (PdfLoadedPage)Form.Document.Pages[Math.Max(0, index)];

        internal RectangleF WidgetBounds(PdfNode widget)
        {
            var r = FormUtil.Rect(widget.D);
            return PageAt(PageIndexOfWidget(widget)).ToPage(r[0], r[1], r[2], r[3]);
        }

        internal void RemoveWidgetsFromPages()
        {
            Form.ResetPageMap();
            foreach (var w in Widgets)
            {
                int index = PageIndexOfWidget(w);
                if (index >= 0)
                    FormUtil.RemoveAnnot(Sharp.Pages[index], w);
            }
        }

        /// <summary>Gets the values exported for the field, or null when the field holds no data.</summary>
        internal virtual string[]? ExportValues => new[] { FormUtil.Str(FormUtil.Inherited(D, "/V")) ?? string.Empty };

        /// <summary>Sets the field from an imported value; returns false when the value does not fit the field.</summary>
        internal virtual bool ImportText(string[] values) => false;

        /// <summary>Redraws the normal appearance of every widget from the current value.</summary>
        internal virtual void UpdateAppearance()
        {
        }
    }

    /// <summary>
    /// A field with colors, border and font (shared by every loaded field kind).
    /// </summary>
    public abstract class PdfLoadedStyledField : PdfLoadedField
    {
        internal PdfLoadedStyledField(PdfLoadedForm form, PdfNode node, string name) : base(form, node, name)
        {
        }

        /// <summary>Gets or sets the background color (/MK /BG).</summary>
        public PdfColor BackColor
        {
            get => FormUtil.ToColor(MkColor("/BG"));
            set => SetMkColor("/BG", value);
        }

        /// <summary>Gets or sets the border color (/MK /BC).</summary>
        public PdfColor BorderColor
        {
            get => FormUtil.ToColor(MkColor("/BC"));
            set => SetMkColor("/BC", value);
        }

        /// <summary>Gets or sets the text color, kept in the default appearance (/DA).</summary>
        public PdfColor ForeColor
        {
            get
            {
                var da = DefaultAppearance.Parse(DaString);
                return FormUtil.ToColor(da.Color ?? new double[] { 0 });
            }

            set
            {
                var da = DefaultAppearance.Parse(DaString);
                var rgb = FormUtil.FromColor(value);
                if (FormAppearance.SameColor(FormUtil.ToColor(da.Color ?? new double[] { 0 }), value))
                    return;
                da.Color = rgb;
                D.Elements["/DA"] = new PdfString(da.ToString());
                UpdateAppearance();
            }
        }

        /// <summary>Gets or sets the border width (/BS /W).</summary>
        public float BorderWidth
        {
            get => WidgetBorderWidth(Widgets[0]);
            set
            {
                if (Math.Abs(value - BorderWidth) < 0.001)
                    return;
                foreach (var w in Widgets)
                {
                    if (FormUtil.Dict(w.D, "/BS") is not PdfDictionary bs)
                    {
                        bs = new PdfDictionary(Sharp);
                        w.D.Elements["/BS"] = bs;
                    }

                    bs.Elements["/W"] = new PdfReal(value);
                }

                UpdateAppearance();
            }
        }

        /// <summary>Gets the font of the default appearance.</summary>
        public PdfFont Font => new PdfStandardFont(PdfStandardFont.FamilyOf(DefaultAppearance.Parse(DaString).FontName), FontSize);

        /// <summary>Gets or sets the background brush (/MK /BG).</summary>
        public PdfBrush? BackBrush
        {
            get => MkColor("/BG").Length == 0 ? null : new PdfSolidBrush(BackColor);
            set
            {
                if (value is PdfSolidBrush solid)
                    BackColor = solid.Color;
            }
        }

        internal string DaString => FormUtil.Str(FormUtil.Inherited(D, "/DA")) ?? (PdfLoadedForm.GetAcroForm(Sharp, false) is PdfDictionary acro ? FormUtil.Str(acro.Elements["/DA"]) : null) ?? "/Helv 0 Tf 0 g";

        internal float FontSize
        {
            get
            {
                double size = DefaultAppearance.Parse(DaString).Size;
                if (size > 0)
                    return (float)size;
                var r = FormUtil.Rect(Widgets[0].D);
                if ((Flags & FlagMultiline) != 0 || this is PdfLoadedListBoxField)
                    return 12;
                return (float)Math.Clamp((r[3] - r[1] - 2 * BorderWidth - 2) * 0.75, 4, 12);
            }
        }

        internal static float WidgetBorderWidth(PdfNode widget)
        {
            if (FormUtil.Dict(widget.D, "/BS") is PdfDictionary bs && FormUtil.Num(bs.Elements["/W"]) is double w)
                return (float)w;
            if (FormUtil.Arr(widget.D, "/Border") is PdfArray border && border.Elements.Count >= 3)
                return (float)(FormUtil.Num(border.Elements[2]) ?? 1);
            return 1;
        }

        internal double[] MkColor(string key)
        {
            var mk = FormUtil.Dict(Widgets[0].D, "/MK");
            return mk == null ? Array.Empty<double>() : FormUtil.NumberArray(FormUtil.Arr(mk, key));
        }

        private void SetMkColor(string key, PdfColor value)
        {
            if (FormAppearance.SameColor(FormUtil.ToColor(MkColor(key)), value))
                return;
            foreach (var w in Widgets)
            {
                if (FormUtil.Dict(w.D, "/MK") is not PdfDictionary mk)
                {
                    mk = new PdfDictionary(Sharp);
                    w.D.Elements["/MK"] = mk;
                }

                mk.Elements[key] = FormUtil.Numbers(Sharp, FormUtil.FromColor(value));
            }

            UpdateAppearance();
        }
    }

    /// <summary>
    /// A widget of a loaded field.
    /// </summary>
    public abstract class PdfLoadedFieldItem
    {
        internal PdfLoadedFieldItem(PdfLoadedField field, PdfNode widget)
        {
            Field = field;
            Widget = widget;
        }

        internal PdfLoadedField Field { get; }

        internal PdfNode Widget { get; }

        /// <summary>Gets the bounds of the widget, in points from the top left of its page.</summary>
        public RectangleF Bounds => Field.WidgetBounds(Widget);

        /// <summary>Gets the page of the widget.</summary>
        public PdfLoadedPage Page => Field.PageAt(PageIndex);

        /// <summary>Gets the index of the page of the widget.</summary>
        public int PageIndex => Math.Max(0, Field.PageIndexOfWidget(Widget));

        /// <summary>Gets the border width of the widget.</summary>
        public float BorderWidth => PdfLoadedStyledField.WidgetBorderWidth(Widget);
    }

    /// <summary>
    /// The widgets of a loaded field.
    /// </summary>
    public class PdfLoadedFieldItemCollection<T> : IEnumerable<T>
        where T : PdfLoadedFieldItem
    {
        private readonly List<T> items;

        internal PdfLoadedFieldItemCollection(IEnumerable<T> items)
        {
            this.items = items.ToList();
        }

        /// <summary>Gets the number of widgets.</summary>
        public int Count => items.Count;

        /// <summary>Gets the widget at the index.</summary>
        public T this[int index] => items[index];

        /// <inheritdoc/>
        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// The parsed default appearance string (/DA) of a field.
    /// </summary>
    internal sealed class DefaultAppearance
    {
        internal string FontName { get; set; } = "Helv";

        internal double Size { get; set; }

        internal double[]? Color { get; set; }

        internal static DefaultAppearance Parse(string? da)
        {
            var result = new DefaultAppearance();
            var tokens = (da ?? string.Empty).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < tokens.Length; i++)
            {
                double N(int k) => double.TryParse(tokens[k], System.Globalization.NumberStyles.Float, FormUtil.Inv, out var v) ? v : 0;
                switch (tokens[i])
                {
                    case "Tf" when i >= 2:
                        result.FontName = tokens[i - 2].TrimStart('/');
                        result.Size = N(i - 1);
                        break;
                    case "g" when i >= 1:
                        result.Color = new[] { N(i - 1) };
                        break;
                    case "rg" when i >= 3:
                        result.Color = new[] { N(i - 3), N(i - 2), N(i - 1) };
                        break;
                    case "k" when i >= 4:
                        result.Color = new[] { N(i - 4), N(i - 3), N(i - 2), N(i - 1) };
                        break;
                }
            }

            return result;
        }

        /// <summary>The color operator alone (e.g. "1 0 0 rg").</summary>
        internal string ColorOp()
        {
            var c = Color ?? new double[] { 0 };
            string nums = FormUtil.JoinNumbers(c, " ");
            return c.Length switch { 1 => nums + " g", 4 => nums + " k", _ => nums + " rg" };
        }

        public override string ToString() => new StringBuilder().Append('/').Append(FontName).Append(' ').Append(FormUtil.Fmt(Size)).Append(" Tf ").Append(ColorOp()).ToString();
    }
}
