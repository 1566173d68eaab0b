// Stand-in for MAUI (Microsoft.Maui.Handlers): EntryHandler and EditorHandler, whose platform view is the Android edit text.
using AndroidX.AppCompat.Widget;

namespace Microsoft.Maui.Handlers
{
    /// <summary>
    /// The handler of an <see cref="Microsoft.Maui.Controls.Entry"/>.
    /// </summary>
    public class EntryHandler : ViewHandler
    {
        /// <summary>Gets the Android edit text behind the entry.</summary>
        public new AppCompatEditText PlatformView => (AppCompatEditText)base.PlatformView!;

        /// <inheritdoc/>
        public override void SetVirtualView(IElement view)
        {
            base.PlatformView ??= Platform.ElementExtensions.CreatePlatformView(view);
            base.SetVirtualView(view);
        }
    }

    /// <summary>
    /// The handler of an <see cref="Microsoft.Maui.Controls.Editor"/>.
    /// </summary>
    public class EditorHandler : ViewHandler
    {
        /// <summary>Gets the Android edit text behind the editor.</summary>
        public new AppCompatEditText PlatformView => (AppCompatEditText)base.PlatformView!;

        /// <inheritdoc/>
        public override void SetVirtualView(IElement view)
        {
            base.PlatformView ??= Platform.ElementExtensions.CreatePlatformView(view);
            base.SetVirtualView(view);
        }
    }
}
