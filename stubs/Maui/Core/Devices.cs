// Stand-in for MAUI Essentials (Microsoft.Maui.Devices, .ApplicationModel, .ApplicationModel.DataTransfer, .Accessibility, .Media): a phone running Android, density 1, a display size the host sets, an in-memory clipboard, a recording launcher and screen reader, screenshots filled with a view's background colour.
using Microsoft.Maui.Dispatching;

namespace Microsoft.Maui.Devices
{
    /// <summary>
    /// A device platform.
    /// </summary>
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;

        DevicePlatform(string name) => this.name = name;

        /// <summary>Android.</summary>
        public static DevicePlatform Android { get; } = new("Android");

        /// <summary>iOS.</summary>
        public static DevicePlatform iOS { get; } = new("iOS");

        /// <summary>Compares two platforms.</summary>
        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        /// <summary>Compares two platforms.</summary>
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);

        /// <inheritdoc/>
        public bool Equals(DevicePlatform other) => string.Equals(name, other.name, StringComparison.Ordinal);

        /// <inheritdoc/>
        public override bool Equals(object? obj) => obj is DevicePlatform p && Equals(p);

        /// <inheritdoc/>
        public override int GetHashCode() => name?.GetHashCode() ?? 0;

        /// <inheritdoc/>
        public override string ToString() => name ?? string.Empty;
    }

    /// <summary>
    /// A kind of device.
    /// </summary>
    public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
    {
        readonly string name;

        DeviceIdiom(string name) => this.name = name;

        /// <summary>Phone.</summary>
        public static DeviceIdiom Phone { get; } = new("Phone");

        /// <summary>Tablet.</summary>
        public static DeviceIdiom Tablet { get; } = new("Tablet");

        /// <summary>Desktop.</summary>
        public static DeviceIdiom Desktop { get; } = new("Desktop");

        /// <summary>Compares two idioms.</summary>
        public static bool operator ==(DeviceIdiom left, DeviceIdiom right) => left.Equals(right);

        /// <summary>Compares two idioms.</summary>
        public static bool operator !=(DeviceIdiom left, DeviceIdiom right) => !left.Equals(right);

        /// <inheritdoc/>
        public bool Equals(DeviceIdiom other) => string.Equals(name, other.name, StringComparison.Ordinal);

        /// <inheritdoc/>
        public override bool Equals(object? obj) => obj is DeviceIdiom i && Equals(i);

        /// <inheritdoc/>
        public override int GetHashCode() => name?.GetHashCode() ?? 0;

        /// <inheritdoc/>
        public override string ToString() => name ?? string.Empty;
    }

    /// <summary>
    /// Information about the device.
    /// </summary>
    public interface IDeviceInfo
    {
        /// <summary>Gets the kind of device.</summary>
        DeviceIdiom Idiom { get; }

        /// <summary>Gets the platform.</summary>
        DevicePlatform Platform { get; }
    }

    /// <summary>
    /// The device: a phone running Android.
    /// </summary>
    public static class DeviceInfo
    {
        sealed class Phone : IDeviceInfo
        {
            public DeviceIdiom Idiom => DeviceIdiom.Phone;

            public DevicePlatform Platform => DevicePlatform.Android;
        }

        /// <summary>Gets the device.</summary>
        public static IDeviceInfo Current { get; } = new Phone();

        /// <summary>Gets the kind of device.</summary>
        public static DeviceIdiom Idiom => Current.Idiom;

        /// <summary>Gets the platform.</summary>
        public static DevicePlatform Platform => Current.Platform;
    }

    /// <summary>
    /// Display orientation.
    /// </summary>
    public enum DisplayOrientation
    {
        /// <summary>Unknown.</summary>
        Unknown,
        /// <summary>Portrait.</summary>
        Portrait,
        /// <summary>Landscape.</summary>
        Landscape,
    }

    /// <summary>
    /// Metrics of a display.
    /// </summary>
    public readonly struct DisplayInfo : IEquatable<DisplayInfo>
    {
        /// <summary>Creates display metrics.</summary>
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation)
        {
            Width = width;
            Height = height;
            Density = density;
            Orientation = orientation;
        }

        /// <summary>Gets the width in pixels.</summary>
        public double Width { get; }

        /// <summary>Gets the height in pixels.</summary>
        public double Height { get; }

        /// <summary>Gets the pixel density.</summary>
        public double Density { get; }

        /// <summary>Gets the orientation.</summary>
        public DisplayOrientation Orientation { get; }

        /// <inheritdoc/>
        public bool Equals(DisplayInfo other) => Width == other.Width && Height == other.Height && Density == other.Density && Orientation == other.Orientation;

        /// <inheritdoc/>
        public override bool Equals(object? obj) => obj is DisplayInfo d && Equals(d);

        /// <inheritdoc/>
        public override int GetHashCode() => HashCode.Combine(Width, Height, Density, Orientation);
    }

    /// <summary>
    /// The device display.
    /// </summary>
    public interface IDeviceDisplay
    {
        /// <summary>Gets the main display's metrics.</summary>
        DisplayInfo MainDisplayInfo { get; }
    }

    /// <summary>
    /// The device display, sized by the host (density 1).
    /// </summary>
    public static class DeviceDisplay
    {
        sealed class HostDisplay : IDeviceDisplay
        {
            public DisplayInfo MainDisplayInfo { get; set; }
        }

        static readonly HostDisplay Display = new();

        /// <summary>Gets the display.</summary>
        public static IDeviceDisplay Current => Display;

        /// <summary>Gets the main display's metrics.</summary>
        public static DisplayInfo MainDisplayInfo => Display.MainDisplayInfo;

        /// <summary>Sets the display size (the host does this).</summary>
        internal static void SetSize(double width, double height)
            => Display.MainDisplayInfo = new DisplayInfo(width, height, 1,
                width <= 0 || height <= 0 ? DisplayOrientation.Unknown : height >= width ? DisplayOrientation.Portrait : DisplayOrientation.Landscape);
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    /// <summary>
    /// The main (UI) thread: the host thread.
    /// </summary>
    public static class MainThread
    {
        /// <summary>Gets whether the caller is on the host thread.</summary>
        public static bool IsMainThread => !Dispatcher.Host.IsDispatchRequired;

        /// <summary>Runs an action on the host thread (queued when off it).</summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread)
                action();
            else
                Dispatcher.Host.Dispatch(action);
        }
    }

    /// <summary>
    /// Opens URIs in other apps.
    /// </summary>
    public interface ILauncher
    {
        /// <summary>Opens a URI; true if an app took it.</summary>
        Task<bool> OpenAsync(Uri uri);
    }

    /// <summary>
    /// The launcher; the URIs handed to it are recorded for the host.
    /// </summary>
    public static class Launcher
    {
        sealed class Recorder : ILauncher
        {
            public Task<bool> OpenAsync(Uri uri)
            {
                ArgumentNullException.ThrowIfNull(uri);
                lock (Opened)
                    Opened.Add(uri);
                return Task.FromResult(true);
            }
        }

        /// <summary>Gets the launcher.</summary>
        public static ILauncher Default { get; } = new Recorder();

        /// <summary>Gets the URIs opened so far (for the host).</summary>
        public static List<Uri> Opened { get; } = new();
    }
}

