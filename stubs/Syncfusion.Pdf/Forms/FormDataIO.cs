// Stand-in for Syncfusion.Pdf (PdfLoadedForm.ExportData / ImportData): form data written to and read from XFDF, FDF, JSON and XML, with System.Xml and System.Text.Json.
using System.Text;
using System.Text.Json;
using System.Xml;
using System.Xml.Linq;

namespace Syncfusion.Pdf.Parsing
{
    public partial class PdfLoadedForm
    {
        internal static readonly XNamespace XfdfNs = "http://ns.adobe.com/xfdf/";

        /// <summary>
        /// Writes the values of the fields to the stream in the format.
        /// </summary>
        /// <param name="stream">The destination.</param>
        /// <param name="format">The data format.</param>
        /// <param name="formName">The name of the PDF the data belongs to (the XFDF/FDF file reference); may be empty.</param>
        public void ExportData(Stream stream, DataFormat format, string formName)
        {
            var data = Fields.Where(f => !f.Flatten && f.ExportValues != null).Select(f => (f.Name, Values: f.ExportValues!, IsName: f is PdfLoadedStateField)).ToList();
            switch (format)
            {
                case DataFormat.Xfdf:
                    var fields = new XElement(XfdfNs + "fields");
                    foreach (var (name, values, _) in data)
                    {
                        var parent = fields;
                        foreach (var part in name.Split('.'))
                        {
                            var node = parent.Elements(XfdfNs + "field").FirstOrDefault(e => (string?)e.Attribute("name") == part);
                            if (node == null)
                            {
                                node = new XElement(XfdfNs + "field", new XAttribute("name", part));
                                parent.Add(node);
                            }

                            parent = node;
                        }

                        foreach (var v in values)
                            parent.Add(new XElement(XfdfNs + "value", v));
                    }

                    var root = new XElement(XfdfNs + "xfdf", new XAttribute(XNamespace.Xml + "space", "preserve"));
                    if (!string.IsNullOrEmpty(formName))
                        root.Add(new XElement(XfdfNs + "f", new XAttribute("href", formName)));
                    root.Add(fields);
                    SaveXml(new XDocument(root), stream);
                    break;
                case DataFormat.Fdf:
                    WriteFdf(stream, data, formName);
                    break;
                case DataFormat.Json:
                    using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                    {
                        writer.WriteStartObject();
                        foreach (var (name, values, _) in data)
                        {
                            if (values.Length == 1)
                                writer.WriteString(name, values[0]);
                            else
                            {
                                writer.WriteStartArray(name);
                                foreach (var v in values)
                                    writer.WriteStringValue(v);
                                writer.WriteEndArray();
                            }
                        }

                        writer.WriteEndObject();
                    }

                    break;
                case DataFormat.Xml:
                    var xml = new XElement("Fields");
                    foreach (var (name, values, _) in data)
                    {
                        foreach (var v in values)
                            xml.Add(new XElement(XmlConvert.EncodeLocalName(name), v));
                    }

                    SaveXml(new XDocument(xml), stream);
                    break;
            }
        }

        /// <summary>
        /// Reads field values from the stream and sets them on the fields of the same names.
        /// </summary>
        /// <param name="stream">The source.</param>
        /// <param name="settings">The data format and whether errors are skipped.</param>
        public void ImportData(Stream stream, ImportFormSettings settings)
        {
            if (stream.CanSeek && stream.Position == stream.Length)
                stream.Position = 0;
            var data = settings.DataFormat switch
            {
                DataFormat.Xfdf => ReadXfdf(stream),
                DataFormat.Fdf => ReadFdf(stream),
                DataFormat.Json => ReadJson(stream),
                _ => ReadXml(stream),
            };
            foreach (var (name, values) in data)
            {
                var field = Find(name);
                if (field == null)
                {
                    if (settings.IgnoreErrors)
                        continue;
                    throw new InvalidDataException($"The form has no field named '{name}'.");
                }

                if (field.ExportValues == null)
                    continue;
                if (!field.ImportText(values) && !settings.IgnoreErrors)
                    throw new InvalidDataException($"The value '{string.Join(",", values)}' does not fit the field '{name}'.");
            }
        }

