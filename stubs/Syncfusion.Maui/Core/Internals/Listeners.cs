// Stand-in for Syncfusion.Maui.Core.Internals (touch, gesture and keyboard listeners and their event args).
using System.Runtime.CompilerServices;
using Microsoft.Maui.StandIn;

namespace Syncfusion.Maui.Core.Internals
{
    /// <summary>What a pointer did.</summary>
    public enum PointerActions
    {
        /// <summary>The pointer went down.</summary>
        Pressed,

        /// <summary>The pointer moved.</summary>
        Moved,

        /// <summary>The pointer went up.</summary>
        Released,

        /// <summary>The touch was cancelled.</summary>
        Cancelled,

        /// <summary>The pointer left the view.</summary>
        Exited,
    }

    /// <summary>The kind of device behind a pointer.</summary>
    public enum PointerDeviceType
    {
        /// <summary>A finger.</summary>
        Touch,

        /// <summary>A mouse.</summary>
        Mouse,

        /// <summary>A stylus.</summary>
        Stylus,
    }

    /// <summary>Arguments of a pointer event.</summary>
    public class PointerEventArgs : EventArgs
    {
        internal PointerEventArgs(PointerActions action, PointerDeviceType deviceType, Point touchPoint)
        {
            this.Action = action;
            this.PointerDeviceType = deviceType;
            this.TouchPoint = touchPoint;
        }

        /// <summary>Gets what the pointer did.</summary>
        public PointerActions Action { get; }

        /// <summary>Gets the device of the pointer.</summary>
        public PointerDeviceType PointerDeviceType { get; }

        /// <summary>Gets the point relative to the view.</summary>
        public Point TouchPoint { get; }
    }

    /// <summary>Arguments of a tap or double tap.</summary>
    public class TapEventArgs : EventArgs
    {
        internal TapEventArgs(Point tapPoint)
        {
            this.TapPoint = tapPoint;
        }

        /// <summary>Gets the tapped point relative to the view.</summary>
        public Point TapPoint { get; }
    }

    /// <summary>Arguments of a long press.</summary>
    public class LongPressEventArgs : EventArgs
    {
        internal LongPressEventArgs(Point touchPoint)
        {
            this.TouchPoint = touchPoint;
        }

        /// <summary>Gets the pressed point relative to the view.</summary>
        public Point TouchPoint { get; }
    }

    /// <summary>Arguments of a key event.</summary>
    public class KeyEventArgs : EventArgs
    {
    }

    /// <summary>Receives the pointer events of a view.</summary>
    public interface ITouchListener
    {
        /// <summary>Called for each pointer event.</summary>
        void OnTouch(PointerEventArgs e);
    }

    /// <summary>Base of the gesture listeners.</summary>
    public interface IGestureListener
    {
    }

    /// <summary>Receives taps.</summary>
    public interface ITapGestureListener : IGestureListener
    {
        /// <summary>Called on a tap.</summary>
        void OnTap(TapEventArgs e);
    }

    /// <summary>Receives double taps.</summary>
    public interface IDoubleTapGestureListener : IGestureListener
    {
        /// <summary>Called on a double tap.</summary>
        void OnDoubleTap(TapEventArgs e);
    }

    /// <summary>Receives long presses.</summary>
    public interface ILongPressGestureListener : IGestureListener
    {
        /// <summary>Called on a long press.</summary>
        void OnLongPress(LongPressEventArgs e);
    }

    /// <summary>Receives key events.</summary>
    public interface IKeyboardListener
    {
        /// <summary>Called when a key goes down.</summary>
        void OnKeyDown(KeyEventArgs args);

        /// <summary>Called when a key goes up.</summary>
        void OnKeyUp(KeyEventArgs args);
    }

    /// <summary>
    /// Registers listeners on views; an SfView that implements a listener interface is its own listener.
    /// </summary>
    public static class TouchListenerExtension
    {
        sealed class Registry
        {
            internal readonly List<ITouchListener> Touch = new();
            internal readonly List<IGestureListener> Gesture = new();
            internal readonly List<IKeyboardListener> Keyboard = new();
        }

        static readonly ConditionalWeakTable<View, Registry> registries = new();

        /// <summary>Adds a touch listener to the view.</summary>
        public static void AddTouchListener(this View target, ITouchListener listener)
        {
            var list = registries.GetOrCreateValue(target).Touch;
            if (!list.Contains(listener))
                list.Add(listener);
        }

        /// <summary>Adds a gesture listener to the view.</summary>
        public static void AddGestureListener(this View target, IGestureListener listener)
        {
            var list = registries.GetOrCreateValue(target).Gesture;
            if (!list.Contains(listener))
                list.Add(listener);
        }