namespace Microsoft.Maui.ApplicationModel.DataTransfer
{
    /// <summary>
    /// The clipboard, held in memory.
    /// </summary>
    public static class Clipboard
    {
        static string? text;

        /// <summary>Gets whether the clipboard holds text.</summary>
        public static bool HasText => !string.IsNullOrEmpty(text);

        /// <summary>Puts text on the clipboard.</summary>
        public static Task SetTextAsync(string? value)
        {
            text = value;
            return Task.CompletedTask;
        }

        /// <summary>Gets the clipboard text.</summary>
        public static Task<string?> GetTextAsync() => Task.FromResult(text);
    }
}

namespace Microsoft.Maui.Accessibility
{
    /// <summary>
    /// Announces text to the screen reader.
    /// </summary>
    public interface ISemanticScreenReader
    {
        /// <summary>Announces text.</summary>
        void Announce(string text);
    }

    /// <summary>
    /// The screen reader; announcements are recorded.
    /// </summary>
    public static class SemanticScreenReader
    {
        sealed class Recorder : ISemanticScreenReader
        {
            public void Announce(string text)
            {
                lock (Announced)
                    Announced.Add(text);
            }
        }

        /// <summary>Gets the screen reader.</summary>
        public static ISemanticScreenReader Default { get; } = new Recorder();

        /// <summary>Gets the texts announced so far (for the host).</summary>
        public static List<string> Announced { get; } = new();
    }
}

namespace Microsoft.Maui.Media
{
    /// <summary>
    /// A captured image of a view.
    /// </summary>
    public interface IScreenshotResult
    {
        /// <summary>Gets the width in pixels.</summary>
        int Width { get; }

        /// <summary>Gets the height in pixels.</summary>
        int Height { get; }

        /// <summary>Opens the image as a PNG stream.</summary>
        Task<Stream> OpenReadAsync();

        /// <summary>Copies the image as PNG to a stream.</summary>
        Task CopyToAsync(Stream destination);
    }

    /// <summary>
    /// The screenshot of a view on the host, which renders nothing: a PNG of the view's size filled with one colour.
    /// </summary>
    internal sealed class ScreenshotResult : IScreenshotResult
    {
        readonly byte[] png;

        internal ScreenshotResult(int width, int height, Microsoft.Maui.Graphics.Color color)
        {
            Width = width;
            Height = height;
            var pixels = new int[width * height];
            Array.Fill(pixels, color.ToInt());
            using var file = new MemoryStream();
            Android.Graphics.PngWriter.Write(file, width, height, pixels);
            png = file.ToArray();
        }

        /// <inheritdoc/>
        public int Width { get; }

        /// <inheritdoc/>
        public int Height { get; }

        /// <inheritdoc/>
        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(new MemoryStream(png, false));

        /// <inheritdoc/>
        public Task CopyToAsync(Stream destination) => destination.WriteAsync(png).AsTask();
    }
}
