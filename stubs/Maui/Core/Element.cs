// Stand-in for MAUI (Microsoft.Maui.Controls): Element, the logical tree (parent, children, handler, dynamic resources).
using Microsoft.Maui.StandIn;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// Data of the child added/removed events.
    /// </summary>
    public class ElementEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public ElementEventArgs(Element element) => Element = element ?? throw new ArgumentNullException(nameof(element));

        /// <summary>Gets the child.</summary>
        public Element Element { get; }
    }

    /// <summary>
    /// Data of the <see cref="Element.HandlerChanging"/> event.
    /// </summary>
    public class HandlerChangingEventArgs : EventArgs
    {
        /// <summary>Creates the arguments.</summary>
        public HandlerChangingEventArgs(IElementHandler? oldHandler, IElementHandler? newHandler)
        {
            OldHandler = oldHandler;
            NewHandler = newHandler;
        }

        /// <summary>Gets the old handler.</summary>
        public IElementHandler? OldHandler { get; }

        /// <summary>Gets the new handler.</summary>
        public IElementHandler? NewHandler { get; }
    }

    /// <summary>
    /// A node of the logical tree.
    /// </summary>
    public abstract class Element : BindableObject, IElement
    {
        static readonly Dictionary<string, List<WeakReference<Element>>> DynamicUsers = new();

        readonly List<Element> logicalChildren = new();
        Element? parent;
        IElementHandler? handler;

        /// <summary>Raised after the parent changed.</summary>
        public event EventHandler? ParentChanged;

        /// <summary>Raised before the handler changes.</summary>
        public event EventHandler<HandlerChangingEventArgs>? HandlerChanging;

        /// <summary>Raised after the handler changed.</summary>
        public event EventHandler? HandlerChanged;

        /// <summary>Raised when a child is added.</summary>
        public event EventHandler<ElementEventArgs>? ChildAdded;

        /// <summary>Raised when a child is removed.</summary>
        public event EventHandler<ElementEventArgs>? ChildRemoved;

        /// <summary>Gets or sets the automation id.</summary>
        public string? AutomationId { get; set; }

        /// <summary>Gets or sets the parent element.</summary>
        public Element? Parent
        {
            get => parent;
            set
            {
                if (ReferenceEquals(parent, value))
                    return;
                bool wasLoaded = IsLoadedInTree;
                parent = value;
                SetInheritedBindingContext(this, value?.BindingContext);
                RefreshDynamicResources();
                OnParentChanged();
                if (value?.Handler != null)
                    Host.ConnectTree(this);
                if (!wasLoaded && value != null && value.IsLoadedInTree)
                    Host.RaiseLoaded(this, true);
                else if (wasLoaded && (value == null || !value.IsLoadedInTree))
                    Host.RaiseUnloaded(this);
            }
        }

        /// <summary>Gets or sets the platform handler.</summary>
        public IElementHandler? Handler
        {
            get => handler;
            set
            {
                if (ReferenceEquals(handler, value))
                    return;
                IElementHandler? old = handler;
                OnHandlerChanging(new HandlerChangingEventArgs(old, value));
                handler = value;
                if (value != null && value.VirtualView != this)
                    value.SetVirtualView(this);
                OnHandlerChanged();
            }
        }

        IElement? IElement.Parent => Parent;

        internal IReadOnlyList<Element> LogicalChildrenInternal => logicalChildren;

        internal bool IsLoadedInTree { get; set; }

        /// <summary>Adds a logical child.</summary>
        public void AddLogicalChild(Element element)
        {
            ArgumentNullException.ThrowIfNull(element);
            if (logicalChildren.Contains(element))
                return;
            logicalChildren.Add(element);
            OnChildAdded(element);
        }

        /// <summary>Inserts a logical child.</summary>
        public void InsertLogicalChild(int index, Element element)
        {
            ArgumentNullException.ThrowIfNull(element);
            if (logicalChildren.Contains(element))
                return;
            logicalChildren.Insert(Math.Clamp(index, 0, logicalChildren.Count), element);
            OnChildAdded(element);
        }

        /// <summary>Removes a logical child.</summary>
        public bool RemoveLogicalChild(Element element)
        {
            int index = logicalChildren.IndexOf(element);
            if (index < 0)
                return false;
            logicalChildren.RemoveAt(index);
            OnChildRemoved(element, index);
            return true;
        }

        /// <summary>Sets a property from the resource with the given key, following later changes of the resource.</summary>
        public void SetDynamicResource(BindableProperty property, string key)
        {
            ArgumentNullException.ThrowIfNull(property);
            ArgumentNullException.ThrowIfNull(key);
            Slot slot = GetSlot(property);
            if (slot.Binding != null)
                RemoveBinding(property);
            slot.DynamicKey = key;
            lock (DynamicUsers)
            {
                if (!DynamicUsers.TryGetValue(key, out List<WeakReference<Element>>? users))
                    DynamicUsers[key] = users = new();
                users.RemoveAll(w => !w.TryGetTarget(out _));
                users.Add(new WeakReference<Element>(this));
            }

            ApplyDynamicResource(property, key);
        }

        /// <summary>Called when a child was added.</summary>
        protected virtual void OnChildAdded(Element child)
        {
            child.Parent = this;
            ChildAdded?.Invoke(this, new ElementEventArgs(child));
        }

        /// <summary>Called when a child was removed.</summary>
        protected virtual void OnChildRemoved(Element child, int oldLogicalIndex)
        {
            child.Parent = null;
            ChildRemoved?.Invoke(this, new ElementEventArgs(child));
        }

        /// <summary>Called after the parent changed.</summary>
        protected virtual void OnParentChanged() => ParentChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Called before the handler changes.</summary>
        protected virtual void OnHandlerChanging(HandlerChangingEventArgs args) => HandlerChanging?.Invoke(this, args);

        /// <summary>Called after the handler changed.</summary>
        protected virtual void OnHandlerChanged() => HandlerChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Creates the plain handler the host gives this element.</summary>
        internal virtual IElementHandler CreateStandInHandler() => new Handlers.StandInElementHandler();

        /// <summary>Gets the element's own resources, if any.</summary>
        internal virtual ResourceDictionary? LocalResources => null;

        internal override void PropagateBindingContext()
        {
            object? context = BindingContext;
            foreach (Element child in logicalChildren.ToList())
                SetInheritedBindingContext(child, context);
        }

        /// <summary>Finds a resource from this element up to the application.</summary>
        internal bool TryFindResource(string key, out object? value)
        {
            for (Element? e = this; e != null; e = e.Parent)
            {
                if (e.LocalResources is { } resources && resources.TryGetValue(key, out value))
                    return true;
            }

            if (Application.Current?.LocalResources is { } appResources && appResources.TryGetValue(key, out value))
                return true;
            value = null;
            return false;
        }

        void ApplyDynamicResource(BindableProperty property, string key)
        {
            if (TryFindResource(key, out object? value))
                SetValueFromSource(property, value, false);
        }

        /// <summary>Re-resolves the dynamic resources of this element and its descendants.</summary>
        internal void RefreshDynamicResources()
        {
            foreach (KeyValuePair<BindableProperty, Slot> pair in Slots.ToList())
            {
                if (pair.Value.DynamicKey is { } key)
                    ApplyDynamicResource(pair.Key, key);
            }

            foreach (Element child in logicalChildren.ToList())
                child.RefreshDynamicResources();
        }

        /// <summary>Re-resolves every property that follows one of the given keys.</summary>
        internal static void OnResourcesChanged(IEnumerable<string> keys)
        {
            foreach (string key in keys.ToList())
            {
                List<Element> targets = new();
                lock (DynamicUsers)
                {
                    if (!DynamicUsers.TryGetValue(key, out List<WeakReference<Element>>? users))
                        continue;
                    foreach (WeakReference<Element> w in users)
                    {
                        if (w.TryGetTarget(out Element? e))
                            targets.Add(e);
                    }
                }

                foreach (Element e in targets)
                {
                    foreach (KeyValuePair<BindableProperty, Slot> pair in e.Slots.ToList())
                    {
                        if (pair.Value.DynamicKey == key)
                            e.ApplyDynamicResource(pair.Key, key);
                    }
                }
            }
        }
    }

    /// <summary>
    /// An element that can be navigated to and styled.
    /// </summary>
    public class NavigableElement : Element
    {
        /// <summary>The bindable property of <see cref="Style"/>.</summary>
        public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(NavigableElement), null,
            propertyChanged: (b, o, n) => ((NavigableElement)b).OnStyleChanged(o as Style, n as Style));

        /// <summary>Gets or sets the style.</summary>
        public Style? Style
        {
            get => (Style?)GetValue(StyleProperty);
            set => SetValue(StyleProperty, value);
        }

        void OnStyleChanged(Style? oldStyle, Style? newStyle)
        {
            if (oldStyle != null)
            {
                oldStyle.UnApply(this);
                foreach (Setter setter in oldStyle.Setters)
                {
                    if (setter.Property is { IsReadOnly: false } property && Equals(GetValue(property), setter.Value))
                        ClearValue(property);
                }
            }

            newStyle?.Apply(this);
        }
    }
}
