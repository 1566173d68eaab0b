// Stand-in for MAUI (Microsoft.Maui.Controls): BindableObject, the store of bindable property values, bindings and change notification.
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Dispatching;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// Data of the <see cref="BindableObject.PropertyChanging"/> event.
    /// </summary>
    public class PropertyChangingEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public PropertyChangingEventArgs(string? propertyName) => PropertyName = propertyName;

        /// <summary>Gets the name of the changing property.</summary>
        public virtual string? PropertyName { get; }
    }

    /// <summary>
    /// Handles <see cref="BindableObject.PropertyChanging"/>.
    /// </summary>
    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);

    /// <summary>
    /// An object whose properties are <see cref="BindableProperty"/> values that can be bound.
    /// </summary>
    public abstract class BindableObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Each property keeps a single value, so a value set in code, by a style setter, a trigger
        /// or a binding replaces whatever was stored before. MAUI instead keeps the values of a
        /// property by their source and lets the highest one win.
        /// </summary>
        internal sealed class Slot
        {
            public object? Value;
            public bool IsSet;
            public BindingBase? Binding;
            public string? DynamicKey;
        }

        /// <summary>The bindable property of <see cref="BindingContext"/>.</summary>
        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object), typeof(BindableObject), null,
            propertyChanged: (b, o, n) => b.BindingContextPropertyChanged());

        readonly Dictionary<BindableProperty, Slot> slots = new();
        object? inheritedContext;
        bool applyingBinding;
        IDispatcher? dispatcher;

        /// <summary>Creates the object on the current thread's dispatcher.</summary>
        protected BindableObject() => dispatcher = Dispatching.Dispatcher.GetForCurrentThread();

        /// <summary>Raised after a property changed.</summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>Raised before a property changes.</summary>
        public event PropertyChangingEventHandler? PropertyChanging;

        /// <summary>Raised when the binding context changed.</summary>
        public event EventHandler? BindingContextChanged;

        /// <summary>Gets the dispatcher of the thread that created the object.</summary>
        public IDispatcher Dispatcher => dispatcher ??= Dispatching.Dispatcher.GetForCurrentThread() ?? Dispatching.Dispatcher.Host;

        /// <summary>Gets or sets the object bindings resolve against; inherited from the parent unless set here.</summary>
        public object? BindingContext
        {
            get => slots.TryGetValue(BindingContextProperty, out Slot? s) && s.IsSet ? s.Value : inheritedContext;
            set => SetValue(BindingContextProperty, value);
        }

        internal IEnumerable<KeyValuePair<BindableProperty, Slot>> Slots => slots;

        /// <summary>Gets the value of a property.</summary>
        public object? GetValue(BindableProperty property)
        {
            ArgumentNullException.ThrowIfNull(property);
            if (property == BindingContextProperty)
                return BindingContext;
            return GetSlot(property).Value;
        }

        /// <summary>Sets the value of a property.</summary>
        public void SetValue(BindableProperty property, object? value)
        {
            ArgumentNullException.ThrowIfNull(property);
            if (property.IsReadOnly)
                throw new InvalidOperationException($"The BindableProperty \"{property.PropertyName}\" is readonly.");
            SetValueCore(property, value, true, false);
        }

        /// <summary>Sets the value of a read-only property through its key.</summary>
        public void SetValue(BindablePropertyKey propertyKey, object? value)
        {
            ArgumentNullException.ThrowIfNull(propertyKey);
            SetValueCore(propertyKey.BindableProperty, value, true, false);
        }

        /// <summary>Clears a value set on the property, returning it to its default.</summary>
        public void ClearValue(BindableProperty property)
        {
            ArgumentNullException.ThrowIfNull(property);
            if (property.IsReadOnly)
                throw new InvalidOperationException($"The BindableProperty \"{property.PropertyName}\" is readonly.");
            ClearValueCore(property);
        }

        /// <summary>Gets whether a value was set on the property.</summary>
        public bool IsSet(BindableProperty property) => slots.TryGetValue(property, out Slot? s) && s.IsSet;

        /// <summary>Binds a property.</summary>
        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            ArgumentNullException.ThrowIfNull(targetProperty);
            ArgumentNullException.ThrowIfNull(binding);
            if (targetProperty.IsReadOnly && binding.Mode == BindingMode.OneWay)
                throw new InvalidOperationException("Cannot set a OneWay binding on a read-only property.");
            Slot slot = GetSlot(targetProperty);
            slot.Binding?.Unapply();
            slot.Binding = binding;
            binding.Apply(this, targetProperty);
        }

        /// <summary>Removes the binding of a property; the value stays.</summary>
        public void RemoveBinding(BindableProperty property)
        {
            if (slots.TryGetValue(property, out Slot? s) && s.Binding != null)
            {
                s.Binding.Unapply();
                s.Binding = null;
            }
        }

        /// <summary>Sets the binding context a child inherits.</summary>
        public static void SetInheritedBindingContext(BindableObject bindable, object? value)
        {
            if (bindable.slots.TryGetValue(BindingContextProperty, out Slot? s) && s.IsSet)
                return;
            if (ReferenceEquals(bindable.inheritedContext, value))
                return;
            bindable.OnPropertyChanging(nameof(BindingContext));
            bindable.inheritedContext = value;
            bindable.OnPropertyChanged(nameof(BindingContext));
            bindable.BindingContextPropertyChanged();
        }

        /// <summary>Called when the binding context changed.</summary>
        protected virtual void OnBindingContextChanged() => BindingContextChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Raises <see cref="PropertyChanged"/>.</summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>Raises <see cref="PropertyChanging"/>.</summary>
        protected virtual void OnPropertyChanging([CallerMemberName] string? propertyName = null)
            => PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));

        /// <summary>Passes the binding context on to children; elements override it.</summary>
        internal virtual void PropagateBindingContext()
        {
        }

        void BindingContextPropertyChanged()
        {
            object? context = BindingContext;
            foreach (Slot s in slots.Values.ToList())
                s.Binding?.ContextChanged(context);
            PropagateBindingContext();
            OnBindingContextChanged();
        }

        internal Slot GetSlot(BindableProperty property)
        {
            if (!slots.TryGetValue(property, out Slot? slot))
            {
                slot = new Slot { Value = property.DefaultValue };
                slots[property] = slot;
                if (property.DefaultValueCreator != null)
                    slot.Value = property.DefaultValueCreator(this);
            }

            return slot;
        }

        /// <summary>Sets a value from a binding, a style or a dynamic resource.</summary>
        internal void SetValueFromSource(BindableProperty property, object? value, bool fromBinding)
            => SetValueCore(property, value, false, fromBinding);

        void SetValueCore(BindableProperty property, object? value, bool fromCode, bool fromBinding)
        {
            if (!property.TryConvert(ref value))
            {
                System.Diagnostics.Debug.WriteLine($"Cannot convert {value} to type '{property.ReturnType}'");
                return;
            }

            if (property.ValidateValue != null && !property.ValidateValue(this, value!))
                throw new ArgumentException($"Value is an invalid value for {property.PropertyName}", nameof(value));
            if (property.CoerceValue != null)
                value = property.CoerceValue(this, value!);

            Slot slot = GetSlot(property);
            if (fromCode)
            {
                slot.DynamicKey = null;
                if (slot.Binding != null && !applyingBinding && slot.Binding.RealMode(property) is BindingMode.OneWay or BindingMode.OneTime)
                {
                    slot.Binding.Unapply();
                    slot.Binding = null;
                }
            }

            object? original = property == BindingContextProperty ? BindingContext : slot.Value;
            bool same = property == BindingContextProperty ? ReferenceEquals(value, original) : Equals(value, original);
            if (!same)
            {
                property.PropertyChanging?.Invoke(this, original!, value!);
                OnPropertyChanging(property.PropertyName);
            }

            slot.Value = value;
            slot.IsSet = true;
            if (!same)
            {
                if (slot.Binding != null && !fromBinding && !applyingBinding)
                {
                    applyingBinding = true;
                    try
                    {
                        slot.Binding.TargetChanged(value);
                    }
                    finally
                    {
                        applyingBinding = false;
                    }
                }

                OnPropertyChanged(property.PropertyName);
                property.PropertyChanged?.Invoke(this, original!, value!);
            }
        }

        /// <summary>
        /// Clearing always returns the property to its default value, or to the inherited context
        /// for BindingContext. In MAUI, clearing a local value falls back to a style or trigger
        /// value that still applies, but that value is lost in this stub.
        /// </summary>
        void ClearValueCore(BindableProperty property)
        {
            if (!slots.TryGetValue(property, out Slot? slot) || !slot.IsSet)
                return;
            object? original = slot.Value;
            object? value = property.DefaultValueCreator != null ? property.DefaultValueCreator(this) : property.DefaultValue;
            if (property == BindingContextProperty)
            {
                original = BindingContext;
                value = inheritedContext;
            }

            bool same = Equals(original, value);
            if (!same)
            {
                property.PropertyChanging?.Invoke(this, original!, value!);
                OnPropertyChanging(property.PropertyName);
            }

            slot.Value = property == BindingContextProperty ? null : value;
            slot.IsSet = false;
            if (!same)
            {
                OnPropertyChanged(property.PropertyName);
                property.PropertyChanged?.Invoke(this, original!, value!);
            }
        }
    }
}
