// Stand-in for the Android API (Android.Views, Android.OS.IBinder): views with their size, focus and window,
// the window with its decor view, layout observer and soft-input mode.
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;

namespace Android.OS
{
    /// <summary>A token of a remote object (here: of a window).</summary>
    public interface IBinder { }
}

namespace Android.Views
{
    /// <summary>A rectangle on the screen that draws and takes focus.</summary>
    public class View : Java.Lang.Object
    {
        private ViewTreeObserver? observer;
        private int left, top, right, bottom;

        /// <summary>Creates a view in <paramref name="context"/>.</summary>
        public View(Context? context) => this.Context = context;

        /// <summary>Gets the context the view runs in.</summary>
        public Context? Context { get; }

        /// <summary>Gets the width in pixels.</summary>
        public int Width => this.right - this.left;

        /// <summary>Gets the height in pixels.</summary>
        public int Height => this.bottom - this.top;

        /// <summary>Gets whether the view has the focus of its window.</summary>
        public bool IsFocused => this.AttachedWindow?.CurrentFocus == this;

        /// <summary>Gets the token of the window the view is in.</summary>
        public IBinder? WindowToken => this.AttachedWindow?.Token;

        /// <summary>Gets the top view of the window (the view itself when it is in no window).</summary>
        public View? RootView => this.AttachedWindow?.DecorView ?? this;

        /// <summary>Gets the insets of the window (this device has no system bars).</summary>
        public WindowInsets? RootWindowInsets => this.AttachedWindow != null ? new WindowInsets() : null;

        /// <summary>Gets the layout observer of the view tree.</summary>
        public ViewTreeObserver ViewTreeObserver
        {
            get
            {
                var window = this.AttachedWindow;
                return window != null && window.DecorView != this ? window.DecorView.ViewTreeObserver : this.observer ??= new ViewTreeObserver();
            }
        }

        internal Window? AttachedWindow => (this.Context as Activity)?.Window;

        internal int BackgroundColor { get; private set; }

        internal (int Left, int Top, int Right, int Bottom) Padding { get; private set; }

        /// <summary>Places the view; a change of size is a layout of the tree.</summary>
        public void Layout(int l, int t, int r, int b)
        {
            bool changed = l != this.left || t != this.top || r != this.right || b != this.bottom;
            (this.left, this.top, this.right, this.bottom) = (l, t, r, b);
            if (changed)
            {
                this.ViewTreeObserver.DispatchOnGlobalLayout();
            }
        }

        /// <summary>Drops the focus held by this view or by any view of the window when this is its decor view.</summary>
        public void ClearFocus()
        {
            var window = this.AttachedWindow;
            if (window != null && (window.CurrentFocus == this || window.DecorView == this))
            {
                window.CurrentFocus = null;
            }
        }

        /// <summary>Writes the part of the window not covered by the soft keyboard into <paramref name="outRect"/>.</summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            var window = this.AttachedWindow;
            var root = window?.DecorView ?? this;
            var ime = Context.Ime;
            bool covered = window != null && ime.IsSoftInputShown && ime.ServedView?.AttachedWindow == window;
            outRect.Bottom = root.Height - (covered ? ime.HeightIn(root) : 0);
        }

        /// <summary>Sets the background color.</summary>
        public void SetBackgroundColor(Color color) => this.BackgroundColor = color.Argb;

        /// <summary>Sets the background from a resource; 0 removes it.</summary>
        public void SetBackgroundResource(int resid) => this.BackgroundColor = 0;

        /// <summary>Sets the padding in pixels.</summary>
        public void SetPadding(int left, int top, int right, int bottom) => this.Padding = (left, top, right, bottom);

        /// <summary>Draws the view onto <paramref name="canvas"/>: its background (the stand-in renders no content).</summary>
        public void Draw(Canvas canvas) => canvas.DrawColor(this.BackgroundColor);

        internal void TakeFocus()
        {
            var window = this.AttachedWindow;
            if (window != null)
            {
                window.CurrentFocus = this;
            }
        }
    }

    /// <summary>The window of an activity.</summary>
    public sealed class Window : Java.Lang.Object
    {
        internal Window(Context context) => this.DecorView = new View(context);

        /// <summary>Gets the top view of the window.</summary>
        public View DecorView { get; }

        /// <summary>Gets the layout attributes of the window.</summary>
        public WindowManagerLayoutParams? Attributes { get; } = new WindowManagerLayoutParams();

        internal View? CurrentFocus { get; set; }

        internal IBinder Token { get; } = new WindowToken();

        private sealed class WindowToken : Java.Lang.Object, IBinder { }
    }

    /// <summary>Layout attributes of a window.</summary>
    public sealed class WindowManagerLayoutParams : Java.Lang.Object
    {
        /// <summary>Gets or sets how the window meets the soft keyboard.</summary>
        public SoftInput SoftInputMode { get; set; }
    }

    /// <summary>Soft input modes of a window.</summary>
    [Flags]
    public enum SoftInput
    {
        /// <summary>The window is resized to leave room for the soft keyboard.</summary>
        AdjustResize = 16,
    }

    /// <summary>Watches layouts of a view tree.</summary>
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        private readonly List<IOnGlobalLayoutListener> listeners = new List<IOnGlobalLayoutListener>();

        /// <summary>Registers a listener for layouts of the tree.</summary>
        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener? listener)
        {
            if (listener != null)
            {
                this.listeners.Add(listener);
            }
        }

        /// <summary>Removes a listener.</summary>
        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener? victim)
        {
            if (victim != null)
            {
                this.listeners.Remove(victim);
            }
        }

        internal void DispatchOnGlobalLayout()
        {
            foreach (var listener in this.listeners.ToArray())
            {
                listener.OnGlobalLayout();
            }
        }

        /// <summary>Told when the layout of the tree changes.</summary>
        public interface IOnGlobalLayoutListener
        {
            /// <summary>Called after a layout of the tree.</summary>
            void OnGlobalLayout();
        }
    }

    /// <summary>Insets of a window (bars that cover it).</summary>
    public sealed class WindowInsets : Java.Lang.Object
    {
        /// <summary>Gets the top inset of the system window in pixels.</summary>
        public int SystemWindowInsetTop => 0;

        /// <summary>Returns the insets of the given types, visible or not.</summary>
        public Insets GetInsetsIgnoringVisibility(int typeMask) => new Insets();

        /// <summary>Types of insets.</summary>
        public static class Type
        {
            /// <summary>Status, navigation and caption bars.</summary>
            public static int SystemBars() => 7;
        }
    }

    /// <summary>A key event.</summary>
    public sealed class KeyEvent : Java.Lang.Object { }
}
