// Stand-in for MAUI: the host's entry point (not part of MAUI) — attach a page to a window, pump the dispatcher, deliver input as the platform would.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.StandIn
{
    /// <summary>
    /// Kinds of input the host delivers.
    /// </summary>
    public enum HostInputKind
    {
        /// <summary>A pointer went down.</summary>
        Pressed,
        /// <summary>A pointer moved.</summary>
        Moved,
        /// <summary>A pointer went up.</summary>
        Released,
        /// <summary>A pointer gesture was cancelled.</summary>
        Cancelled,
        /// <summary>A tap.</summary>
        Tap,
        /// <summary>A double tap.</summary>
        DoubleTap,
        /// <summary>A long press.</summary>
        LongPress,
        /// <summary>A key went down.</summary>
        KeyDown,
        /// <summary>A key went up.</summary>
        KeyUp,
    }

    /// <summary>
    /// One piece of input.
    /// </summary>
    public sealed class HostInput
    {
        /// <summary>Gets the kind.</summary>
        public HostInputKind Kind { get; init; }

        /// <summary>Gets the position in the receiving view's own coordinates.</summary>
        public Point Position { get; init; }

        /// <summary>Gets the pointer id.</summary>
        public long PointerId { get; init; }

        /// <summary>Gets the key of KeyDown/KeyUp, e.g. "A", "Enter", "Escape", "Left".</summary>
        public string? Key { get; init; }

        /// <summary>Gets whether Shift is down.</summary>
        public bool IsShiftPressed { get; init; }

        /// <summary>Gets whether Ctrl is down.</summary>
        public bool IsCtrlPressed { get; init; }

        /// <summary>Gets whether Alt is down.</summary>
        public bool IsAltPressed { get; init; }
    }

    /// <summary>
    /// A view that takes raw input from the host.
    /// </summary>
    public interface IHostInputTarget
    {
        /// <summary>Receives input; true if handled.</summary>
        bool OnHostInput(HostInput input);
    }

    /// <summary>
    /// The host: plays the platform's part for the example and the tests.
    /// </summary>
    public static class Host
    {
        sealed class Context : IMauiContext
        {
            public IServiceProvider Services { get; } = new NoServices();
        }

        sealed class NoServices : IServiceProvider
        {
            public object? GetService(Type serviceType) => null;
        }

        static readonly IMauiContext MauiContext = new Context();

        /// <summary>Shows a page in a new window of the given size: handlers set, Loaded raised, layout done.</summary>
        public static Window Attach(Page page, double width, double height)
        {
            ArgumentNullException.ThrowIfNull(page);
            TakeThread();
            Application app = Application.Current ?? new Application();
            if (DeviceDisplay.MainDisplayInfo.Width <= 0)
                SetDisplaySize(width, height);
            var window = new Window { Width = width, Height = height };
            app.Handler ??= Connect(app);
            app.AddWindow(window);
            window.Page = page;
            ConnectTree(window);
            RaiseLoaded(window, false);
            window.LayoutPass();
            return window;
        }

        /// <summary>Sets the display size reported by DeviceDisplay (density 1).</summary>
        public static void SetDisplaySize(double width, double height) => DeviceDisplay.SetSize(width, height);

        /// <summary>Runs dispatcher work until idle (no queued or delayed work) or the timeout; true if idle.</summary>
        public static bool Pump(TimeSpan? timeout = null)
        {
            TakeThread();
            DateTime end = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(30));
            while (true)
            {
                if (Dispatcher.Host.RunOne())
                    continue;
                if (!Dispatcher.Host.HasPendingWork(out _))
                    return true;
                if (DateTime.UtcNow >= end)
                    return false;
                Dispatcher.Host.WaitForWork(end);
            }
        }

        /// <summary>Runs dispatcher work until the condition holds or the timeout; true if it holds.</summary>
        public static bool WaitFor(Func<bool> condition, TimeSpan timeout)
        {
            TakeThread();
            DateTime end = DateTime.UtcNow + timeout;
            while (true)
            {
                if (condition())
                    return true;
                if (Dispatcher.Host.RunOne())
                    continue;
                if (DateTime.UtcNow >= end)
                    return condition();
                Dispatcher.Host.WaitForWork(DateTime.UtcNow + TimeSpan.FromMilliseconds(10));
            }
        }

        /// <summary>Delivers input to a view as the platform would, bubbling to its parents while unhandled.</summary>
        public static bool Deliver(VisualElement target, HostInput input)
        {
            ArgumentNullException.ThrowIfNull(target);
            ArgumentNullException.ThrowIfNull(input);
            TakeThread();
            for (Element? e = target; e != null; e = e.Parent)
            {
                if (e is VisualElement { IsVisible: false } or VisualElement { IsEnabled: false })
                    return false;
            }

            HostInput current = input;
            for (VisualElement? view = target; view != null; view = view.Parent as VisualElement)
            {
                if (!view.InputTransparent)
                {
                    bool handled = view is IHostInputTarget raw ? raw.OnHostInput(current) : view.OnHostInput(current);
                    if (view is View v)
                    {
                        foreach (IGestureRecognizer recognizer in v.GestureRecognizers.ToList())
                        {
                            if (recognizer is GestureRecognizer g && g.OnHostInput(v, current))
                                handled = true;
                        }
                    }

                    if (handled)
                        return true;
                }

                current = new HostInput
                {
                    Kind = current.Kind,
                    Position = new Point(current.Position.X + view.X + view.TranslationX, current.Position.Y + view.Y + view.TranslationY),
                    PointerId = current.PointerId,
                    Key = current.Key,
                    IsShiftPressed = current.IsShiftPressed,
                    IsCtrlPressed = current.IsCtrlPressed,
                    IsAltPressed = current.IsAltPressed,
                };
            }

            return false;
        }

        /// <summary>Taps a view (at its centre unless a position is given).</summary>
        public static void Tap(VisualElement target, Point? position = null)
            => Deliver(target, new HostInput { Kind = HostInputKind.Tap, Position = position ?? new Point(Math.Max(0, target.Width) / 2, Math.Max(0, target.Height) / 2) });

        /// <summary>Runs a layout pass of the window holding the element (or of the element alone at its current bounds).</summary>
        public static void Layout(VisualElement root)
        {
            ArgumentNullException.ThrowIfNull(root);
            if (root.Window is { } window)
                window.LayoutPass();
            else if (root is Page page && page.Parent is Window w)
                w.LayoutPass();
            else
            {
                Rect bounds = root.Bounds;
                root.Measure(Math.Max(0, bounds.Width), Math.Max(0, bounds.Height));
                root.Arrange(new Rect(bounds.X, bounds.Y, Math.Max(0, bounds.Width), Math.Max(0, bounds.Height)));
            }
        }

        /// <summary>Gives a handler to the element and its descendants that have none.</summary>
        internal static void ConnectTree(Element element)
        {
            element.Handler ??= Connect(element);
            foreach (Element child in element.LogicalChildrenInternal.ToList())
                ConnectTree(child);
            if (element is View view)
            {
                foreach (IGestureRecognizer g in view.GestureRecognizers)
                {
                    if (g is Element e)
                        e.Handler ??= Connect(e);
                }
            }
        }

        static IElementHandler Connect(Element element)
        {
            IElementHandler handler = element.CreateStandInHandler();
            handler.SetMauiContext(MauiContext);
            return handler;
        }

        /// <summary>Raises Loaded on the element and its descendants (later, as the platform does, for elements added to a shown tree).</summary>
        internal static void RaiseLoaded(Element element, bool deferred)
        {
            if (element.IsLoadedInTree)
                return;
            element.IsLoadedInTree = true;
            if (element is VisualElement visual)
            {
                if (deferred)
                    Dispatcher.Host.Dispatch(() =>
                    {
                        if (visual.IsLoadedInTree)
                            visual.RaiseLoaded();
                    });
                else
                    visual.RaiseLoaded();
            }

            foreach (Element child in element.LogicalChildrenInternal.ToList())
                RaiseLoaded(child, deferred);
        }

        /// <summary>Raises Unloaded on the element and its descendants.</summary>
        internal static void RaiseUnloaded(Element element)
        {
            if (!element.IsLoadedInTree)
                return;
            element.IsLoadedInTree = false;
            (element as VisualElement)?.RaiseUnloaded();
            foreach (Element child in element.LogicalChildrenInternal.ToList())
                RaiseUnloaded(child);
        }

        static void TakeThread()
        {
            Dispatcher.Host.Claim();
            if (SynchronizationContext.Current is not HostSynchronizationContext)
                SynchronizationContext.SetSynchronizationContext(new HostSynchronizationContext());
        }
    }
}