        /// <summary>Adds a keyboard listener to the view.</summary>
        public static void AddKeyboardListener(this View target, IKeyboardListener listener)
        {
            var list = registries.GetOrCreateValue(target).Keyboard;
            if (!list.Contains(listener))
                list.Add(listener);
        }

        internal static bool HasListeners(View view)
        {
            return view is SfView || (registries.TryGetValue(view, out var r) && (r.Touch.Count + r.Gesture.Count + r.Keyboard.Count) > 0);
        }

        static List<T> Listeners<T>(View view, Func<Registry, IEnumerable<object>> select)
        {
            var result = new List<T>();
            if (view is SfView && view is T self)
                result.Add(self);
            if (registries.TryGetValue(view, out var registry))
            {
                foreach (var item in select(registry))
                {
                    if (item is T listener && !result.Contains(listener))
                        result.Add(listener);
                }
            }

            return result;
        }

        /// <summary>
        /// Hands the input to the listeners of the view; returns true when one received it.
        /// </summary>
        internal static bool Notify(View view, HostInput input, Point point)
        {
            switch (input.Kind)
            {
                case HostInputKind.Pressed:
                case HostInputKind.Moved:
                case HostInputKind.Released:
                case HostInputKind.Cancelled:
                    var action = input.Kind switch
                    {
                        HostInputKind.Pressed => PointerActions.Pressed,
                        HostInputKind.Moved => PointerActions.Moved,
                        HostInputKind.Released => PointerActions.Released,
                        _ => PointerActions.Cancelled,
                    };
                    var touchListeners = Listeners<ITouchListener>(view, r => r.Touch);
                    var args = new PointerEventArgs(action, PointerDeviceType.Touch, point);
                    foreach (var listener in touchListeners)
                        listener.OnTouch(args);
                    return touchListeners.Count > 0;
                case HostInputKind.Tap:
                    var taps = Listeners<ITapGestureListener>(view, r => r.Gesture);
                    foreach (var listener in taps)
                        listener.OnTap(new TapEventArgs(point));
                    return taps.Count > 0;
                case HostInputKind.DoubleTap:
                    var doubleTaps = Listeners<IDoubleTapGestureListener>(view, r => r.Gesture);
                    foreach (var listener in doubleTaps)
                        listener.OnDoubleTap(new TapEventArgs(point));
                    return doubleTaps.Count > 0;
                case HostInputKind.LongPress:
                    var longPresses = Listeners<ILongPressGestureListener>(view, r => r.Gesture);
                    foreach (var listener in longPresses)
                        listener.OnLongPress(new LongPressEventArgs(point));
                    return longPresses.Count > 0;
                case HostInputKind.KeyDown:
                case HostInputKind.KeyUp:
                    var keys = Listeners<IKeyboardListener>(view, r => r.Keyboard);
                    foreach (var listener in keys)
                    {
                        if (input.Kind == HostInputKind.KeyDown)
                            listener.OnKeyDown(new KeyEventArgs());
                        else
                            listener.OnKeyUp(new KeyEventArgs());
                    }

                    return keys.Count > 0;
            }

            return false;
        }
    }

    /// <summary>
    /// Routes host input the way the platform would: it finds the views under the point and hands the input
    /// to each of them, deepest first (all of them see it, as with the platform's touch dispatch). Points are relative to each view, in screen units (scaled by the
    /// scale of the view and its ancestors), as the listeners expect.
    /// </summary>
    internal static class InputRouter
    {
        /// <summary>
        /// Routes input delivered to <paramref name="target"/>: from the topmost view down to the deepest view
        /// under the point (the target's own subtree when the point misses it from the top).
        /// </summary>
        internal static bool Route(View target, HostInput input)
        {
            if (input.Kind is HostInputKind.KeyDown or HostInputKind.KeyUp)
                return Dispatch(target, input, Point.Zero);

            View root = target;
            var point = input.Position;
            while (root.Parent is View parent)
            {
                var offset = ScrollOffset(parent);
                var inParent = ToParent(root, point);
                point = new Point(inParent.X - offset.X, inParent.Y - offset.Y);
                root = parent;
            }

            List<(View View, Point Point)> path;
            if (input.Kind is not HostInputKind.Pressed && captured.TryGetValue(input.PointerId, out var views) && (views[0] == root || views[0] == target))
                path = PathThrough(views, views[0] == root ? point : input.Position);
            else
            {
                path = HitPath(root, point);
                if (!path.Exists(step => step.View == target))
                    path = HitPath(target, input.Position);
            }

            // As on the platform, the views a pointer went down on receive its moves and its release.
            if (input.Kind == HostInputKind.Pressed)
                captured[input.PointerId] = path.ConvertAll(step => step.View);
            else if (input.Kind is HostInputKind.Released or HostInputKind.Cancelled)
                captured.Remove(input.PointerId);

            bool handled = false;
            for (int i = path.Count - 1; i >= 0; i--)
            {
                if (TouchListenerExtension.HasListeners(path[i].View))
                    handled |= Dispatch(path[i].View, input, path[i].Point);
            }

            return handled;
        }

