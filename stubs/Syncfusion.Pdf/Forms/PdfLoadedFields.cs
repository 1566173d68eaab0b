// Stand-in for Syncfusion.Pdf (the PdfLoaded*Field kinds and their items): text box, check box, radio button list, combo box, list box, signature and push button fields, over PDFsharp.
using PdfSharp.Pdf;
using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;

namespace Syncfusion.Pdf.Parsing
{
    /// <summary>
    /// A text box field (/FT /Tx).
    /// </summary>
    public class PdfLoadedTextBoxField : PdfLoadedStyledField
    {
        internal PdfLoadedTextBoxField(PdfLoadedForm form, PdfNode node, string name) : base(form, node, name)
        {
        }

        /// <summary>Gets or sets the text (/V).</summary>
        public string Text
        {
            get => FormUtil.Str(FormUtil.Inherited(D, "/V")) ?? string.Empty;
            set
            {
                value ??= string.Empty;
                if (value == Text)
                    return;
                D.Elements["/V"] = FormUtil.MakeString(value);
                UpdateAppearance();
            }
        }

        /// <summary>Gets the default text (/DV).</summary>
        public string? DefaultValue => FormUtil.Str(FormUtil.Inherited(D, "/DV"));

        /// <summary>Gets whether the text may span several lines.</summary>
        public bool Multiline => (Flags & FlagMultiline) != 0;

        /// <summary>Gets whether the text is a password.</summary>
        public bool Password => (Flags & FlagPassword) != 0;

        /// <summary>Gets whether the text may scroll beyond the box.</summary>
        public bool Scrollable => (Flags & FlagDoNotScroll) == 0;

        /// <summary>Gets the maximum length of the text (0 when unlimited).</summary>
        public int MaxLength => FormUtil.Int(FormUtil.Inherited(D, "/MaxLen"));

        /// <summary>Gets the alignment of the text (/Q).</summary>
        public PdfTextAlignment TextAlignment
        {
            get
            {
                var q = FormUtil.Inherited(D, "/Q") ?? (PdfLoadedForm.GetAcroForm(Sharp, false) is PdfDictionary acro ? acro.Elements["/Q"] : null);
                return FormUtil.Int(q) switch { 1 => PdfTextAlignment.Center, 2 => PdfTextAlignment.Right, _ => PdfTextAlignment.Left };
            }
        }

        /// <summary>Gets the widgets of the field.</summary>
        public PdfLoadedFieldItemCollection<PdfLoadedTexBoxItem> Items => new(KidWidgets.Select(w => new PdfLoadedTexBoxItem(this, w)));

        internal override bool ImportText(string[] values)
        {
            Text = string.Join(Environment.NewLine, values);
            return true;
        }

        internal override void UpdateAppearance() => FormAppearance.DrawText(this, Password ? new string('*', Text.Length) : Text, (int)TextAlignment);
    }

    /// <summary>A widget of a text box field.</summary>
    public class PdfLoadedTexBoxItem : PdfLoadedFieldItem
    {
        internal PdfLoadedTexBoxItem(PdfLoadedField field, PdfNode widget) : base(field, widget)
        {
        }
    }

    /// <summary>
    /// A field whose widgets switch between an "on" and an "Off" appearance state.
    /// </summary>
    public abstract class PdfLoadedStateField : PdfLoadedStyledField
    {
        internal PdfLoadedStateField(PdfLoadedForm form, PdfNode node, string name) : base(form, node, name)
        {
        }

        internal string? Value => FormUtil.Str(FormUtil.Inherited(D, "/V"));

        /// <summary>Selects the widgets whose on-state is the name (none for null or "Off").</summary>
        internal void Select(string? onState)
        {
            bool on = !string.IsNullOrEmpty(onState) && onState != "Off";
            D.Elements["/V"] = FormUtil.Name(on ? onState! : "Off");
            foreach (var w in Widgets)
            {
                string state = StateOf(w);
                FormAppearance.EnsureStates(this, w, state);
                w.D.Elements["/AS"] = FormUtil.Name(on && state == onState ? state : "Off");
            }
        }

        internal override void UpdateAppearance()
        {
            foreach (var w in Widgets)
                FormAppearance.EnsureStates(this, w, StateOf(w), true);
        }

