// Stand-in for MAUI (Microsoft.Maui.Controls): Image, ImageSource and StreamImageSource.
namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// Where an image's data comes from.
    /// </summary>
    public abstract class ImageSource : Element
    {
        /// <summary>Creates a source that reads the image from the stream <paramref name="stream"/> returns.</summary>
        public static ImageSource FromStream(Func<Stream?> stream)
        {
            ArgumentNullException.ThrowIfNull(stream);
            return new StreamImageSource { Stream = token => Task.FromResult(stream()) };
        }
    }

    /// <summary>
    /// An image source read from a stream.
    /// </summary>
    public sealed class StreamImageSource : ImageSource
    {
        /// <summary>Gets or sets the function that opens the stream.</summary>
        public Func<CancellationToken, Task<Stream?>>? Stream { get; set; }
    }

    /// <summary>
    /// A view that shows an image.
    /// </summary>
    public class Image : View
    {
        /// <summary>Bindable property for <see cref="Source"/>.</summary>
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(Image), null);

        /// <summary>Gets or sets the image source.</summary>
        public ImageSource? Source
        {
            get => (ImageSource?)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        /// <summary>Gets or sets how the image fills the view.</summary>
        public Aspect Aspect { get; set; }
    }
}
