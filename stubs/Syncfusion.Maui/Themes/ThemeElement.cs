// Stand-in for Syncfusion.Maui.Themes (IThemeElement, ThemeElement): theme change notifications for themed elements.
namespace Syncfusion.Maui.Themes
{
    /// <summary>
    /// An element whose look follows the application's theme.
    /// </summary>
    public interface IThemeElement
    {
        /// <summary>Called when the control's theme changes; an element with nothing to update keeps this empty one.</summary>
        void OnControlThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>Called when the common theme changes; an element with nothing to update keeps this empty one.</summary>
        void OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }
    }

    /// <summary>
    /// Hands themed elements their theme: the theme named by the application resource with the control's key
    /// (else "Default"); the elements then take their keys' values from the application's resources.
    /// </summary>
    public static class ThemeElement
    {
        const string DefaultTheme = "Default";

        /// <summary>
        /// Applies the current theme of <paramref name="controlKey"/> to the element.
        /// </summary>
        public static void InitializeThemeResources(IThemeElement element, string controlKey)
        {
            string theme = DefaultTheme;
            if (Application.Current?.Resources is ResourceDictionary resources && resources.TryGetValue(controlKey, out var value) && value is string name)
                theme = name;
            element.OnCommonThemeChanged(DefaultTheme, theme);
            element.OnControlThemeChanged(DefaultTheme, theme);
        }
    }
}