        /// <summary>Gets the "on" state name of a widget: its appearance state other than Off; for radio buttons without states, its /Opt entry or its index.</summary>
        internal string StateOf(PdfNode widget)
        {
            if (FormUtil.Dict(widget.D, "/AP") is PdfDictionary ap)
            {
                foreach (var key in new[] { "/N", "/D" })
                {
                    if (FormUtil.Dict(ap, key) is PdfDictionary states && states.Stream == null)
                    {
                        foreach (var k in states.Elements.Keys)
                        {
                            if (k != "/Off")
                                return k.TrimStart('/');
                        }
                    }
                }
            }

            if (this is not PdfLoadedRadioButtonListField)
                return "Yes";
            int index = Widgets.FindIndex(w => w.Is(widget.Item));
            return FormUtil.Inherited(D, "/Opt") is PdfArray opt && index >= 0 && index < opt.Elements.Count
                ? FormUtil.Str(opt.Elements[index]) ?? index.ToString(FormUtil.Inv) : index.ToString(FormUtil.Inv);
        }
    }

    /// <summary>
    /// A widget of a check box or radio button field.
    /// </summary>
    public abstract class PdfLoadedStateItem : PdfLoadedFieldItem
    {
        internal PdfLoadedStateItem(PdfLoadedField field, PdfNode widget) : base(field, widget)
        {
        }

        internal string OnState => ((PdfLoadedStateField)Field).StateOf(Widget);

        internal bool IsOn => (FormUtil.Str(Widget.D.Elements["/AS"]) ?? "Off") is var s && s != "Off" && s == OnState;

        /// <summary>Gets the export value: the /Opt entry of the widget, else its on-state name.</summary>
        internal string Export
        {
            get
            {
                var opt = FormUtil.Inherited(Field.D, "/Opt") as PdfArray;
                int index = Field.Widgets.FindIndex(w => w.Is(Widget.Item));
                return opt != null && index >= 0 && index < opt.Elements.Count ? FormUtil.Str(opt.Elements[index]) ?? OnState : OnState;
            }
        }
    }

    /// <summary>
    /// A check box field (/FT /Btn, neither radio nor push button).
    /// </summary>
    public class PdfLoadedCheckBoxField : PdfLoadedStateField
    {
        internal PdfLoadedCheckBoxField(PdfLoadedForm form, PdfNode node, string name) : base(form, node, name)
        {
        }

        /// <summary>Gets or sets whether the box is checked (/V and /AS).</summary>
        public bool Checked
        {
            get
            {
                var v = Value;
                if (v != null)
                    return v != "Off";
                return Widgets.Any(w => (FormUtil.Str(w.D.Elements["/AS"]) ?? "Off") != "Off");
            }

            set
            {
                if (value == Checked)
                    return;
                Select(value ? StateOf(Widgets[0]) : null);
            }
        }

        /// <summary>Gets the style of the check mark (/MK /CA).</summary>
        public PdfCheckBoxStyle Style => FormAppearance.StyleOf(Widgets[0]);

        /// <summary>Gets the widgets of the field.</summary>
        public PdfLoadedFieldItemCollection<PdfLoadedCheckBoxItem> Items => new(KidWidgets.Select(w => new PdfLoadedCheckBoxItem(this, w)));

        internal override string[]? ExportValues
        {
            get
            {
                foreach (var w in Widgets)
                {
                    var item = new PdfLoadedCheckBoxItem(this, w);
                    if (item.IsOn)
                        return new[] { item.Export };
                }

                return new[] { Checked ? Value ?? "Off" : "Off" };
            }
        }

        internal override bool ImportText(string[] values)
        {
            string v = values.Length > 0 ? values[0] : "Off";
            if (v == "Off" || v.Length == 0 || v.Equals("false", StringComparison.OrdinalIgnoreCase))
            {
                Select(null);
                return true;
            }

            foreach (var w in Widgets)
            {
                var item = new PdfLoadedCheckBoxItem(this, w);
                if (item.Export == v || item.OnState == v)
                {
                    Select(item.OnState);
                    return true;
                }
            }

            if (v.Equals("true", StringComparison.OrdinalIgnoreCase) || v.Equals("yes", StringComparison.OrdinalIgnoreCase) || v.Equals("on", StringComparison.OrdinalIgnoreCase))
            {
                Checked = true;
                return true;
            }

            return false;
        }
    }

    /// <summary>A widget of a check box field.</summary>
    public class PdfLoadedCheckBoxItem : PdfLoadedStateItem
    {
        internal PdfLoadedCheckBoxItem(PdfLoadedField field, PdfNode widget) : base(field, widget)
        {
        }

