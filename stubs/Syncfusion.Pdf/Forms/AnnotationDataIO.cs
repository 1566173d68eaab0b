// Stand-in for Syncfusion.Pdf (PdfLoadedDocument.ExportAnnotations / ImportAnnotations): annotations written to and read from XFDF, FDF and JSON, over PDFsharp dictionaries.
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using PdfSharp.Pdf;

namespace Syncfusion.Pdf.Parsing
{
    public partial class PdfLoadedDocument
    {
        /// <summary>
        /// Writes the annotations of every page (not widgets, links or popups on their own) to the stream in the format.
        /// </summary>
        public void ExportAnnotations(Stream stream, AnnotationDataFormat format)
        {
            var doc = SharpDocument;
            var list = new List<(int Page, PdfDictionary Annot)>();
            for (int i = 0; i < doc.PageCount; i++)
            {
                if (FormUtil.Arr(doc.Pages[i], "/Annots") is PdfArray annots)
                {
                    foreach (var a in annots.Elements)
                    {
                        if (FormUtil.Resolve(a) is PdfDictionary d && AnnotRecord.XfdfName(FormUtil.Str(d.Elements["/Subtype"])) is not null)
                            list.Add((i, d));
                    }
                }
            }

            if (format == AnnotationDataFormat.Fdf)
            {
                AnnotRecord.WriteFdf(stream, list);
                return;
            }

            var records = list.Select(x => AnnotRecord.FromPdf(x.Page, x.Annot)).ToList();
            if (format == AnnotationDataFormat.Xfdf)
            {
                var root = new XElement(PdfLoadedForm.XfdfNs + "xfdf", new XAttribute(XNamespace.Xml + "space", "preserve"),
                    new XElement(PdfLoadedForm.XfdfNs + "annots", records.Select(r => r.ToXml())));
                PdfLoadedForm.SaveXml(new XDocument(root), stream);
            }
            else
            {
                var array = new JsonArray(records.Select(r => (JsonNode?)r.ToJson()).ToArray());
                using var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
                array.WriteTo(writer);
            }
        }

        /// <summary>
        /// Reads annotations from the stream (from its start when it is at its end) in the format and adds them to their pages as PDF annotations.
        /// </summary>
        public void ImportAnnotations(Stream stream, AnnotationDataFormat format)
        {
            var doc = SharpDocument;
            if (stream.CanSeek && stream.Position == stream.Length)
                stream.Position = 0;
            if (format == AnnotationDataFormat.Fdf)
            {
                AnnotRecord.ReadFdf(stream, doc);
                return;
            }

            List<AnnotRecord> records;
            if (format == AnnotationDataFormat.Xfdf)
            {
                var xml = XDocument.Load(stream);
                records = xml.Descendants().Where(e => e.Name.LocalName == "annots").SelectMany(e => e.Elements()).Select(AnnotRecord.FromXml).ToList();
            }
            else
            {
                var node = JsonNode.Parse(stream);
                var array = node as JsonArray ?? node?["annotations"] as JsonArray ?? new JsonArray();
                records = array.OfType<JsonObject>().Select(AnnotRecord.FromJson).ToList();
            }

            var byName = new Dictionary<string, PdfDictionary>();
            var created = new List<(AnnotRecord Record, PdfDictionary Annot)>();
            foreach (var r in records)
            {
                if (r.Page < 0 || r.Page >= doc.PageCount || AnnotRecord.SubtypeOf(r.Type) == null)
                    continue;
                var annot = r.ToPdf(doc, doc.Pages[r.Page]);
                created.Add((r, annot));
                if (r.Attrs.TryGetValue("name", out var nm))
                    byName[nm] = annot;
            }

            foreach (var (r, annot) in created)
            {
                if (r.Attrs.TryGetValue("inreplyto", out var irt) && byName.TryGetValue(irt, out var target))
                    annot.Elements["/IRT"] = target.Reference;
            }
        }
    }

    /// <summary>
    /// One annotation as XFDF names it: element type, attributes and child data; converted to and from PDF, XFDF and JSON.
    /// </summary>
    internal sealed class AnnotRecord
    {
        private static readonly string[] Types =
        {
            "Text", "FreeText", "Line", "Square", "Circle", "Polygon", "PolyLine", "Highlight", "Underline", "StrikeOut", "Squiggly",
            "Stamp", "Ink", "Caret", "FileAttachment", "Sound", "Redact",
        };

