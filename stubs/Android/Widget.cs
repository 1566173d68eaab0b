// Stand-in for the Android API (Android.Widget, AndroidX.AppCompat.Widget): text views, edit texts and image views,
// holding what is set on them.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    /// <summary>A view that shows text.</summary>
    public class TextView : View
    {
        /// <summary>Creates a text view in <paramref name="context"/>.</summary>
        public TextView(Context? context) : base(context) { }

        /// <summary>Gets the text size in pixels.</summary>
        public float TextSize { get; private set; }

        internal bool SelectAllOnFocus { get; private set; }

        internal bool SingleLine { get; private set; }

        internal IOnEditorActionListener? EditorActionListener { get; private set; }

        /// <summary>Sets the text size in <paramref name="unit"/>.</summary>
        public void SetTextSize(ComplexUnitType unit, float size) => this.TextSize = size * (this.Context?.Resources?.DisplayMetrics?.Density ?? 1);

        /// <summary>Sets whether the whole text is selected when the view gets the focus.</summary>
        public void SetSelectAllOnFocus(bool selectAllOnFocus) => this.SelectAllOnFocus = selectAllOnFocus;

        /// <summary>Sets whether the text stays on one line.</summary>
        public void SetSingleLine(bool singleLine) => this.SingleLine = singleLine;

        /// <summary>Sets the listener told of editor actions (the keyboard's action key).</summary>
        public void SetOnEditorActionListener(IOnEditorActionListener? l) => this.EditorActionListener = l;

        /// <summary>Told when an editor action is performed.</summary>
        public interface IOnEditorActionListener
        {
            /// <summary>Called for an action; true when handled.</summary>
            bool OnEditorAction(TextView? v, ImeAction actionId, KeyEvent? e);
        }
    }

    /// <summary>An editable text view.</summary>
    public class EditText : TextView
    {
        /// <summary>Creates an edit text in <paramref name="context"/>.</summary>
        public EditText(Context? context) : base(context) { }

        /// <summary>Gets or sets the drawable of the text cursor.</summary>
        public Drawable? TextCursorDrawable { get; set; }
    }

    /// <summary>A view that shows an image.</summary>
    public class ImageView : View
    {
        /// <summary>Creates an image view in <paramref name="context"/>.</summary>
        public ImageView(Context? context) : base(context) { }

        /// <summary>Gets the drawable shown.</summary>
        public Drawable? Drawable { get; private set; }

        /// <summary>Shows <paramref name="bm"/>; null shows nothing.</summary>
        public void SetImageBitmap(Bitmap? bm) => this.Drawable = bm == null ? null : new BitmapDrawable(bm);

        /// <summary>Shows <paramref name="drawable"/>.</summary>
        public void SetImageDrawable(Drawable? drawable) => this.Drawable = drawable;
    }
}

namespace AndroidX.AppCompat.Widget
{
    /// <summary>The edit text of AppCompat (the platform view of MAUI's Entry and Editor).</summary>
    public class AppCompatEditText : Android.Widget.EditText
    {
        /// <summary>Creates an edit text in <paramref name="context"/>.</summary>
        public AppCompatEditText(Context? context) : base(context) { }
    }
}

namespace Android.Views.InputMethods
{
    /// <summary>
    /// The soft keyboard of the device. It keeps whether it is shown and the view it types into;
    /// while shown it covers <see cref="SoftInputHeight"/> pixels at the bottom of that view's window.
    /// </summary>
    public sealed class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager() { }

        /// <summary>Gets whether the soft keyboard is on screen.</summary>
        public bool IsSoftInputShown { get; private set; }

        /// <summary>Gets the view the keyboard was last shown for.</summary>
        public View? ServedView { get; private set; }

        /// <summary>Gets or sets the keyboard height in pixels; 0 means two fifths of the window height.</summary>
        public int SoftInputHeight { get; set; }

        /// <summary>Shows the keyboard for <paramref name="view"/>, which gets the focus of its window.</summary>
        public bool ShowSoftInput(View? view, ShowFlags flags)
        {
            if (view == null)
            {
                return false;
            }

            view.TakeFocus();
            this.ServedView = view;
            this.IsSoftInputShown = true;
            view.ViewTreeObserver.DispatchOnGlobalLayout();
            return true;
        }

        /// <summary>Hides the keyboard when <paramref name="windowToken"/> is the token of the window it serves.</summary>
        public bool HideSoftInputFromWindow(Android.OS.IBinder? windowToken, HideSoftInputFlags flags)
        {
            if (!this.IsSoftInputShown || windowToken == null || this.ServedView?.WindowToken != windowToken)
            {
                return false;
            }

            this.IsSoftInputShown = false;
            this.ServedView.ViewTreeObserver.DispatchOnGlobalLayout();
            return true;
        }

        internal int HeightIn(View root) => this.SoftInputHeight > 0 ? this.SoftInputHeight : root.Height * 2 / 5;
    }

    /// <summary>Flags for showing the keyboard.</summary>
    [Flags]
    public enum ShowFlags
    {
        /// <summary>Shown on the user's explicit request.</summary>
        Forced = 2,
    }

    /// <summary>Flags for hiding the keyboard.</summary>
    [Flags]
    public enum HideSoftInputFlags
    {
        /// <summary>No flag.</summary>
        None = 0,
    }

    /// <summary>Editor actions of the keyboard's action key.</summary>
    public enum ImeAction { }
}

namespace Android.Views.Accessibility
{
    /// <summary>The accessibility service of the device.</summary>
    public sealed class AccessibilityManager : Java.Lang.Object
    {
        internal AccessibilityManager() { }

        /// <summary>Gets or sets whether an accessibility service (a screen reader) is on; a device setting.</summary>
        public bool IsEnabled { get; set; }
    }
}