        /// <summary>Gets or sets whether this widget is checked.</summary>
        public bool Checked
        {
            get => IsOn;
            set
            {
                if (value == IsOn)
                    return;
                var owner = (PdfLoadedStateField)Field;
                if (value)
                    owner.Select(OnState);
                else if (owner.Widgets.Count(w => new PdfLoadedCheckBoxItem(owner, w).IsOn && !w.Is(Widget.Item)) == 0)
                    owner.Select(null);
                else
                    Widget.D.Elements["/AS"] = FormUtil.Name("Off");
            }
        }

        /// <summary>Gets the export value of the widget.</summary>
        public string ExportValue => Export;
    }

    /// <summary>
    /// A radio button list field (/FT /Btn with the radio flag).
    /// </summary>
    public class PdfLoadedRadioButtonListField : PdfLoadedStateField
    {
        internal PdfLoadedRadioButtonListField(PdfLoadedForm form, PdfNode node, string name) : base(form, node, name)
        {
        }

        /// <summary>Gets the buttons of the list.</summary>
        public PdfLoadedFieldItemCollection<PdfLoadedRadioButtonItem> Items => new(Widgets.Select(w => new PdfLoadedRadioButtonItem(this, w)));

        /// <summary>Gets or sets the index of the selected button (-1 when none).</summary>
        public int SelectedIndex
        {
            get
            {
                var items = Items.ToList();
                int index = items.FindIndex(i => i.IsOn);
                if (index < 0 && Value is string v && v != "Off")
                    index = items.FindIndex(i => i.OnState == v);
                return index;
            }

            set
            {
                var items = Items;
                Select(value >= 0 && value < items.Count ? items[value].OnState : null);
            }
        }

        internal override string[]? ExportValues => new[] { SelectedIndex is int i && i >= 0 ? Items[i].Value : "Off" };

        internal override bool ImportText(string[] values)
        {
            string v = values.Length > 0 ? values[0] : "Off";
            if (v == "Off" || v.Length == 0)
            {
                SelectedIndex = -1;
                return true;
            }

            var items = Items.ToList();
            int index = items.FindIndex(i => i.Value == v);
            if (index < 0)
                index = items.FindIndex(i => i.OnState == v);
            if (index < 0)
                return false;
            SelectedIndex = index;
            return true;
        }
    }

    /// <summary>A button of a radio button list field.</summary>
    public class PdfLoadedRadioButtonItem : PdfLoadedStateItem
    {
        internal PdfLoadedRadioButtonItem(PdfLoadedField field, PdfNode widget) : base(field, widget)
        {
        }

        /// <summary>Gets the export value of the button.</summary>
        public string Value => Export;

        /// <summary>Gets whether the button is selected.</summary>
        public bool Selected => IsOn;
    }

    /// <summary>
    /// An item of the option list (/Opt) of a choice field.
    /// </summary>
    public class PdfLoadedListItem
    {
        internal PdfLoadedListItem(string text, string value)
        {
            Text = text;
            Value = value;
        }

        /// <summary>Gets the text shown.</summary>
        public string Text { get; }

        /// <summary>Gets the export value.</summary>
        public string Value { get; }
    }

    /// <summary>
    /// A list of option items.
    /// </summary>
    public class PdfLoadedListItemCollection : IEnumerable<PdfLoadedListItem>
    {
        private readonly List<PdfLoadedListItem> items;

        internal PdfLoadedListItemCollection(IEnumerable<PdfLoadedListItem> items)
        {
            this.items = items.ToList();
        }

        /// <summary>Gets the number of items.</summary>
        public int Count => items.Count;

        /// <summary>Gets the item at the index.</summary>
        public PdfLoadedListItem this[int index] => items[index];

        /// <inheritdoc/>
        public IEnumerator<PdfLoadedListItem> GetEnumerator() => items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A combo box or list box field (/FT /Ch).
    /// </summary>
    public abstract class PdfLoadedChoiceField : PdfLoadedStyledField
    {
        internal PdfLoadedChoiceField(PdfLoadedForm form, PdfNode node, string name) : base(form, node, name)
        {
        }

        /// <summary>Gets the options of the field (/Opt).</summary>
        public PdfLoadedListItemCollection Values
        {
            get
            {
                var list = new List<PdfLoadedListItem>();
                if (FormUtil.Inherited(D, "/Opt") is PdfArray opt)
                {
                    foreach (var o in opt.Elements)
                    {
                        if (FormUtil.Resolve(o) is PdfArray pair && pair.Elements.Count >= 2)
                            list.Add(new PdfLoadedListItem(FormUtil.Str(pair.Elements[1]) ?? string.Empty, FormUtil.Str(pair.Elements[0]) ?? string.Empty));
                        else if (FormUtil.Str(o) is string s)
                            list.Add(new PdfLoadedListItem(s, s));
                    }
                }

                return new PdfLoadedListItemCollection(list);
            }
        }

