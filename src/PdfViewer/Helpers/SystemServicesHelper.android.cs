using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.Accessibility;
using Java.Lang;
using Microsoft.Maui;
using System;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Provides helper methods for system services interactions.
    /// </summary>
    internal class SystemServicesHelper
    {
        /// <summary>
        /// Checks if the screen reader (or an accessibility service) is enabled on the device.
        /// </summary>
        /// <returns>True if a screen reader or accessibility service is enabled; otherwise, false.</returns>
        internal static bool IsScreenReaderOn()
        {
            // Any failure while querying the service reports false.
            try
            {
                var isScreenReaderOn = false;

                var context = Android.App.Application.Context;
                if (context != null)
                {
                    var accessibilityService = context.GetSystemService(Context.AccessibilityService);
                    if (accessibilityService is AccessibilityManager accessibilityManager)
                    {
                        // IsEnabled is true when any accessibility service is enabled, not only a
                        // screen reader.
                        isScreenReaderOn = accessibilityManager.IsEnabled;
                    }
                }
                
                return isScreenReaderOn;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