        private static readonly string[] FlagNames = { "invisible", "hidden", "print", "nozoom", "norotate", "noview", "readonly", "locked", "togglenoview", "lockedcontents" };

        private static readonly (string Attr, string Key, char Kind)[] Simple =
        {
            ("color", "/C", 'c'), ("interior-color", "/IC", 'c'), ("opacity", "/CA", 'n'), ("name", "/NM", 's'), ("title", "/T", 's'),
            ("subject", "/Subj", 's'), ("date", "/M", 's'), ("creationdate", "/CreationDate", 's'), ("icon", "/Name", 'm'),
            ("coords", "/QuadPoints", 'a'), ("intent", "/IT", 'm'), ("rotation", "/Rotate", 'n'), ("fringe", "/RD", 'a'),
            ("callout", "/CL", 'a'), ("state", "/State", 's'), ("statemodel", "/StateModel", 's'), ("leaderLength", "/LL", 'n'),
            ("leaderExtend", "/LLE", 'n'), ("caption", "/Cap", 'b'), ("replyType", "/RT", 'm'),
        };

        private static readonly HashSet<string> Handled = new()
        {
            "/Type", "/Subtype", "/Rect", "/P", "/Parent", "/Popup", "/IRT", "/AP", "/AS", "/F", "/BS", "/BE", "/Border", "/L", "/LE",
            "/Q", "/InkList", "/Vertices", "/Contents", "/RC", "/DA", "/DS", "/MK", "/Page",
        };

        internal string Type { get; set; } = string.Empty;

        internal int Page { get; set; }

        internal Dictionary<string, string> Attrs { get; } = new();

        internal Dictionary<string, string> Children { get; } = new();

        internal List<string> Ink { get; } = new();

        internal Dictionary<string, string>? Popup { get; set; }

        internal static string? XfdfName(string? subtype) => Types.Contains(subtype) ? subtype!.ToLowerInvariant() : null;

        internal static string? SubtypeOf(string type) => Types.FirstOrDefault(t => t.Equals(type, StringComparison.OrdinalIgnoreCase));

        #region PDF