        /// <summary>Gets the selected option indices, from /V (else /I).</summary>
        internal int[] Selection
        {
            get
            {
                var values = Values.ToList();
                var v = FormUtil.Inherited(D, "/V");
                var chosen = v is PdfArray a ? a.Elements.Select(FormUtil.Str).ToList() : new List<string?> { FormUtil.Str(v) };
                var result = new List<int>();
                foreach (var c in chosen)
                {
                    int i = c == null ? -1 : values.FindIndex(x => x.Value == c);
                    if (i < 0 && c != null)
                        i = values.FindIndex(x => x.Text == c);
                    if (i >= 0 && !result.Contains(i))
                        result.Add(i);
                }

                if (result.Count == 0 && v == null && FormUtil.Arr(D, "/I") is PdfArray indices)
                    result.AddRange(FormUtil.NumberArray(indices).Select(x => (int)x).Where(x => x >= 0 && x < values.Count));
                return result.ToArray();
            }
        }

        /// <summary>Selects options by text or export value; unknown ones are kept only when the field is editable.</summary>
        internal bool Choose(string[] chosen)
        {
            var values = Values.ToList();
            var exports = new List<string>();
            var indices = new List<int>();
            foreach (var c in chosen)
            {
                int i = values.FindIndex(x => x.Text == c);
                if (i < 0)
                    i = values.FindIndex(x => x.Value == c);
                if (i >= 0)
                {
                    indices.Add(i);
                    exports.Add(values[i].Value);
                }
                else if ((Flags & FlagEdit) != 0)
                    exports.Add(c);
                else
                    return false;
            }

            var v = FormUtil.Inherited(D, "/V");
            var current = v is PdfArray a ? a.Elements.Select(FormUtil.Str).ToList() : new List<string?> { FormUtil.Str(v) };
            if (current.SequenceEqual(exports))
                return true;
            if (exports.Count == 1)
                D.Elements["/V"] = FormUtil.MakeString(exports[0]);
            else
            {
                var arr = new PdfArray(Sharp);
                foreach (var e in exports)
                    arr.Elements.Add(FormUtil.MakeString(e));
                D.Elements["/V"] = arr;
            }

            if (indices.Count > 0)
                D.Elements["/I"] = FormUtil.Numbers(Sharp, indices.OrderBy(x => x).Select(x => (double)x).ToArray());
            else
                D.Elements.Remove("/I");
            UpdateAppearance();
            return true;
        }

        internal override bool ImportText(string[] values) => Choose(values);
    }

    /// <summary>
    /// A combo box field (/FT /Ch with the combo flag).
    /// </summary>
    public class PdfLoadedComboBoxField : PdfLoadedChoiceField
    {
        internal PdfLoadedComboBoxField(PdfLoadedForm form, PdfNode node, string name) : base(form, node, name)
        {
        }

        /// <summary>Gets the index of the selected option (-1 when none).</summary>
        public int SelectedIndex => Selection is { Length: > 0 } s ? s[0] : -1;

        /// <summary>Gets or sets the value (/V) of the field.</summary>
        public string SelectedValue
        {
            get => FormUtil.Str(FormUtil.Inherited(D, "/V")) ?? string.Empty;
            set => Choose(new[] { value });
        }

        /// <summary>Gets the widgets of the field.</summary>
        public PdfLoadedFieldItemCollection<PdfLoadedComboBoxItem> Items => new(KidWidgets.Select(w => new PdfLoadedComboBoxItem(this, w)));

        internal override void UpdateAppearance() => FormAppearance.DrawText(this, SelectedIndex >= 0 ? Values[SelectedIndex].Text : SelectedValue);
    }

    /// <summary>A widget of a combo box field.</summary>
    public class PdfLoadedComboBoxItem : PdfLoadedFieldItem
    {
        internal PdfLoadedComboBoxItem(PdfLoadedField field, PdfNode widget) : base(field, widget)
        {
        }
    }

    /// <summary>
    /// A list box field (/FT /Ch without the combo flag).
    /// </summary>
    public class PdfLoadedListBoxField : PdfLoadedChoiceField
    {
        internal PdfLoadedListBoxField(PdfLoadedForm form, PdfNode node, string name) : base(form, node, name)
        {
        }

