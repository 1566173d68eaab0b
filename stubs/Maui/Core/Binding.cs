// Stand-in for MAUI (Microsoft.Maui.Controls): BindingBase, Binding, TypedBinding and IValueConverter; bindings follow a property path on the source, typed ones read it through their getter.
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// Converts values flowing through a binding.
    /// </summary>
    public interface IValueConverter
    {
        /// <summary>Converts a source value to the target type.</summary>
        object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture);

        /// <summary>Converts a target value back to the source type.</summary>
        object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture);
    }

    /// <summary>
    /// The base of bindings.
    /// </summary>
    public abstract class BindingBase
    {
        BindingMode mode = BindingMode.Default;

        /// <summary>Gets or sets the binding mode.</summary>
        public BindingMode Mode
        {
            get => mode;
            set => mode = value;
        }

        /// <summary>Gets or sets the format applied to the value when the target is a string.</summary>
        public string? StringFormat { get; set; }

        internal BindingMode RealMode(BindableProperty property) => mode == BindingMode.Default ? property.DefaultBindingMode : mode;

        internal abstract void Apply(BindableObject target, BindableProperty property);

        internal abstract void Unapply();

        internal abstract void ContextChanged(object? context);

        internal abstract void TargetChanged(object? value);
    }

    /// <summary>
    /// A binding to a property path of a source object (or of the binding context).
    /// </summary>
    public class Binding : BindingBase
    {
        /// <summary>The path that denotes the source itself.</summary>
        public const string SelfPath = ".";

        BindableObject? target;
        BindableProperty? targetProperty;
        readonly List<(INotifyPropertyChanged Owner, PropertyChangedEventHandler Handler)> listeners = new();
        object? root;
        bool oneTimeDone;

        /// <summary>Creates an empty binding.</summary>
        public Binding()
        {
        }

        /// <summary>Creates a binding.</summary>
        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter? converter = null, object? converterParameter = null, string? stringFormat = null, object? source = null)
        {
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
            Source = source;
        }

        /// <summary>Gets or sets the property path.</summary>
        public string Path { get; set; } = SelfPath;

        /// <summary>Gets or sets the converter.</summary>
        public IValueConverter? Converter { get; set; }

        /// <summary>Gets or sets the converter parameter.</summary>
        public object? ConverterParameter { get; set; }

        /// <summary>Gets or sets the source; when null the target's binding context is used.</summary>
        public object? Source { get; set; }

        /// <summary>Gets the reader of the value from the source that stands in place of the path (a typed binding's getter).</summary>
        private protected Func<object, (object? Value, bool Found)>? Getter { get; init; }

        /// <summary>Gets the writer of a value to the source that stands in place of the path (a typed binding's setter).</summary>
        private protected Action<object, object?>? Setter { get; init; }

        internal override void Apply(BindableObject bindable, BindableProperty property)
        {
            target = bindable;
            targetProperty = property;
            oneTimeDone = false;
            Attach(Source ?? bindable.BindingContext);
            if (RealMode(property) == BindingMode.OneWayToSource)
                TargetChanged(bindable.GetValue(property));
        }

        internal override void Unapply()
        {
            Detach();
            target = null;
            targetProperty = null;
        }

        internal override void ContextChanged(object? context)
        {
            if (Source == null && target != null)
            {
                oneTimeDone = false;
                Attach(context);
            }
        }

        internal override void TargetChanged(object? value)
        {
            if (target == null || targetProperty == null || RealMode(targetProperty) is not (BindingMode.TwoWay or BindingMode.OneWayToSource))
                return;
            if (Setter != null)
            {
                if (root != null)
                    Setter(root, value);
                return;
            }

            string[] parts = Parts();
            if (parts.Length == 0)
                return;
            object? owner = root;
            for (int i = 0; i < parts.Length - 1 && owner != null; i++)
                owner = Read(owner, parts[i], out _);
            if (owner == null)
                return;
            PropertyInfo? info = FindProperty(owner.GetType(), parts[^1]);
            if (info?.GetSetMethod() == null)
                return;
            if (Converter != null)
                value = Converter.ConvertBack(value, info.PropertyType, ConverterParameter, CultureInfo.CurrentUICulture);
            if (BindableProperty.TryConvertTo(info.PropertyType, ref value))
                info.SetValue(owner, value);
        }

        string[] Parts() => string.IsNullOrWhiteSpace(Path) || Path.Trim() == SelfPath
            ? Array.Empty<string>()
            : Path.Split('.', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);

        void Attach(object? source)
        {
            Detach();
            root = source;
            Listen(source, 0);
            Push();
        }

        void Listen(object? owner, int index)
        {
            string[] parts = Parts();
            for (int i = index; i < parts.Length && owner != null; i++)
            {
                if (owner is INotifyPropertyChanged npc)
                {
                    int level = i;
                    string name = parts[i];
                    PropertyChangedEventHandler handler = (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                            OnSourceChanged(level);
                    };
                    npc.PropertyChanged += handler;
                    listeners.Add((npc, handler));
                }

                owner = Read(owner, parts[i], out _);
            }
        }

        void OnSourceChanged(int level)
        {
            if (level < Parts().Length - 1)
            {
                Detach();
                Listen(root, 0);
            }

            if (target != null && targetProperty != null && RealMode(targetProperty) is BindingMode.OneWay or BindingMode.TwoWay)
                Push();
        }

        void Detach()
        {
            foreach ((INotifyPropertyChanged owner, PropertyChangedEventHandler handler) in listeners)
                owner.PropertyChanged -= handler;
            listeners.Clear();
        }

        void Push()
        {
            if (target == null || targetProperty == null)
                return;
            BindingMode realMode = RealMode(targetProperty);
            if (realMode == BindingMode.OneWayToSource || (realMode == BindingMode.OneTime && oneTimeDone))
                return;
            if (root == null)
                return;
            oneTimeDone = true;
            object? value = root;
            bool found = true;
            if (Getter != null)
                (value, found) = Getter(root);
            foreach (string part in Getter == null ? Parts() : Array.Empty<string>())
            {
                if (value == null)
                {
                    found = false;
                    break;
                }

                value = Read(value, part, out found);
                if (!found)
                    break;
            }

            if (!found)
                value = targetProperty.DefaultValue;
            else
            {
                if (Converter != null)
                    value = Converter.Convert(value, targetProperty.ReturnType, ConverterParameter, CultureInfo.CurrentUICulture);
                if (StringFormat != null && targetProperty.ReturnType == typeof(string))
                    value = string.Format(CultureInfo.CurrentUICulture, StringFormat, value);
            }

            if (value == BindableProperty.UnsetValue)
                value = targetProperty.DefaultValue;
            target.SetValueFromSource(targetProperty, value, true);
        }

        static object? Read(object owner, string name, out bool found)
        {
            PropertyInfo? info = FindProperty(owner.GetType(), name);
            if (info == null || !info.CanRead || info.GetIndexParameters().Length > 0)
            {
                found = false;
                return null;
            }

            found = true;
            return info.GetValue(owner);
        }

        static PropertyInfo? FindProperty(Type? type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                PropertyInfo? info = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (info != null)
                    return info;
            }

            return null;
        }
    }
}

namespace Microsoft.Maui.Controls.Internals
{
    /// <summary>
    /// A binding that reads its source through a getter (and writes it through a setter), so any member the getter
    /// reaches is bound; the path names the property whose change notifications are followed.
    /// </summary>
    public sealed class TypedBinding<TSource, TProperty> : Binding
    {
        /// <summary>Creates a typed binding.</summary>
        public TypedBinding(Func<TSource, TProperty> getter, Action<TSource, TProperty>? setter, string path, BindingMode mode = BindingMode.Default, IValueConverter? converter = null, object? converterParameter = null, object? source = null)
            : base(path, mode, converter, converterParameter, null, source)
        {
            Getter = owner => owner is TSource typed ? (getter(typed), true) : (null, false);
            if (setter != null)
            {
                Setter = (owner, value) =>
                {
                    if (Converter != null)
                        value = Converter.ConvertBack(value, typeof(TProperty), ConverterParameter, CultureInfo.CurrentUICulture);
                    if (owner is TSource typed && BindableProperty.TryConvertTo(typeof(TProperty), ref value))
                        setter(typed, (TProperty)value!);
                };
            }
        }
    }
}