        internal static AnnotRecord FromPdf(int page, PdfDictionary a)
        {
            var r = new AnnotRecord { Type = XfdfName(FormUtil.Str(a.Elements["/Subtype"]))!, Page = page };
            r.Attrs["page"] = page.ToString(FormUtil.Inv);
            r.Attrs["rect"] = FormUtil.JoinNumbers(FormUtil.Rect(a));
            int flags = FormUtil.Int(a.Elements["/F"]);
            if (flags != 0)
                r.Attrs["flags"] = string.Join(",", FlagNames.Where((n, i) => (flags & (1 << i)) != 0));
            foreach (var (attr, key, kind) in Simple)
            {
                var v = FormUtil.Get(a, key);
                if (v == null)
                    continue;
                string? text = kind switch
                {
                    'c' => FormUtil.HexColor(FormUtil.NumberArray(v)),
                    'a' => FormUtil.JoinNumbers(FormUtil.NumberArray(v)),
                    'b' => v is PdfBoolean b ? (b.Value ? "yes" : "no") : null,
                    _ => FormUtil.Str(v),
                };
                if (!string.IsNullOrEmpty(text))
                    r.Attrs[attr] = text;
            }

            if (FormUtil.Dict(a, "/BS") is PdfDictionary bs)
            {
                if (FormUtil.Num(bs.Elements["/W"]) is double w)
                    r.Attrs["width"] = FormUtil.Fmt(w);
                if (FormUtil.Str(bs.Elements["/S"]) is string s)
                    r.Attrs["style"] = s switch { "D" => "dash", "B" => "bevelled", "I" => "inset", "U" => "underline", _ => "solid" };
                if (FormUtil.Arr(bs, "/D") is PdfArray dashes)
                    r.Attrs["dashes"] = FormUtil.JoinNumbers(FormUtil.NumberArray(dashes));
            }
            else if (FormUtil.Arr(a, "/Border") is PdfArray border && border.Elements.Count >= 3)
                r.Attrs["width"] = FormUtil.Fmt(FormUtil.Num(border.Elements[2]) ?? 1);

            if (FormUtil.Dict(a, "/BE") is PdfDictionary be && FormUtil.Str(be.Elements["/S"]) == "C")
            {
                r.Attrs["style"] = "cloudy";
                r.Attrs["intensity"] = FormUtil.Fmt(FormUtil.Num(be.Elements["/I"]) ?? 0);
            }

            var line = FormUtil.NumberArray(a.Elements["/L"]);
            if (line.Length == 4)
            {
                r.Attrs["start"] = FormUtil.JoinNumbers(line.Take(2));
                r.Attrs["end"] = FormUtil.JoinNumbers(line.Skip(2));
            }

            if (FormUtil.Arr(a, "/LE") is PdfArray le)
            {
                r.Attrs["head"] = FormUtil.Str(le.Elements.Count > 0 ? le.Elements[0] : null) ?? "None";
                r.Attrs["tail"] = FormUtil.Str(le.Elements.Count > 1 ? le.Elements[1] : null) ?? "None";
            }

            if (FormUtil.Get(a, "/Q") is PdfItem q)
                r.Attrs["justification"] = FormUtil.Int(q) switch { 1 => "centered", 2 => "right", _ => "left" };
            if (FormUtil.Dict(a, "/IRT") is PdfDictionary irt && FormUtil.Str(irt.Elements["/NM"]) is string irtName)
                r.Attrs["inreplyto"] = irtName;
            foreach (var key in a.Elements.Keys)
            {
                if (Handled.Contains(key) || Simple.Any(x => x.Key == key))
                    continue;
                string? custom = FormUtil.Get(a, key) switch
                {
                    PdfName or PdfNameObject => "/" + FormUtil.Str(a.Elements[key]),
                    PdfString or PdfStringObject or PdfBoolean => FormUtil.Str(a.Elements[key]),
                    var v => FormUtil.Num(v) is double n ? FormUtil.Fmt(n) : null,
                };
                if (custom != null)
                    r.Attrs[key.TrimStart('/')] = custom;
            }

            foreach (var (child, key) in new[] { ("contents", "/Contents"), ("contents-richtext", "/RC"), ("defaultappearance", "/DA"), ("defaultstyle", "/DS") })
            {
                if (FormUtil.Str(FormUtil.Get(a, key)) is string s)
                    r.Children[child] = s;
            }

            if (FormUtil.Get(a, "/Vertices") is PdfArray vertices)
                r.Children["vertices"] = Pairs(FormUtil.NumberArray(vertices));
            if (FormUtil.Arr(a, "/InkList") is PdfArray ink)
            {
                foreach (var path in ink.Elements)
                    r.Ink.Add(Pairs(FormUtil.NumberArray(path)));
            }

            if (FormUtil.Dict(a, "/Popup") is PdfDictionary popup)
            {
                r.Popup = new Dictionary<string, string> { ["rect"] = FormUtil.JoinNumbers(FormUtil.Rect(popup)) };
                r.Popup["open"] = FormUtil.Get(popup, "/Open") is PdfBoolean { Value: true } ? "yes" : "no";
            }

            if (r.Type == "stamp" && FormUtil.Dict(a, "/AP") is PdfDictionary ap && FormUtil.Get(ap, "/N") is PdfDictionary)
            {
                var writer = new FdfWriter();
                int root = writer.Reserve();
                writer.Set(root, "<</FDF<</AP " + writer.Item(ap) + ">>>>");
                var ms = new MemoryStream();
                writer.Save(ms);
                r.Children["appearance"] = Convert.ToBase64String(ms.ToArray());
            }

            return r;
        }

