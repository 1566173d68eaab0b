// Stand-in for MAUI (Microsoft.Maui.Controls): BindableProperty, BindablePropertyKey, BindingMode and the property delegates.
using System.Globalization;
using System.Reflection;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// The binding modes.
    /// </summary>
    public enum BindingMode
    {
        /// <summary>Use the property's default mode.</summary>
        Default,
        /// <summary>Changes flow both ways.</summary>
        TwoWay,
        /// <summary>Changes flow from the source to the target.</summary>
        OneWay,
        /// <summary>Changes flow from the target to the source.</summary>
        OneWayToSource,
        /// <summary>The target is set once when the binding context changes.</summary>
        OneTime,
    }

    /// <summary>
    /// A property whose value is stored by a <see cref="BindableObject"/>.
    /// </summary>
    public sealed class BindableProperty
    {
        /// <summary>Called before the value changes.</summary>
        public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);

        /// <summary>Called after the value changed.</summary>
        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);

        /// <summary>Checks a new value.</summary>
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);

        /// <summary>Corrects a new value.</summary>
        public delegate object CoerceValueDelegate(BindableObject bindable, object value);

        /// <summary>Creates the default value for one object.</summary>
        public delegate object CreateDefaultValueDelegate(BindableObject bindable);

        /// <summary>A value meaning "not set".</summary>
        public static readonly object UnsetValue = new();

        BindableProperty(string propertyName, Type returnType, Type declaringType, object? defaultValue, BindingMode defaultBindingMode,
            ValidateValueDelegate? validateValue, BindingPropertyChangedDelegate? propertyChanged, BindingPropertyChangingDelegate? propertyChanging,
            CoerceValueDelegate? coerceValue, CreateDefaultValueDelegate? defaultValueCreator, bool isReadOnly, bool isAttached)
        {
            PropertyName = propertyName ?? throw new ArgumentNullException(nameof(propertyName));
            ReturnType = returnType ?? throw new ArgumentNullException(nameof(returnType));
            DeclaringType = declaringType ?? throw new ArgumentNullException(nameof(declaringType));
            if (defaultValue == null)
            {
                if (returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null)
                    defaultValue = Activator.CreateInstance(returnType);
            }
            else if (!TryConvert(ref defaultValue))
            {
                throw new ArgumentException($"Default value did not match return type. Property: {returnType} {declaringType.Name}.{propertyName} Default value type: {defaultValue.GetType().Name}", nameof(defaultValue));
            }

            DefaultValue = defaultValue;
            // An out-of-range mode is kept here without a check in this stub, while MAUI throws
            // ArgumentException for any value that is not one of the five BindingMode members.
            DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode;
            ValidateValue = validateValue;
            PropertyChanged = propertyChanged;
            PropertyChanging = propertyChanging;
            CoerceValue = coerceValue;
            DefaultValueCreator = defaultValueCreator;
            IsReadOnly = isReadOnly;
            IsAttached = isAttached;
        }

        /// <summary>Gets the property name.</summary>
        public string PropertyName { get; }

        /// <summary>Gets the value type.</summary>
        public Type ReturnType { get; }

        /// <summary>Gets the declaring type.</summary>
        public Type DeclaringType { get; }

        /// <summary>Gets the default value.</summary>
        public object? DefaultValue { get; }

        /// <summary>Gets the default binding mode.</summary>
        public BindingMode DefaultBindingMode { get; }

        /// <summary>Gets whether the property is read-only.</summary>
        public bool IsReadOnly { get; }

        internal bool IsAttached { get; }

        internal ValidateValueDelegate? ValidateValue { get; }

        internal BindingPropertyChangedDelegate? PropertyChanged { get; }

        internal BindingPropertyChangingDelegate? PropertyChanging { get; }

        internal CoerceValueDelegate? CoerceValue { get; }

        internal CreateDefaultValueDelegate? DefaultValueCreator { get; }

        /// <summary>Creates a bindable property.</summary>
        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object? defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate? validateValue = null,
            BindingPropertyChangedDelegate? propertyChanged = null, BindingPropertyChangingDelegate? propertyChanging = null,
            CoerceValueDelegate? coerceValue = null, CreateDefaultValueDelegate? defaultValueCreator = null)
            => new(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false, false);

        /// <summary>Creates an attached bindable property.</summary>
        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object? defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate? validateValue = null,
            BindingPropertyChangedDelegate? propertyChanged = null, BindingPropertyChangingDelegate? propertyChanging = null,
            CoerceValueDelegate? coerceValue = null, CreateDefaultValueDelegate? defaultValueCreator = null)
            => new(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false, true);

        /// <summary>Creates a read-only bindable property and the key that sets it.</summary>
        public static BindablePropertyKey CreateReadOnly(string propertyName, Type returnType, Type declaringType, object? defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWayToSource, ValidateValueDelegate? validateValue = null,
            BindingPropertyChangedDelegate? propertyChanged = null, BindingPropertyChangingDelegate? propertyChanging = null,
            CoerceValueDelegate? coerceValue = null, CreateDefaultValueDelegate? defaultValueCreator = null)
            => new(new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, true, false));

        /// <summary>Converts a value to the property type when MAUI would.</summary>
        internal bool TryConvert(ref object? value) => TryConvertTo(ReturnType, ref value);

        internal static bool TryConvertTo(Type type, ref object? value)
        {
            if (value == null)
                return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            Type source = value.GetType();
            if (target.IsAssignableFrom(source))
                return true;
            MethodInfo? cast = FindImplicit(target, source, target) ?? FindImplicit(source, source, target);
            if (cast == null && source.IsPrimitive && source != typeof(bool) && source != typeof(char))
            {
                cast = FindImplicit(target, typeof(double), target);
                if (cast != null)
                    value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }

            if (cast != null)
            {
                value = cast.Invoke(null, new[] { value });
                return true;
            }

            if (target.IsEnum && (source.IsPrimitive || source.IsEnum))
            {
                value = Enum.ToObject(target, value);
                return true;
            }

            if (target.IsPrimitive && source.IsPrimitive || target == typeof(decimal) && source.IsPrimitive || target == typeof(string) && source.IsPrimitive)
            {
                value = Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
                return true;
            }

            return false;
        }

        static MethodInfo? FindImplicit(Type owner, Type from, Type to)
        {
            foreach (MethodInfo m in owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                if (m.Name == "op_Implicit" && m.ReturnType == to && m.GetParameters() is { Length: 1 } p && p[0].ParameterType.IsAssignableFrom(from))
                    return m;
            }

            return null;
        }
    }

    /// <summary>
    /// The key that allows setting a read-only <see cref="BindableProperty"/>.
    /// </summary>
    public sealed class BindablePropertyKey
    {
        /// <summary>
        /// A null property is stored as given in this stub, whereas MAUI's key constructor throws
        /// ArgumentNullException for it.
        /// </summary>
        internal BindablePropertyKey(BindableProperty property) => BindableProperty = property;

        /// <summary>Gets the read-only property.</summary>
        public BindableProperty BindableProperty { get; }
    }
}
