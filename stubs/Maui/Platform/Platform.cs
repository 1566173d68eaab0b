// Stand-in for MAUI's Android side (Microsoft.Maui.ApplicationModel.Platform): the activity the app runs in.
using Microsoft.Maui.Devices;

namespace Microsoft.Maui.ApplicationModel
{
    /// <summary>
    /// The Android platform the app runs on.
    /// </summary>
    public static class Platform
    {
        private static readonly Android.App.Activity Activity = new Android.App.Activity();

        /// <summary>Gets the activity on screen; its window fills the main display.</summary>
        public static Android.App.Activity? CurrentActivity
        {
            get
            {
                var display = DeviceDisplay.MainDisplayInfo;
                Activity.Resources!.DisplayMetrics!.Density = display.Density > 0 ? (float)display.Density : 1;
                Activity.Window!.DecorView.Layout(0, 0, (int)display.Width, (int)display.Height);
                return Activity;
            }
        }
    }
}
