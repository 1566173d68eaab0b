using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Carries a request to turn panning on or off, with the pointer device type behind it.
    /// </summary>
    internal class PanModeChangeRequestedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether panning is enabled.
        /// </summary>
        internal bool EnablePan { get; set; }

        /// <summary>
        /// Gets or sets the type of the device.
        /// </summary>
        private Syncfusion.Maui.Core.Internals.PointerDeviceType pointerDeviceType;
        /// <summary>
        /// Write-only: the device type goes into a private field and cannot be read back through
        /// this property.
        /// </summary>
        internal PointerDeviceType PointerType
        {
            set => pointerDeviceType = value;
        }

        /// <summary>
        /// Initializes a new instance of the PanModeChangeRequestedEventArgs class.
        /// </summary>
        /// <param name="e">PdfViewer switches the panmode based on event args.</param>
        /// <param name="i">PdfViewer switches the panmode based on device used.</param>
        public PanModeChangeRequestedEventArgs(bool e, Syncfusion.Maui.Core.Internals.PointerDeviceType i)
        {
            EnablePan = e;
            PointerType = i;
        }
    }
}