        internal static void SaveXml(XDocument doc, Stream stream)
        {
            using var writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, CloseOutput = false });
            doc.Save(writer);
        }

        private static void WriteFdf(Stream stream, List<(string Name, string[] Values, bool IsName)> data, string formName)
        {
            var roots = new List<FdfField>();
            foreach (var (name, values, isName) in data)
            {
                var level = roots;
                FdfField? node = null;
                foreach (var part in name.Split('.'))
                {
                    node = level.Find(n => n.Part == part);
                    if (node == null)
                    {
                        node = new FdfField(part);
                        level.Add(node);
                    }

                    level = node.Kids;
                }

                node!.Values = values;
                node.IsName = isName;
            }

            var writer = new FdfWriter();
            int root = writer.Reserve();
            string f = string.IsNullOrEmpty(formName) ? string.Empty : "/F " + FdfWriter.String(formName);
            writer.Set(root, $"<</FDF<<{f}/Fields {FdfField.Write(roots)}>>>>");
            writer.Save(stream);
        }


        private static List<(string, string[])> ReadXfdf(Stream stream)
        {
            var doc = XDocument.Load(stream);
            var result = new List<(string, string[])>();
            void Walk(XElement e, string? prefix)
            {
                foreach (var field in e.Elements().Where(x => x.Name.LocalName == "field"))
                {
                    string name = prefix == null ? (string?)field.Attribute("name") ?? string.Empty : prefix + "." + (string?)field.Attribute("name");
                    var values = field.Elements().Where(x => x.Name.LocalName is "value" or "value-richtext").Select(x => x.Value).ToArray();
                    if (values.Length > 0)
                        result.Add((name, values));
                    Walk(field, name);
                }
            }

            foreach (var fields in doc.Descendants().Where(x => x.Name.LocalName == "fields"))
                Walk(fields, null);
            return result;
        }

        private static List<(string, string[])> ReadFdf(Stream stream)
        {
            var reader = FdfReader.Read(stream);
            var result = new List<(string, string[])>();
            void Walk(List<object?> fields, string? prefix)
            {
                foreach (var item in fields)
                {
                    if (reader.Dict(item) is not { } d)
                        continue;
                    string part = reader.Text(d.GetValueOrDefault("T")) ?? string.Empty;
                    string name = prefix == null ? part : prefix + "." + part;
                    var v = reader.R(d.GetValueOrDefault("V"));
                    if (v is List<object?> list)
                        result.Add((name, list.Select(x => reader.Text(x) ?? string.Empty).ToArray()));
                    else if (reader.Text(v) is string s)
                        result.Add((name, new[] { s }));
                    Walk(reader.List(d.GetValueOrDefault("Kids")), name);
                }
            }

            Walk(reader.List(reader.Fdf.GetValueOrDefault("Fields")), null);
            return result;
        }

        private static List<(string, string[])> ReadJson(Stream stream)
        {
            using var doc = JsonDocument.Parse(stream);
            var result = new List<(string, string[])>();
            foreach (var p in doc.RootElement.EnumerateObject())
            {
                string Text(JsonElement e) => e.ValueKind == JsonValueKind.String ? e.GetString() ?? string.Empty : e.ToString();
                result.Add((p.Name, p.Value.ValueKind == JsonValueKind.Array ? p.Value.EnumerateArray().Select(Text).ToArray() : new[] { Text(p.Value) }));
            }

            return result;
        }

        private static List<(string, string[])> ReadXml(Stream stream)
        {
            var doc = XDocument.Load(stream);
            return doc.Root == null ? new List<(string, string[])>()
                : doc.Root.Elements().GroupBy(e => XmlConvert.DecodeName(e.Name.LocalName)).Select(g => (g.Key, g.Select(e => e.Value).ToArray())).ToList();
        }
    }

    /// <summary>A node of the field tree written to an FDF file.</summary>
    internal sealed class FdfField
    {
        internal FdfField(string part)
        {
            Part = part;
        }

        internal string Part { get; }

        internal List<FdfField> Kids { get; } = new();

        internal string[]? Values { get; set; }

        internal bool IsName { get; set; }

        internal static string Write(List<FdfField> level)
        {
            var sb = new StringBuilder("[");
            foreach (var node in level)
            {
                sb.Append("<</T ").Append(FdfWriter.String(node.Part));
                if (node.Values != null)
                    sb.Append("/V ").Append(node.Values.Length == 1 ? (node.IsName ? FdfWriter.EncodeName(node.Values[0]) : FdfWriter.String(node.Values[0])) : "[" + string.Join(" ", node.Values.Select(FdfWriter.String)) + "]");
                if (node.Kids.Count > 0)
                    sb.Append("/Kids ").Append(Write(node.Kids));
                sb.Append(">>");
            }

            return sb.Append(']').ToString();
        }
    }
}