        /// <summary>Gets whether several options may be selected.</summary>
        public bool MultiSelect => (Flags & FlagMultiSelect) != 0;

        /// <summary>Gets the indices of the selected options.</summary>
        public int[] SelectedIndex => Selection;

        /// <summary>Gets the selected options.</summary>
        public PdfLoadedListItemCollection SelectedItem
        {
            get
            {
                var values = Values;
                return new PdfLoadedListItemCollection(Selection.Select(i => values[i]));
            }
        }

        /// <summary>Gets or sets the selected values.</summary>
        public string[] SelectedValue
        {
            get => SelectedItem.Select(i => i.Value).ToArray();
            set => Choose(value);
        }

        /// <summary>Gets the widgets of the field.</summary>
        public PdfLoadedListFieldItemCollection Items => new(KidWidgets.Select(w => new PdfLoadedListFieldItem(this, w)));

        internal override string[]? ExportValues => SelectedValue;

        internal override void UpdateAppearance() => FormAppearance.DrawList(this);
    }

    /// <summary>A widget of a list box field.</summary>
    public class PdfLoadedListFieldItem : PdfLoadedFieldItem
    {
        internal PdfLoadedListFieldItem(PdfLoadedField field, PdfNode widget) : base(field, widget)
        {
        }
    }

    /// <summary>The widgets of a list box field.</summary>
    public class PdfLoadedListFieldItemCollection : PdfLoadedFieldItemCollection<PdfLoadedListFieldItem>
    {
        internal PdfLoadedListFieldItemCollection(IEnumerable<PdfLoadedListFieldItem> items) : base(items)
        {
        }
    }

    /// <summary>
    /// A signature field (/FT /Sig).
    /// </summary>
    public class PdfLoadedSignatureField : PdfLoadedStyledField
    {
        internal PdfLoadedSignatureField(PdfLoadedForm form, PdfNode node, string name) : base(form, node, name)
        {
        }

        /// <summary>Gets whether the field holds a signature (/V is a signature dictionary).</summary>
        public bool IsSigned => FormUtil.Inherited(D, "/V") is PdfDictionary;

        /// <summary>Gets the widgets of the field.</summary>
        public PdfLoadedFieldItemCollection<PdfLoadedSignatureItem> Items => new(KidWidgets.Select(w => new PdfLoadedSignatureItem(this, w)));

        internal override string[]? ExportValues => null;
    }

    /// <summary>A widget of a signature field.</summary>
    public class PdfLoadedSignatureItem : PdfLoadedFieldItem
    {
        internal PdfLoadedSignatureItem(PdfLoadedField field, PdfNode widget) : base(field, widget)
        {
        }
    }

    /// <summary>
    /// A push button field (/FT /Btn with the push button flag).
    /// </summary>
    public class PdfLoadedButtonField : PdfLoadedStyledField
    {
        internal PdfLoadedButtonField(PdfLoadedForm form, PdfNode node, string name) : base(form, node, name)
        {
        }

        /// <summary>Gets the caption of the button (/MK /CA).</summary>
        public string Text => FormUtil.Dict(Widgets[0].D, "/MK") is PdfDictionary mk ? FormUtil.Str(mk.Elements["/CA"]) ?? string.Empty : string.Empty;

        /// <summary>Gets the action run when the button is released (/A or /AA /U).</summary>
        public PdfAction? MouseUp => PdfAction.Create(Form.Document, FormUtil.Dict(Widgets[0].D, "/A") ?? Trigger("/U"));

        /// <summary>Gets the action run when the button is pressed (/AA /D).</summary>
        public PdfAction? MouseDown => PdfAction.Create(Form.Document, Trigger("/D"));

        /// <summary>Gets the widgets of the field.</summary>
        public PdfLoadedFieldItemCollection<PdfLoadedButtonItem> Items => new(KidWidgets.Select(w => new PdfLoadedButtonItem(this, w)));

        internal override string[]? ExportValues => null;

        internal override void UpdateAppearance() => FormAppearance.DrawText(this, Text, 1);

        private PdfDictionary? Trigger(string key) => FormUtil.Dict(Widgets[0].D, "/AA") is PdfDictionary aa ? FormUtil.Dict(aa, key) : null;
    }

    /// <summary>A widget of a push button field.</summary>
    public class PdfLoadedButtonItem : PdfLoadedFieldItem
    {
        internal PdfLoadedButtonItem(PdfLoadedField field, PdfNode widget) : base(field, widget)
        {
        }
    }
}