        internal PdfDictionary ToPdf(PdfDocument doc, PdfPage page)
        {
            var a = new PdfDictionary(doc);
            a.Elements["/Type"] = FormUtil.Name("Annot");
            a.Elements["/Subtype"] = FormUtil.Name(SubtypeOf(Type)!);
            a.Elements["/Rect"] = FormUtil.Numbers(doc, FormUtil.ParseNumbers(Attrs.GetValueOrDefault("rect")).Concat(new double[4]).Take(4).ToArray());
            a.Elements["/P"] = page.Reference;
            if (Attrs.TryGetValue("flags", out var flags))
            {
                var set = flags.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                a.Elements["/F"] = new PdfInteger(FlagNames.Select((n, i) => set.Contains(n) ? 1 << i : 0).Sum());
            }

            foreach (var (attr, key, kind) in Simple)
            {
                if (!Attrs.TryGetValue(attr, out var text))
                    continue;
                PdfItem? item = kind switch
                {
                    'c' => FormUtil.ParseHexColor(text) is double[] c ? FormUtil.Numbers(doc, c) : null,
                    'a' => FormUtil.Numbers(doc, FormUtil.ParseNumbers(text)),
                    'n' => new PdfReal(FormUtil.ParseNumbers(text).FirstOrDefault()),
                    'm' => FormUtil.Name(text),
                    'b' => new PdfBoolean(text == "yes" || text == "true"),
                    _ => FormUtil.MakeString(text),
                };
                if (item != null)
                    a.Elements[key] = item;
            }

            if (Attrs.ContainsKey("width") || Attrs.ContainsKey("style") || Attrs.ContainsKey("dashes"))
            {
                var bs = new PdfDictionary(doc);
                bs.Elements["/W"] = new PdfReal(FormUtil.ParseNumbers(Attrs.GetValueOrDefault("width") ?? "1").FirstOrDefault());
                string style = Attrs.GetValueOrDefault("style") ?? "solid";
                bs.Elements["/S"] = FormUtil.Name(style switch { "dash" => "D", "bevelled" => "B", "inset" => "I", "underline" => "U", _ => "S" });
                if (Attrs.TryGetValue("dashes", out var dashes))
                    bs.Elements["/D"] = FormUtil.Numbers(doc, FormUtil.ParseNumbers(dashes));
                a.Elements["/BS"] = bs;
                if (style == "cloudy")
                {
                    var be = new PdfDictionary(doc);
                    be.Elements["/S"] = FormUtil.Name("C");
                    be.Elements["/I"] = new PdfReal(FormUtil.ParseNumbers(Attrs.GetValueOrDefault("intensity") ?? "1").FirstOrDefault());
                    a.Elements["/BE"] = be;
                }
            }

            if (Attrs.TryGetValue("start", out var start) && Attrs.TryGetValue("end", out var end))
                a.Elements["/L"] = FormUtil.Numbers(doc, FormUtil.ParseNumbers(start + "," + end));
            if (Attrs.ContainsKey("head") || Attrs.ContainsKey("tail"))
                a.Elements["/LE"] = new PdfArray(doc, FormUtil.Name(Attrs.GetValueOrDefault("head") ?? "None"), FormUtil.Name(Attrs.GetValueOrDefault("tail") ?? "None"));
            if (Attrs.TryGetValue("justification", out var q))
                a.Elements["/Q"] = new PdfInteger(q == "centered" ? 1 : q == "right" ? 2 : 0);
            foreach (var (attr, text) in Attrs)
            {
                if (attr.Length == 0 || !char.IsUpper(attr[0]) || Handled.Contains("/" + attr))
                    continue;
                a.Elements["/" + attr] = text.StartsWith('/') ? FormUtil.Name(text)
                    : text is "true" or "false" ? new PdfBoolean(text == "true")
                    : double.TryParse(text, System.Globalization.NumberStyles.Float, FormUtil.Inv, out var n) ? new PdfReal(n)
                    : FormUtil.MakeString(text);
            }
            foreach (var (child, key) in new[] { ("contents", "/Contents"), ("contents-richtext", "/RC"), ("defaultappearance", "/DA"), ("defaultstyle", "/DS") })
            {
                if (Children.TryGetValue(child, out var s))
                    a.Elements[key] = FormUtil.MakeString(s);
            }

            if (Children.TryGetValue("vertices", out var vertices))
                a.Elements["/Vertices"] = FormUtil.Numbers(doc, FormUtil.ParseNumbers(vertices));
            if (Ink.Count > 0)
                a.Elements["/InkList"] = new PdfArray(doc, Ink.Select(g => (PdfItem)FormUtil.Numbers(doc, FormUtil.ParseNumbers(g))).ToArray());
            if (Children.TryGetValue("appearance", out var appearance))
            {
                var reader = FdfReader.Read(new MemoryStream(Convert.FromBase64String(appearance)));
                if (reader.Fdf.TryGetValue("AP", out var ap))
                    a.Elements["/AP"] = reader.ToPdf(doc, ap);
            }

            doc.Internals.AddObject(a);
            FormUtil.AddAnnot(page, a);
            if (Popup != null)
            {
                var p = new PdfDictionary(doc);
                p.Elements["/Type"] = FormUtil.Name("Annot");
                p.Elements["/Subtype"] = FormUtil.Name("Popup");
                p.Elements["/Rect"] = FormUtil.Numbers(doc, FormUtil.ParseNumbers(Popup.GetValueOrDefault("rect")).Concat(new double[4]).Take(4).ToArray());
                p.Elements["/Open"] = new PdfBoolean(Popup.GetValueOrDefault("open") == "yes");
                p.Elements["/Parent"] = a.Reference;
                p.Elements["/P"] = page.Reference;
                doc.Internals.AddObject(p);
                FormUtil.AddAnnot(page, p);
                a.Elements["/Popup"] = p.Reference;
            }

            return a;
        }

