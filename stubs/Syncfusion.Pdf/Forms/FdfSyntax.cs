// Stand-in for Syncfusion.Pdf (FDF files for form data and annotation import/export): writes and parses the PDF object syntax of FDF, over PDFsharp objects.
using System.Globalization;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace Syncfusion.Pdf.Parsing
{
    /// <summary>A name read from an FDF file (without the slash).</summary>
    internal sealed record FdfName(string Value);

    /// <summary>An indirect reference read from an FDF file.</summary>
    internal sealed record FdfRef(int Number);

    /// <summary>A stream read from an FDF file: its dictionary and its (still encoded) bytes.</summary>
    internal sealed record FdfStream(Dictionary<string, object?> Dictionary, byte[] Data);

    /// <summary>
    /// Writes an FDF file: a catalog object holding /FDF, the indirect objects it refers to, and a trailer.
    /// </summary>
    internal sealed class FdfWriter
    {
        private readonly List<byte[]> objects = new();
        private readonly Dictionary<PdfDictionary, int> written = new();

        /// <summary>Reserves an object number, filled later by <see cref="Set"/>.</summary>
        internal int Reserve()
        {
            objects.Add(Array.Empty<byte>());
            return objects.Count;
        }

        internal void Set(int number, string body) => objects[number - 1] = Encoding.Latin1.GetBytes(body);

        /// <summary>Writes the file with object 1 as the root.</summary>
        internal void Save(Stream output)
        {
            var ms = new MemoryStream();
            void W(string s) => ms.Write(Encoding.Latin1.GetBytes(s));
            W("%FDF-1.2\n%\u00e2\u00e3\u00cf\u00d3\n");
            for (int i = 0; i < objects.Count; i++)
            {
                W($"{i + 1} 0 obj\n");
                ms.Write(objects[i]);
                W("\nendobj\n");
            }

            W("trailer\n<</Root 1 0 R>>\n%%EOF\n");
            ms.Position = 0;
            ms.CopyTo(output);
        }

        /// <summary>Serialises a PDFsharp item; streams become indirect objects, other dictionaries are written inline.</summary>
        internal string Item(PdfItem? item, ISet<string>? skipKeys = null, int depth = 0)
        {
            var r = item as PdfReference;
            item = FormUtil.Resolve(item);
            switch (item)
            {
                case null:
                case PdfNull:
                    return "null";
                case PdfDictionary d when d.Stream != null:
                    return StreamObject(d) + " 0 R";
                case PdfDictionary d:
                    if (depth > 24 || (r != null && depth > 0 && FormUtil.Str(d.Elements["/Type"]) is "Page" or "Pages" or "Catalog"))
                        return "null";
                    var sb = new StringBuilder("<<");
                    foreach (var key in d.Elements.Keys)
                    {
                        if (skipKeys != null && skipKeys.Contains(key))
                            continue;
                        sb.Append(EncodeName(key)).Append(' ').Append(Item(d.Elements[key], null, depth + 1));
                    }

                    return sb.Append(">>").ToString();
                case PdfArray a:
                    return "[" + string.Join(" ", a.Elements.Select(e => Item(e, null, depth + 1))) + "]";
                case PdfRectangle rect:
                    return "[" + FormUtil.JoinNumbers(new[] { rect.X1, rect.Y1, rect.X2, rect.Y2 }, " ") + "]";
                case PdfName n:
                    return EncodeName(n.Value);
                case PdfString s:
                    return String(s.Value);
                case PdfBoolean b:
                    return b.Value ? "true" : "false";
                default:
                    return FormUtil.Num(item) is double v ? FormUtil.Fmt(v) : "null";
            }
        }

        private int StreamObject(PdfDictionary d)
        {
            if (written.TryGetValue(d, out int number))
                return number;
            number = Reserve();
            written[d] = number;
            var data = d.Stream!.Value ?? Array.Empty<byte>();
            var head = new StringBuilder("<<");
            foreach (var key in d.Elements.Keys)
            {
                if (key != "/Length")
                    head.Append(EncodeName(key)).Append(' ').Append(Item(d.Elements[key], null, 1));
            }

            head.Append("/Length ").Append(data.Length.ToString(CultureInfo.InvariantCulture)).Append(">>\nstream\n");
            var body = new MemoryStream();
            body.Write(Encoding.Latin1.GetBytes(head.ToString()));
            body.Write(data);
            body.Write(Encoding.Latin1.GetBytes("\nendstream"));
            objects[number - 1] = body.ToArray();
            return number;
        }

        internal static string EncodeName(string name)
        {
            var sb = new StringBuilder("/");
            foreach (byte b in Encoding.UTF8.GetBytes(name.TrimStart('/')))
            {
                if (b < 33 || b > 126 || "#()<>[]{}/%".IndexOf((char)b) >= 0)
                    sb.Append('#').Append(b.ToString("X2"));
                else
                    sb.Append((char)b);
            }

            return sb.ToString();
        }

        internal static string String(string text)
        {
            if (text.Any(c => c > 126))
                return "<FEFF" + Convert.ToHexString(Encoding.BigEndianUnicode.GetBytes(text)) + ">";
            var sb = new StringBuilder("(");
            foreach (char c in text)
            {
                switch (c)
                {
                    case '(' or ')' or '\\':
                        sb.Append('\\').Append(c);
                        break;
                    case '\n':
                        sb.Append("\\n");
                        break;
                    case '\r':
                        sb.Append("\\r");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }

            return sb.Append(')').ToString();
        }
    }

    /// <summary>
    /// Parses the objects of an FDF file.
    /// </summary>
    internal sealed class FdfReader
    {
        private readonly byte[] data;
        private readonly Dictionary<int, object?> objects = new();
        private int pos;

        private FdfReader(byte[] data)
        {
            this.data = data;
        }

        /// <summary>Gets the /FDF dictionary of the catalog.</summary>
        internal Dictionary<string, object?> Fdf { get; private set; } = new();

        internal static FdfReader Read(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            var reader = new FdfReader(ms.ToArray());
            if (!Encoding.Latin1.GetString(reader.data, 0, Math.Min(1024, reader.data.Length)).Contains("%FDF-"))
                throw new InvalidDataException("The data is not an FDF file.");
            reader.Parse();
            return reader;
        }

        /// <summary>Follows indirect references.</summary>
        internal object? R(object? o)
        {
            for (int i = 0; o is FdfRef r && i < 32; i++)
                o = objects.TryGetValue(r.Number, out var v) ? v : null;
            return o;
        }

        internal Dictionary<string, object?>? Dict(object? o) => R(o) switch
        {
            Dictionary<string, object?> d => d,
            FdfStream s => s.Dictionary,
            _ => null,
        };

        internal List<object?> List(object? o) => R(o) as List<object?> ?? new List<object?>();

        internal string? Text(object? o) => R(o) switch
        {
            string s => s,
            FdfName n => n.Value,
            double d => FormUtil.Fmt(d),
            bool b => b ? "true" : "false",
            _ => null,
        };

        internal double Number(object? o, double fallback = 0) => R(o) is double d ? d : fallback;

        /// <summary>Turns a parsed object into a PDFsharp object of the document (streams become indirect objects).</summary>
        internal PdfItem ToPdf(PdfDocument doc, object? o, int depth = 0)
        {
            o = R(o);
            switch (o)
            {
                case Dictionary<string, object?> d when depth < 24:
                    var dict = new PdfDictionary(doc);
                    foreach (var (k, v) in d)
                        dict.Elements["/" + k] = ToPdf(doc, v, depth + 1);
                    return dict;
                case FdfStream s when depth < 24:
                    var sd = new PdfDictionary(doc);
                    foreach (var (k, v) in s.Dictionary)
                    {
                        if (k != "Length")
                            sd.Elements["/" + k] = ToPdf(doc, v, depth + 1);
                    }

                    sd.CreateStream(s.Data);
                    doc.Internals.AddObject(sd);
                    return sd.Reference!;
                case List<object?> l:
                    var arr = new PdfArray(doc);
                    foreach (var v in l)
                        arr.Elements.Add(ToPdf(doc, v, depth + 1));
                    return arr;
                case string s:
                    return FormUtil.MakeString(s);
                case FdfName n:
                    return FormUtil.Name(n.Value);
                case bool b:
                    return new PdfBoolean(b);
                case double v:
                    return v == Math.Floor(v) && Math.Abs(v) < int.MaxValue ? new PdfInteger((int)v) : new PdfReal(v);
                default:
                    return PdfNull.Value;
            }
        }

        private void Parse()
        {
            while (true)
            {
                SkipSpace();
                if (pos >= data.Length)
                    break;
                int start = pos;
                if (char.IsDigit((char)data[pos]))
                {
                    var a = Token();
                    SkipSpace();
                    var b = Token();
                    SkipSpace();
                    if (Token() == "obj" && int.TryParse(a, out int number) && int.TryParse(b, out _))
                    {
                        objects[number] = Value();
                        SkipSpace();
                        if (Peek("endobj"))
                            pos += 6;
                        continue;
                    }

                    pos = start + 1;
                    continue;
                }

                if (Peek("trailer"))
                {
                    pos += 7;
                    SkipSpace();
                    if (Value() is Dictionary<string, object?> trailer && Dict(trailer.GetValueOrDefault("Root")) is { } root)
                        Fdf = Dict(root.GetValueOrDefault("FDF")) ?? new();
                    continue;
                }

                pos++;
            }

            if (Fdf.Count == 0 && Dict(objects.GetValueOrDefault(1)) is { } first)
                Fdf = Dict(first.GetValueOrDefault("FDF")) ?? new();
        }

        private object? Value()
        {
            SkipSpace();
            if (pos >= data.Length)
                return null;
            char c = (char)data[pos];
            if (c == '<' && pos + 1 < data.Length && data[pos + 1] == '<')
            {
                pos += 2;
                var d = new Dictionary<string, object?>();
                while (true)
                {
                    SkipSpace();
                    if (pos >= data.Length || (data[pos] == '>' && pos + 1 < data.Length && data[pos + 1] == '>'))
                        break;
                    if (Value() is not FdfName key)
                    {
                        pos++;
                        continue;
                    }

                    d[key.Value] = Value();
                }

                pos += 2;
                SkipSpace();
                if (Peek("stream"))
                {
                    pos += 6;
                    if (pos < data.Length && data[pos] == '\r')
                        pos++;
                    if (pos < data.Length && data[pos] == '\n')
                        pos++;
                    int length = d.GetValueOrDefault("Length") is double len ? (int)len : R(d.GetValueOrDefault("Length")) is double l2 ? (int)l2 : -1;
                    if (length < 0 || pos + length > data.Length)
                        length = IndexOf("endstream", pos) - pos;
                    var bytes = data.AsSpan(pos, Math.Max(0, length)).ToArray();
                    pos = IndexOf("endstream", pos + Math.Max(0, length)) + 9;
                    return new FdfStream(d, bytes);
                }

                return d;
            }

            switch (c)
            {
                case '[':
                    pos++;
                    var list = new List<object?>();
                    while (true)
                    {
                        SkipSpace();
                        if (pos >= data.Length || data[pos] == ']')
                            break;
                        list.Add(Value());
                    }

                    pos++;
                    return list;
                case '(':
                    return DecodeText(LiteralBytes());
                case '<':
                    return DecodeText(HexBytes());
                case '/':
                    pos++;
                    return new FdfName(DecodeName(Token()));
            }

            string t = Token();
            if (t.Length == 0)
            {
                pos++;
                return null;
            }

            switch (t)
            {
                case "true":
                    return true;
                case "false":
                    return false;
                case "null":
                    return null;
            }

            if (double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out double n))
            {
                int save = pos;
                SkipSpace();
                var gen = Token();
                SkipSpace();
                if (int.TryParse(gen, out _) && Token() == "R" && n == Math.Floor(n))
                    return new FdfRef((int)n);
                pos = save;
                return n;
            }

            return null;
        }

        private byte[] LiteralBytes()
        {
            pos++;
            var bytes = new List<byte>();
            int depth = 1;
            while (pos < data.Length)
            {
                byte b = data[pos++];
                if (b == '\\' && pos < data.Length)
                {
                    byte e = data[pos++];
                    switch ((char)e)
                    {
                        case 'n': bytes.Add(10); break;
                        case 'r': bytes.Add(13); break;
                        case 't': bytes.Add(9); break;
                        case 'b': bytes.Add(8); break;
                        case 'f': bytes.Add(12); break;
                        case '\r':
                            if (pos < data.Length && data[pos] == '\n')
                                pos++;
                            break;
                        case '\n': break;
                        default:
                            if (e >= '0' && e <= '7')
                            {
                                int v = e - '0';
                                for (int k = 0; k < 2 && pos < data.Length && data[pos] >= '0' && data[pos] <= '7'; k++)
                                    v = v * 8 + (data[pos++] - '0');
                                bytes.Add((byte)v);
                            }
                            else
                                bytes.Add(e);
                            break;
                    }

                    continue;
                }

                if (b == '(')
                    depth++;
                else if (b == ')' && --depth == 0)
                    break;
                bytes.Add(b);
            }

            return bytes.ToArray();
        }

        private byte[] HexBytes()
        {
            pos++;
            var hex = new StringBuilder();
            while (pos < data.Length && data[pos] != '>')
            {
                char ch = (char)data[pos++];
                if (Uri.IsHexDigit(ch))
                    hex.Append(ch);
            }

            pos++;
            if (hex.Length % 2 == 1)
                hex.Append('0');
            return Convert.FromHexString(hex.ToString());
        }

        private static string DecodeText(byte[] b)
        {
            if (b.Length >= 2 && b[0] == 0xFE && b[1] == 0xFF)
                return Encoding.BigEndianUnicode.GetString(b, 2, b.Length - 2);
            if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF)
                return Encoding.UTF8.GetString(b, 3, b.Length - 3);
            return Encoding.Latin1.GetString(b);
        }

        private static string DecodeName(string raw)
        {
            if (!raw.Contains('#'))
                return raw;
            var bytes = new List<byte>();
            for (int i = 0; i < raw.Length; i++)
            {
                if (raw[i] == '#' && i + 2 < raw.Length && Uri.IsHexDigit(raw[i + 1]) && Uri.IsHexDigit(raw[i + 2]))
                {
                    bytes.Add(Convert.ToByte(raw.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                    bytes.Add((byte)raw[i]);
            }

            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        private string Token()
        {
            int start = pos;
            while (pos < data.Length && !IsSpace(data[pos]) && "()<>[]{}/%".IndexOf((char)data[pos]) < 0)
                pos++;
            return Encoding.Latin1.GetString(data, start, pos - start);
        }

        private void SkipSpace()
        {
            while (pos < data.Length)
            {
                if (IsSpace(data[pos]))
                    pos++;
                else if (data[pos] == '%')
                {
                    while (pos < data.Length && data[pos] != '\n' && data[pos] != '\r')
                        pos++;
                }
                else
                    break;
            }
        }

        private static bool IsSpace(byte b) => b is 0 or 9 or 10 or 12 or 13 or 32;

        private bool Peek(string word)
        {
            if (pos + word.Length > data.Length)
                return false;
            for (int i = 0; i < word.Length; i++)
            {
                if (data[pos + i] != word[i])
                    return false;
            }

            return true;
        }

        private int IndexOf(string word, int from)
        {
            var bytes = Encoding.Latin1.GetBytes(word);
            int i = data.AsSpan(Math.Min(from, data.Length)).IndexOf(bytes);
            return i < 0 ? data.Length : from + i;
        }
    }
}
