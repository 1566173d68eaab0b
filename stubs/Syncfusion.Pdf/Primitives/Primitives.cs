// Stand-in for Syncfusion.Pdf.Primitives (Syncfusion.Pdf): the PDF object wrappers the viewer reads and writes, backed by PDFsharp objects.
using System.Runtime.CompilerServices;
using SharpArray = PdfSharp.Pdf.PdfArray;
using SharpDictionary = PdfSharp.Pdf.PdfDictionary;
using SharpItem = PdfSharp.Pdf.PdfItem;
using SharpReference = PdfSharp.Pdf.Advanced.PdfReference;

namespace Syncfusion.Pdf.Primitives
{
    /// <summary>
    /// A PDF object.
    /// </summary>
    public interface IPdfPrimitive
    {
    }

    /// <summary>
    /// A PDF name.
    /// </summary>
    public class PdfName : IPdfPrimitive, IEquatable<PdfName>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfName"/> class.
        /// </summary>
        public PdfName(string value)
        {
            Value = value.StartsWith('/') ? value.Substring(1) : value;
        }

        /// <summary>
        /// Gets the name without its leading slash.
        /// </summary>
        public string Value { get; }

        /// <inheritdoc/>
        public bool Equals(PdfName? other) => other is not null && other.Value == Value;

        /// <inheritdoc/>
        public override bool Equals(object? obj) => Equals(obj as PdfName);

        /// <inheritdoc/>
        public override int GetHashCode() => Value.GetHashCode();

