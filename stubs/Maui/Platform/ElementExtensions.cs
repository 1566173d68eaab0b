// Stand-in for MAUI's Android side (Microsoft.Maui.Platform): the Android view behind each element's handler,
// created in the current activity and placed where the layout pass puts the element.
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using View = Android.Views.View;
using ApplicationPlatform = Microsoft.Maui.ApplicationModel.Platform;

namespace Microsoft.Maui.Platform
{
    /// <summary>
    /// Creates and places the platform views of elements.
    /// </summary>
    public static class ElementExtensions
    {
        /// <summary>Creates the platform view a handler of <paramref name="element"/> holds, as MAUI's Android handlers do.</summary>
        internal static View? CreatePlatformView(object element)
        {
            var context = ApplicationPlatform.CurrentActivity;
            return element switch
            {
                Entry or Editor => new AppCompatEditText(context),
                Label => new TextView(context),
                Image => new ImageView(context),
                VisualElement => new View(context),
                _ => null,
            };
        }

        /// <summary>Places <paramref name="platformView"/> at <paramref name="frame"/> (device-independent units).</summary>
        internal static void PlatformArrange(this View platformView, Rect frame)
        {
            float density = platformView.Context?.Resources?.DisplayMetrics?.Density ?? 1;
            platformView.Layout((int)(frame.Left * density), (int)(frame.Top * density), (int)(frame.Right * density), (int)(frame.Bottom * density));
        }
    }
}
