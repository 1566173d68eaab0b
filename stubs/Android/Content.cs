// Stand-in for the Android API (Android.Content, Android.App, Android.Util, Android.Content.Res): the device's contexts,
// the activity with its window, and the system services the control asks for.
using Android.Content.Res;
using Android.Print;
using Android.Views;
using Android.Views.Accessibility;
using Android.Views.InputMethods;

namespace Android.Content
{
    /// <summary>Access to the device: its resources and system services (one of each per device).</summary>
    public abstract class Context : Java.Lang.Object
    {
        /// <summary>Name of the input method (soft keyboard) service.</summary>
        public const string InputMethodService = "input_method";

        /// <summary>Name of the accessibility service.</summary>
        public const string AccessibilityService = "accessibility";

        /// <summary>Name of the print service.</summary>
        public const string PrintService = "print";

        private static readonly Resources DeviceResources = new Resources();
        private static readonly AccessibilityManager Accessibility = new AccessibilityManager();
        private static readonly PrintManager Printing = new PrintManager();

        internal static readonly InputMethodManager Ime = new InputMethodManager();

        /// <summary>Gets the device's resources.</summary>
        public Resources? Resources => DeviceResources;

        /// <summary>Returns the system service of that name, or null.</summary>
        public virtual Java.Lang.Object? GetSystemService(string name) => name switch
        {
            InputMethodService => Ime,
            AccessibilityService => Accessibility,
            PrintService => Printing,
            _ => null,
        };
    }
}

namespace Android.Content.Res
{
    /// <summary>The device's resources.</summary>
    public sealed class Resources : Java.Lang.Object
    {
        /// <summary>Gets the display metrics of the device.</summary>
        public Android.Util.DisplayMetrics? DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }
}

namespace Android.Util
{
    /// <summary>Display metrics of the device.</summary>
    public sealed class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>Gets or sets the logical density (pixels per dip).</summary>
        public float Density { get; set; } = 1;
    }

    /// <summary>Units of a dimension.</summary>
    public enum ComplexUnitType
    {
        /// <summary>Device-independent pixels.</summary>
        Dip = 1,
    }
}

namespace Android.App
{
    /// <summary>The application; its <see cref="Context"/> is the device-wide context.</summary>
    public class Application : Android.Content.Context
    {
        /// <summary>Gets the application context.</summary>
        public static Android.Content.Context Context { get; } = new Application();
    }

    /// <summary>An activity: one window on the screen.</summary>
    public class Activity : Android.Content.Context
    {
        /// <summary>Creates an activity with its window.</summary>
        public Activity() => this.Window = new Window(this);

        /// <summary>Gets the window of the activity.</summary>
        public Window? Window { get; }

        /// <summary>Gets the view that has the focus in the window.</summary>
        public View? CurrentFocus => this.Window?.CurrentFocus;
    }
}
