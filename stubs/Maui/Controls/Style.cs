// Stand-in for MAUI (Microsoft.Maui.Controls): Style, Setter, Trigger, VisualState, VisualStateGroup(List), VisualStateManager.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// A set of property values (and triggers) applied to elements of a type.
    /// </summary>
    public sealed class Style
    {
        /// <summary>Initializes a style for elements of <paramref name="targetType"/>.</summary>
        public Style(Type targetType)
        {
            TargetType = targetType ?? throw new ArgumentNullException(nameof(targetType));
        }

        /// <summary>Gets the type the style is for.</summary>
        public Type TargetType { get; }

        /// <summary>Gets the setters.</summary>
        public IList<Setter> Setters { get; } = new List<Setter>();

        /// <summary>Gets the triggers.</summary>
        public IList<TriggerBase> Triggers { get; } = new List<TriggerBase>();

        /// <summary>Applies the setters and attaches the triggers to <paramref name="bindable"/>.</summary>
        internal void Apply(BindableObject bindable)
        {
            foreach (Setter setter in Setters)
            {
                if (setter.Property != null && !bindable.IsSet(setter.Property))
                    setter.Apply(bindable);
            }

            foreach (TriggerBase trigger in Triggers)
                trigger.Attach(bindable);
        }

        /// <summary>Detaches the triggers from <paramref name="bindable"/>.</summary>
        internal void UnApply(BindableObject bindable)
        {
            foreach (TriggerBase trigger in Triggers)
                trigger.Detach(bindable);
        }
    }

    /// <summary>
    /// A property and the value a style, trigger or visual state gives it.
    /// </summary>
    public class Setter
    {
        /// <summary>Gets or sets the property.</summary>
        public BindableProperty? Property { get; set; }

        /// <summary>Gets or sets the value.</summary>
        public object? Value { get; set; }

        /// <summary>Sets the value on <paramref name="bindable"/> as a style, trigger or state does (bindings stay).</summary>
        internal void Apply(BindableObject bindable)
        {
            if (Property != null)
                bindable.SetValueFromSource(Property, Value, false);
        }
    }

    /// <summary>
    /// Base class of the triggers a style holds.
    /// </summary>
    public abstract class TriggerBase
    {
        /// <summary>Starts watching <paramref name="bindable"/>.</summary>
        internal abstract void Attach(BindableObject bindable);

        /// <summary>Stops watching <paramref name="bindable"/> and restores what the trigger set.</summary>
        internal abstract void Detach(BindableObject bindable);
    }

    /// <summary>
    /// Applies its setters while a property has a given value.
    /// </summary>
    public sealed class Trigger : TriggerBase
    {
        readonly ConditionalWeakTable<BindableObject, Watch> m_watches = new();

        /// <summary>Initializes a trigger for elements of <paramref name="targetType"/>.</summary>
        public Trigger(Type targetType)
        {
            TargetType = targetType;
        }

        /// <summary>Gets the type the trigger is for.</summary>
        public Type TargetType { get; }

        /// <summary>Gets or sets the watched property.</summary>
        public BindableProperty? Property { get; set; }

        /// <summary>Gets or sets the value that activates the trigger.</summary>
        public object? Value { get; set; }

        /// <summary>Gets the setters applied while active.</summary>
        public IList<Setter> Setters { get; } = new List<Setter>();

        /// <inheritdoc/>
        internal override void Attach(BindableObject bindable)
        {
            if (Property == null || m_watches.TryGetValue(bindable, out _))
                return;
            var watch = new Watch(this, bindable);
            m_watches.Add(bindable, watch);
            bindable.PropertyChanged += watch.OnPropertyChanged;
            watch.Update();
        }

        /// <inheritdoc/>
        internal override void Detach(BindableObject bindable)
        {
            if (!m_watches.TryGetValue(bindable, out Watch? watch))
                return;
            bindable.PropertyChanged -= watch.OnPropertyChanged;
            watch.Saved?.Restore(bindable);
            m_watches.Remove(bindable);
        }

        sealed class Watch(Trigger trigger, BindableObject bindable)
        {
            internal SavedValues? Saved;

            internal void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
            {
                if (e.PropertyName == trigger.Property!.PropertyName)
                    Update();
            }

            internal void Update()
            {
                object? expected = trigger.Value;
                BindableProperty.TryConvertTo(trigger.Property!.ReturnType, ref expected);
                bool active = Equals(bindable.GetValue(trigger.Property!), expected);
                if (active && Saved == null)
                {
                    Saved = SavedValues.Apply(bindable, trigger.Setters);
                }
                else if (!active && Saved != null)
                {
                    Saved.Restore(bindable);
                    Saved = null;
                }
            }
        }
    }

    /// <summary>
    /// The values some setters replaced, kept to put them back.
    /// </summary>
    sealed class SavedValues
    {
        readonly List<(BindableProperty Property, object? Value, bool WasSet)> m_values = new();

        internal static SavedValues Apply(BindableObject bindable, IEnumerable<Setter> setters)
        {
            var saved = new SavedValues();
            foreach (Setter setter in setters)
            {
                if (setter.Property == null)
                    continue;
                saved.m_values.Add((setter.Property, bindable.GetValue(setter.Property), bindable.IsSet(setter.Property)));
                setter.Apply(bindable);
            }

            return saved;
        }

        internal void Restore(BindableObject bindable)
        {
            for (int i = m_values.Count - 1; i >= 0; i--)
            {
                var (property, value, wasSet) = m_values[i];
                if (wasSet)
                    bindable.SetValueFromSource(property, value, false);
                else
                    bindable.ClearValue(property);
            }
        }
    }

    /// <summary>
    /// A named state of a view and the setters it applies.
    /// </summary>
    public sealed class VisualState
    {
        /// <summary>Gets or sets the state name (for example "Normal", "Focused", "PointerOver", "Disabled").</summary>
        public string? Name { get; set; }

        /// <summary>Gets the setters.</summary>
        public IList<Setter> Setters { get; } = new List<Setter>();
    }

    /// <summary>
    /// Mutually exclusive visual states.
    /// </summary>
    public sealed class VisualStateGroup
    {
        /// <summary>Gets or sets the group name.</summary>
        public string? Name { get; set; }

        /// <summary>Gets the states.</summary>
        public IList<VisualState> States { get; } = new List<VisualState>();
    }

    /// <summary>
    /// The visual state groups of a view.
    /// </summary>
    public class VisualStateGroupList : List<VisualStateGroup>
    {
    }

    /// <summary>
    /// Moves views between their visual states.
    /// </summary>
    public static class VisualStateManager
    {
        static readonly ConditionalWeakTable<BindableObject, Dictionary<VisualStateGroup, (VisualState State, SavedValues Saved)>> s_current = new();

        /// <summary>Attached property holding the <see cref="VisualStateGroupList"/> of a view.</summary>
        public static readonly BindableProperty VisualStateGroupsProperty = BindableProperty.CreateAttached("VisualStateGroups", typeof(VisualStateGroupList), typeof(VisualElement), null,
            propertyChanged: OnVisualStateGroupsChanged);

        /// <summary>Gets the visual state groups of a view.</summary>
        public static VisualStateGroupList? GetVisualStateGroups(VisualElement visualElement) => (VisualStateGroupList?)visualElement.GetValue(VisualStateGroupsProperty);

        /// <summary>Sets the visual state groups of a view.</summary>
        public static void SetVisualStateGroups(VisualElement visualElement, VisualStateGroupList value) => visualElement.SetValue(VisualStateGroupsProperty, value);

        /// <summary>Moves the view to the named state in the group that holds it; returns false if no group has it.</summary>
        public static bool GoToState(VisualElement visualElement, string name)
        {
            VisualStateGroupList? groups = GetVisualStateGroups(visualElement);
            if (groups == null)
                return false;
            Dictionary<VisualStateGroup, (VisualState State, SavedValues Saved)> current = s_current.GetOrCreateValue(visualElement);
            bool found = false;
            foreach (VisualStateGroup group in groups)
            {
                VisualState? state = group.States.FirstOrDefault(s => s.Name == name);
                if (state == null)
                    continue;
                found = true;
                if (current.TryGetValue(group, out var active))
                {
                    if (active.State == state)
                        continue;
                    active.Saved.Restore(visualElement);
                }

                current[group] = (state, SavedValues.Apply(visualElement, state.Setters));
            }

            return found;
        }

        static void OnVisualStateGroupsChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            if (s_current.TryGetValue(bindable, out var current))
            {
                foreach (var active in current.Values)
                    active.Saved.Restore(bindable);
                s_current.Remove(bindable);
            }

            if (bindable is not VisualElement element)
                return;
            element.Focused -= OnStateSourceChanged;
            element.Unfocused -= OnStateSourceChanged;
            element.PropertyChanged -= OnElementPropertyChanged;
            if (newValue == null)
                return;
            element.Focused += OnStateSourceChanged;
            element.Unfocused += OnStateSourceChanged;
            element.PropertyChanged += OnElementPropertyChanged;
            UpdateState(element);
        }

        static void OnStateSourceChanged(object? sender, FocusEventArgs e) => UpdateState((VisualElement)sender!);

        static void OnElementPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(VisualElement.IsEnabled))
                UpdateState((VisualElement)sender!);
        }

        /// <summary>Goes to the common state that matches the element: Disabled, Focused or Normal.</summary>
        static void UpdateState(VisualElement element)
            => GoToState(element, !element.IsEnabled ? "Disabled" : element.IsFocused ? "Focused" : "Normal");
    }
}
