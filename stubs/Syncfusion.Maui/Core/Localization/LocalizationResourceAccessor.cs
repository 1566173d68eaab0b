// Stand-in for Syncfusion.Maui.Core.Localization (LocalizationResourceAccessor): localized strings from a ResourceManager.
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Syncfusion.Maui.Core.Localization
{
    /// <summary>
    /// Looks strings up in the resource manager the application sets (or the control's default resources),
    /// for the current culture.
    /// </summary>
    public class LocalizationResourceAccessor
    {
        static ResourceManager? defaultResourceManager;

        /// <summary>Gets or sets the resource manager set by the application.</summary>
        public static ResourceManager? ResourceManager { get; set; }

        /// <summary>Gets or sets the culture used for look-ups; the current UI culture when null.</summary>
        public static CultureInfo? Culture { get; set; }

        /// <summary>
        /// Uses the resources named <paramref name="baseName"/> in the calling assembly as the default ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeDefaultResource(string baseName)
        {
            var assembly = Assembly.GetCallingAssembly();
            if (assembly.GetManifestResourceNames().Contains(baseName + ".resources"))
                defaultResourceManager = new ResourceManager(baseName, assembly);
            ResourceManager ??= defaultResourceManager;
        }

        /// <summary>
        /// Gets the string for the key in the set resources and culture, or null when there is none.
        /// </summary>
        public static string? GetString(string key)
        {
            var culture = Culture ?? CultureInfo.CurrentUICulture;
            foreach (var manager in new[] { ResourceManager, defaultResourceManager })
            {
                if (manager == null)
                    continue;
                try
                {
                    var value = manager.GetString(key, culture);
                    if (!string.IsNullOrEmpty(value))
                        return value;
                }
                catch (MissingManifestResourceException)
                {
                }
            }

            return null;
        }
    }
}
