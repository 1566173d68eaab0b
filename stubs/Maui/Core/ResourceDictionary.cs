// Stand-in for MAUI (Microsoft.Maui.Controls): ResourceDictionary, the keyed resources that dynamic resources resolve from.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// A dictionary of resources; changes update the properties that follow its keys.
    /// </summary>
    public class ResourceDictionary : IDictionary<string, object>
    {
        readonly Dictionary<string, object> inner = new();
        readonly ObservableCollection<ResourceDictionary> merged = new();

        /// <summary>Creates an empty dictionary.</summary>
        public ResourceDictionary()
        {
            merged.CollectionChanged += OnMergedChanged;
        }

        /// <summary>Gets the merged dictionaries, searched after this one.</summary>
        public ICollection<ResourceDictionary> MergedDictionaries => merged;

        /// <summary>Gets or sets a resource.</summary>
        public object this[string key]
        {
            get
            {
                if (TryGetValue(key, out object? value))
                    return value!;
                throw new KeyNotFoundException($"The resource '{key}' is not present in the dictionary.");
            }

            set
            {
                inner[key] = value;
                Changed(new[] { key });
            }
        }

        /// <summary>Gets the keys of this dictionary.</summary>
        public ICollection<string> Keys => inner.Keys;

        /// <summary>Gets the values of this dictionary.</summary>
        public ICollection<object> Values => inner.Values;

        /// <summary>Gets the count of this dictionary's own entries.</summary>
        public int Count => inner.Count;

        bool ICollection<KeyValuePair<string, object>>.IsReadOnly => false;

        /// <summary>Adds a resource.</summary>
        public void Add(string key, object value)
        {
            if (inner.ContainsKey(key))
                throw new ArgumentException($"A resource with the key '{key}' is already present in the ResourceDictionary.");
            inner.Add(key, value);
            Changed(new[] { key });
        }

        /// <summary>Adds an implicit style, keyed by its target type.</summary>
        public void Add(Style style)
        {
            ArgumentNullException.ThrowIfNull(style);
            // An implicit style for a type that is already keyed replaces the earlier one here
            // through the indexer. MAUI's Add calls Add with the key, which throws
            // ArgumentException on a duplicate.
            this[style.TargetType.FullName!] = style;
        }

        /// <summary>Adds a merged dictionary.</summary>
        public void Add(ResourceDictionary mergedResourceDictionary) => merged.Add(mergedResourceDictionary);

        /// <summary>Gets whether this dictionary holds the key (own entries only).</summary>
        public bool ContainsKey(string key) => inner.ContainsKey(key);

        /// <summary>Removes a resource.</summary>
        public bool Remove(string key)
        {
            if (!inner.Remove(key))
                return false;
            Changed(new[] { key });
            return true;
        }

        /// <summary>Removes every resource.</summary>
        public void Clear()
        {
            List<string> keys = inner.Keys.ToList();
            inner.Clear();
            Changed(keys);
        }

        /// <summary>Finds a resource here or in the merged dictionaries (the last merged first).</summary>
        public bool TryGetValue(string key, [MaybeNullWhen(false)] out object value)
        {
            if (inner.TryGetValue(key, out value))
                return true;
            for (int i = merged.Count - 1; i >= 0; i--)
            {
                if (merged[i].TryGetValue(key, out value))
                    return true;
            }

            return false;
        }

        /// <inheritdoc/>
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => inner.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);

        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)inner).Contains(item);

        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, object>>)inner).CopyTo(array, arrayIndex);

        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) => Remove(item.Key);

        IEnumerable<string> AllKeys() => inner.Keys.Concat(merged.SelectMany(m => m.AllKeys()));

        static void Changed(IEnumerable<string> keys) => Element.OnResourcesChanged(keys);

        void OnMergedChanged(object? sender, NotifyCollectionChangedEventArgs e)
            => Changed((e.NewItems?.Cast<ResourceDictionary>() ?? Enumerable.Empty<ResourceDictionary>())
                .Concat(e.OldItems?.Cast<ResourceDictionary>() ?? Enumerable.Empty<ResourceDictionary>())
                .SelectMany(d => d.AllKeys()).Distinct().ToList());
    }
}