        static readonly Dictionary<long, List<View>> captured = new Dictionary<long, List<View>>();

        static List<(View View, Point Point)> PathThrough(List<View> views, Point local)
        {
            var path = new List<(View View, Point Point)>();
            double scale = 1;
            for (int i = 0; i < views.Count; i++)
            {
                path.Add((views[i], new Point(local.X * scale, local.Y * scale)));
                if (i + 1 < views.Count)
                {
                    var offset = ScrollOffset(views[i]);
                    var child = views[i + 1];
                    local = ToChild(child, new Point(local.X + offset.X, local.Y + offset.Y));
                    scale *= child.Scale == 0 ? 1 : child.Scale;
                }
            }

            return path;
        }

        static List<(View View, Point Point)> HitPath(View root, Point local)
        {
            var path = new List<(View View, Point Point)>();
            double scale = 1;
            View? current = root;
            while (current != null)
            {
                path.Add((current, new Point(local.X * scale, local.Y * scale)));
                View? next = null;
                var offset = ScrollOffset(current);
                var parentPoint = new Point(local.X + offset.X, local.Y + offset.Y);
                var children = Children(current);
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    var child = children[i];
                    if (!child.IsVisible || child.InputTransparent)
                        continue;
                    var childPoint = ToChild(child, parentPoint);
                    if (childPoint.X >= 0 && childPoint.Y >= 0 && childPoint.X <= child.Width && childPoint.Y <= child.Height)
                    {
                        next = child;
                        local = childPoint;
                        scale *= child.Scale == 0 ? 1 : child.Scale;
                        break;
                    }
                }

                current = next;
            }

            return path;
        }

        static bool Dispatch(View view, HostInput input, Point point)
        {
            return view is SfView sfView ? sfView.OnInput(input, point) : TouchListenerExtension.Notify(view, input, point);
        }

        static Point ScrollOffset(View view)
        {
            if (view is SfInteractiveScrollView interactive)
                return new Point(interactive.ScrollX, interactive.ScrollY);
            if (view is ScrollView scrollView)
                return new Point(scrollView.ScrollX, scrollView.ScrollY);
            return Point.Zero;
        }

        /// <summary>Maps a point of the parent to the child, through its bounds, translation, anchor and scale.</summary>
        internal static Point ToChild(View child, Point point)
        {
            var bounds = child.Bounds;
            double scale = child.Scale == 0 ? 1 : child.Scale;
            double ax = child.AnchorX * bounds.Width, ay = child.AnchorY * bounds.Height;
            return new Point(
                ax + ((point.X - bounds.X - child.TranslationX - ax) / scale),
                ay + ((point.Y - bounds.Y - child.TranslationY - ay) / scale));
        }

        /// <summary>Maps a point of the child to its parent (the inverse of <see cref="ToChild"/>).</summary>
        static Point ToParent(View child, Point point)
        {
            var bounds = child.Bounds;
            double scale = child.Scale == 0 ? 1 : child.Scale;
            double ax = child.AnchorX * bounds.Width, ay = child.AnchorY * bounds.Height;
            return new Point(bounds.X + child.TranslationX + ax + ((point.X - ax) * scale), bounds.Y + child.TranslationY + ay + ((point.Y - ay) * scale));
        }

        internal static IList<View> Children(View view)
        {
            var result = new List<View>();
            switch (view)
            {
                case SfView sfView:
                    foreach (var child in sfView.Children)
                    {
                        if (child is View childView)
                            result.Add(childView);
                    }

                    break;
                case Layout layout:
                    foreach (var child in layout.Children)
                    {
                        if (child is View childView)
                            result.Add(childView);
                    }

                    break;
                case ContentView contentView when contentView.Content != null:
                    result.Add(contentView.Content);
                    break;
                case Border border when border.Content != null:
                    result.Add(border.Content);
                    break;
                case ScrollView scrollView when scrollView.Content != null:
                    result.Add(scrollView.Content);
                    break;
            }

            return result;
        }
    }
}