        /// <inheritdoc/>
        public override string ToString() => "/" + Value.Replace("#", "#23");
    }

    /// <summary>
    /// A PDF string.
    /// </summary>
    public class PdfString : IPdfPrimitive
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfString"/> class.
        /// </summary>
        public PdfString(string value)
        {
            Value = value;
        }

        /// <summary>
        /// Gets the text of the string.
        /// </summary>
        public string Value { get; }

        /// <inheritdoc/>
        public override string ToString() => Value;
    }

    /// <summary>
    /// An indirect reference to a PDF object.
    /// </summary>
    public class PdfReferenceHolder : IPdfPrimitive
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfReferenceHolder"/> class.
        /// </summary>
        public PdfReferenceHolder(IPdfPrimitive obj)
        {
            Object = obj;
        }

        /// <summary>
        /// Gets the referenced object.
        /// </summary>
        public IPdfPrimitive Object { get; }

        /// <inheritdoc/>
        public override string? ToString() => Object.ToString();
    }

    /// <summary>
    /// Any other PDF object (number, boolean, array, stream) kept as PDFsharp reads it.
    /// </summary>
    internal sealed class PdfOtherPrimitive : IPdfPrimitive
    {
        internal PdfOtherPrimitive(SharpItem item)
        {
            Item = item;
        }

        internal SharpItem Item { get; }

        public override string ToString() => Item.ToString() ?? string.Empty;
    }

    /// <summary>
    /// A PDF dictionary; every read and write goes to the PDFsharp dictionary of the document.
    /// </summary>
    public class PdfDictionary : IPdfPrimitive
    {
        private static readonly ConditionalWeakTable<SharpDictionary, PdfDictionary> Wrappers = new ConditionalWeakTable<SharpDictionary, PdfDictionary>();

        private PdfDictionary(SharpDictionary dictionary)
        {
            Sharp = dictionary;
        }

        internal SharpDictionary Sharp { get; }

        /// <summary>
        /// Gets the entries of the dictionary.
        /// </summary>
        public Dictionary<PdfName, IPdfPrimitive?> Items
        {
            get
            {
                var items = new Dictionary<PdfName, IPdfPrimitive?>();
                foreach (var key in Sharp.Elements.Keys)
                    items[new PdfName(key)] = FromSharp(Sharp.Elements[key]);
                return items;
            }
        }

        /// <summary>
        /// Gets or sets an entry.
        /// </summary>
        public IPdfPrimitive? this[string key]
        {
            get => FromSharp(Sharp.Elements[Key(key)]);
            set
            {
                if (value == null)
                    Sharp.Elements.Remove(Key(key));
                else
                    Sharp.Elements[Key(key)] = ToSharp(value, Sharp.Owner);
            }
        }

        /// <summary>
        /// Returns whether the dictionary has the key.
        /// </summary>
        public bool ContainsKey(string key) => Sharp.Elements.ContainsKey(Key(key));

        /// <summary>
        /// Sets a boolean entry.
        /// </summary>
        public void SetBoolean(string key, bool value) => Sharp.Elements.SetBoolean(Key(key), value);

        /// <summary>
        /// Gets the one wrapper of a PDFsharp dictionary.
        /// </summary>
        internal static PdfDictionary Get(SharpDictionary dictionary) => Wrappers.GetValue(dictionary, d => new PdfDictionary(d));

        internal static string Key(string key) => key.StartsWith('/') ? key : "/" + key;

        internal static IPdfPrimitive? FromSharp(SharpItem? item)
        {
            switch (item)
            {
                case null:
                    return null;
                case SharpReference reference:
                    var target = FromSharp(reference.Value);
                    return target == null ? null : new PdfReferenceHolder(target);
                case PdfSharp.Pdf.PdfName name:
                    return new PdfName(name.Value);
                case PdfSharp.Pdf.PdfNameObject nameObject:
                    return new PdfName(nameObject.Value);
                case PdfSharp.Pdf.PdfString str:
                    return new PdfString(str.Value);
                case PdfSharp.Pdf.PdfStringObject strObject:
                    return new PdfString(strObject.Value);
                case SharpDictionary dictionary:
                    return Get(dictionary);
                default:
                    return new PdfOtherPrimitive(item);
            }
        }

        internal static SharpItem ToSharp(IPdfPrimitive value, PdfSharp.Pdf.PdfDocument? document)
        {
            switch (value)
            {
                case PdfReferenceHolder holder:
                    var inner = ToSharp(holder.Object, document);
                    if (document == null)
                        return inner;
                    PdfSharp.Pdf.PdfObject indirect = inner switch
                    {
                        PdfSharp.Pdf.PdfObject obj => obj,
                        PdfSharp.Pdf.PdfString str => new PdfSharp.Pdf.PdfStringObject(document, str.Value),
                        PdfSharp.Pdf.PdfName name => new PdfSharp.Pdf.PdfNameObject(document, name.Value),
                        _ => throw new NotSupportedException("Only strings, names and dictionaries can be held by reference."),
                    };
                    if (!indirect.IsIndirect)
                        document.Internals.AddObject(indirect);
                    return indirect.ReferenceOf();
                case PdfName name:
                    return new PdfSharp.Pdf.PdfName("/" + name.Value);
                case PdfString str:
                    return new PdfSharp.Pdf.PdfString(str.Value);
                case PdfDictionary dictionary:
                    return dictionary.Sharp;
                case PdfOtherPrimitive other:
                    return other.Item;
                default:
                    throw new NotSupportedException(value.GetType().Name);
            }
        }
    }

    /// <summary>
    /// Helpers over PDFsharp objects.
    /// </summary>
    internal static class SharpExtensions
    {
        /// <summary>
        /// Gets the reference of an indirect object.
        /// </summary>
        internal static SharpReference ReferenceOf(this PdfSharp.Pdf.PdfObject obj) => obj.Reference!;

        /// <summary>
        /// Resolves a reference to its object.
        /// </summary>
        internal static SharpItem? Resolve(this SharpItem? item) => item is SharpReference reference ? reference.Value : item;

        /// <summary>
        /// Reads a number (integer or real).
        /// </summary>
        internal static double? Number(this SharpItem? item)
        {
            return item.Resolve() switch
            {
                PdfSharp.Pdf.PdfInteger i => i.Value,
                PdfSharp.Pdf.PdfReal r => r.Value,
                PdfSharp.Pdf.PdfLongInteger l => l.Value,
                PdfSharp.Pdf.PdfIntegerObject io => io.Value,
                PdfSharp.Pdf.PdfRealObject ro => ro.Value,
                _ => null,
            };
        }

        /// <summary>
        /// Reads the numbers of an array.
        /// </summary>
        internal static List<double> Numbers(this SharpItem? item)
        {
            var list = new List<double>();
            if (item.Resolve() is SharpArray array)
            {
                foreach (var element in array.Elements)
                {
                    var value = element.Number();
                    if (value.HasValue)
                        list.Add(value.Value);
                }
            }

            return list;
        }

        /// <summary>
        /// Creates an array of reals.
        /// </summary>
        internal static SharpArray ToArray(IEnumerable<double> values)
        {
            var array = new SharpArray();
            foreach (var value in values)
                array.Elements.Add(new PdfSharp.Pdf.PdfReal(Math.Round(value, 4)));
            return array;
        }

        /// <summary>
        /// Reads a text or name value.
        /// </summary>
        internal static string? Text(this SharpItem? item)
        {
            return item.Resolve() switch
            {
                PdfSharp.Pdf.PdfString s => s.Value,
                PdfSharp.Pdf.PdfStringObject so => so.Value,
                PdfSharp.Pdf.PdfName n => n.Value.TrimStart('/'),
                PdfSharp.Pdf.PdfNameObject no => no.Value.TrimStart('/'),
                _ => null,
            };
        }
    }
}