        private static string Pairs(double[] v) => string.Join(";", Enumerable.Range(0, v.Length / 2).Select(i => FormUtil.Fmt(v[2 * i]) + "," + FormUtil.Fmt(v[2 * i + 1])));

        #endregion

        #region XFDF and JSON

        internal XElement ToXml()
        {
            var ns = PdfLoadedForm.XfdfNs;
            var e = new XElement(ns + Type, Attrs.Select(kv => new XAttribute(kv.Key, kv.Value)));
            foreach (var (name, value) in Children)
            {
                if (name == "contents-richtext" && TryParseXml(value) is XElement body)
                    e.Add(new XElement(ns + name, body));
                else if (name != "vertices")
                    e.Add(new XElement(ns + name, value));
            }

            if (Children.TryGetValue("vertices", out var vertices))
                e.Add(new XElement(ns + "vertices", vertices));
            if (Ink.Count > 0)
                e.Add(new XElement(ns + "inklist", Ink.Select(g => new XElement(ns + "gesture", g))));
            if (Popup != null)
                e.Add(new XElement(ns + "popup", Popup.Select(kv => new XAttribute(kv.Key, kv.Value))));
            return e;
        }

        internal static AnnotRecord FromXml(XElement e)
        {
            var r = new AnnotRecord { Type = e.Name.LocalName };
            foreach (var attr in e.Attributes().Where(x => !x.IsNamespaceDeclaration))
                r.Attrs[attr.Name.LocalName] = attr.Value;
            r.Page = int.TryParse(r.Attrs.GetValueOrDefault("page"), out var page) ? page : -1;
            foreach (var child in e.Elements())
            {
                switch (child.Name.LocalName)
                {
                    case "inklist":
                        r.Ink.AddRange(child.Elements().Select(g => g.Value));
                        break;
                    case "popup":
                        r.Popup = child.Attributes().ToDictionary(x => x.Name.LocalName, x => x.Value);
                        break;
                    default:
                        r.Children[child.Name.LocalName] = child.HasElements ? string.Concat(child.Nodes()) : child.Value;
                        break;
                }
            }

            return r;
        }

        internal JsonObject ToJson()
        {
            var o = new JsonObject { ["type"] = Type, ["page"] = Page };
            foreach (var (k, v) in Attrs)
            {
                if (k == "page")
                    continue;
                o[k] = k is "rect" or "coords" or "fringe" or "callout" ? Array(FormUtil.ParseNumbers(v)) : v;
            }

            foreach (var (k, v) in Children)
                o[k] = k == "vertices" ? Array(FormUtil.ParseNumbers(v)) : v;
            if (Ink.Count > 0)
                o["inklist"] = new JsonArray(Ink.Select(g => (JsonNode?)Array(FormUtil.ParseNumbers(g))).ToArray());
            if (Popup != null)
                o["popup"] = new JsonObject(Popup.Select(kv => new KeyValuePair<string, JsonNode?>(kv.Key, kv.Key == "rect" ? Array(FormUtil.ParseNumbers(kv.Value)) : kv.Value)));
            return o;
        }

        internal static AnnotRecord FromJson(JsonObject o)
        {
            static string Text(JsonNode? n) => n is JsonArray a ? FormUtil.JoinNumbers(a.Select(x => x?.GetValue<double>() ?? 0)) : n?.ToString() ?? string.Empty;
            var r = new AnnotRecord { Type = o["type"]?.ToString() ?? string.Empty, Page = o["page"] is JsonValue p && p.TryGetValue(out int page) ? page : -1 };
            foreach (var (k, v) in o)
            {
                switch (k)
                {
                    case "type":
                    case "page":
                        break;
                    case "contents" or "contents-richtext" or "defaultappearance" or "defaultstyle" or "appearance":
                        r.Children[k] = Text(v);
                        break;
                    case "vertices":
                        r.Children[k] = Pairs(FormUtil.ParseNumbers(Text(v)));
                        break;
                    case "inklist":
                        if (v is JsonArray ink)
                            r.Ink.AddRange(ink.Select(g => Pairs(FormUtil.ParseNumbers(Text(g)))));
                        break;
                    case "popup":
                        if (v is JsonObject popup)
                            r.Popup = popup.ToDictionary(x => x.Key, x => Text(x.Value));
                        break;
                    default:
                        r.Attrs[k] = Text(v);
                        break;
                }
            }

            return r;
        }

        private static XElement? TryParseXml(string text)
        {
            try
            {
                return text.TrimStart().StartsWith('<') ? XElement.Parse(text) : null;
            }
            catch (System.Xml.XmlException)
            {
                return null;
            }
        }

        private static JsonArray Array(double[] values) => new(values.Select(v => (JsonNode?)JsonValue.Create(Math.Round(v, 3))).ToArray());

        #endregion

        #region FDF

        private static readonly HashSet<string> FdfSkip = new() { "/P", "/Parent", "/Popup", "/IRT" };

        internal static void WriteFdf(Stream stream, List<(int Page, PdfDictionary Annot)> annots)
        {
            var writer = new FdfWriter();
            int root = writer.Reserve();
            var refs = new List<string>();
            foreach (var (page, a) in annots)
            {
                int number = writer.Reserve();
                refs.Add(number + " 0 R");
                var body = new StringBuilder(writer.Item(a, FdfSkip));
                body.Length -= 2;
                body.Append("/Page ").Append(page);
                if (FormUtil.Dict(a, "/Popup") is PdfDictionary popup)
                {
                    int p = writer.Reserve();
                    var pb = new StringBuilder(writer.Item(popup, FdfSkip));
                    pb.Length -= 2;
                    writer.Set(p, pb.Append("/Page ").Append(page).Append("/Parent ").Append(number).Append(" 0 R>>").ToString());
                    body.Append("/Popup ").Append(p).Append(" 0 R");
                }

                writer.Set(number, body.Append(">>").ToString());
            }

            writer.Set(root, "<</FDF<</Annots[" + string.Join(" ", refs) + "]>>>>");
            writer.Save(stream);
        }

        internal static void ReadFdf(Stream stream, PdfDocument doc)
        {
            var reader = FdfReader.Read(stream);
            foreach (var item in reader.List(reader.Fdf.GetValueOrDefault("Annots")))
            {
                if (reader.Dict(item) is not { } d || XfdfName(reader.Text(d.GetValueOrDefault("Subtype"))) == null)
                    continue;
                int index = (int)reader.Number(d.GetValueOrDefault("Page"), -1);
                if (index < 0 || index >= doc.PageCount)
                    continue;
                var page = doc.Pages[index];
                var a = FromFdf(reader, doc, d, page);
                if (reader.Dict(d.GetValueOrDefault("Popup")) is { } pd)
                {
                    var p = FromFdf(reader, doc, pd, page);
                    p.Elements["/Parent"] = a.Reference;
                    a.Elements["/Popup"] = p.Reference;
                }
            }
        }

        private static PdfDictionary FromFdf(FdfReader reader, PdfDocument doc, Dictionary<string, object?> d, PdfPage page)
        {
            var a = new PdfDictionary(doc);
            foreach (var (k, v) in d)
            {
                if (k is not ("Page" or "Popup" or "Parent" or "P" or "IRT"))
                    a.Elements["/" + k] = reader.ToPdf(doc, v);
            }

            a.Elements["/P"] = page.Reference;
            doc.Internals.AddObject(a);
            FormUtil.AddAnnot(page, a);
            return a;
        }

        #endregion
    }
}
