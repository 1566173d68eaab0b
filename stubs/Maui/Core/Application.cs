// Stand-in for MAUI (Microsoft.Maui.Controls): Page, ContentPage, Window and Application.
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// A screen of the application.
    /// </summary>
    public class Page : VisualElement
    {
        /// <summary>The bindable property of <see cref="Padding"/>.</summary>
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Page), Thickness.Zero,
            propertyChanged: (b, o, n) => ((Page)b).InvalidateMeasure());

        /// <summary>Gets or sets the padding.</summary>
        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty)!;
            set => SetValue(PaddingProperty, value);
        }
    }

    /// <summary>
    /// A page with a single content view.
    /// </summary>
    public class ContentPage : Page, ICrossPlatformLayout
    {
        /// <summary>The bindable property of <see cref="Content"/>.</summary>
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPage), null,
            propertyChanged: (b, o, n) =>
            {
                var page = (ContentPage)b;
                if (o is View old)
                    page.RemoveLogicalChild(old);
                if (n is View view)
                    page.AddLogicalChild(view);
                page.InvalidateMeasure();
            });

        /// <summary>Gets or sets the content.</summary>
        public View? Content
        {
            get => (View?)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        /// <inheritdoc/>
        public Size CrossPlatformMeasure(double widthConstraint, double heightConstraint) => SingleContent.Measure(Content, Padding, widthConstraint, heightConstraint);

        /// <inheritdoc/>
        public Size CrossPlatformArrange(Rect bounds) => SingleContent.Arrange(Content, Padding, bounds);
    }

    /// <summary>
    /// A window showing a page; the host lays the page out at the window's size.
    /// </summary>
    public class Window : NavigableElement
    {
        Page? page;
        bool layoutQueued;

        /// <summary>Creates a window.</summary>
        public Window()
        {
        }

        /// <summary>Creates a window showing a page.</summary>
        public Window(Page page) => Page = page;

        /// <summary>Gets or sets the page.</summary>
        public Page? Page
        {
            get => page;
            set
            {
                if (ReferenceEquals(page, value))
                    return;
                if (page != null)
                    RemoveLogicalChild(page);
                page = value;
                if (page != null)
                    AddLogicalChild(page);
                RequestLayout();
            }
        }

        /// <summary>Gets the width.</summary>
        public double Width { get; internal set; }

        /// <summary>Gets the height.</summary>
        public double Height { get; internal set; }

        /// <summary>Queues a layout pass on the host dispatcher.</summary>
        internal void RequestLayout()
        {
            if (layoutQueued || Handler == null)
                return;
            layoutQueued = true;
            Dispatching.Dispatcher.Host.Dispatch(() =>
            {
                layoutQueued = false;
                LayoutPass();
            });
        }

        /// <summary>Lays the page out at the window's size.</summary>
        internal void LayoutPass()
        {
            if (page == null)
                return;
            page.Measure(Width, Height);
            page.Arrange(new Rect(0, 0, Width, Height));
        }
    }

    /// <summary>
    /// The application: its resources and windows.
    /// </summary>
    public class Application : Element
    {
        readonly List<Window> windows = new();
        ResourceDictionary? resources;

        /// <summary>Creates the application and makes it current.</summary>
        public Application() => Current = this;

        /// <summary>Gets or sets the current application.</summary>
        public static Application? Current { get; set; }

        /// <summary>Gets or sets the application resources.</summary>
        public ResourceDictionary Resources
        {
            get => resources ??= new ResourceDictionary();
            set
            {
                IEnumerable<string> keys = (resources?.Keys ?? Enumerable.Empty<string>()).Concat(value?.Keys ?? Enumerable.Empty<string>()).ToList();
                resources = value;
                OnResourcesChanged(keys);
            }
        }

        /// <summary>Gets the windows.</summary>
        public IReadOnlyList<Window> Windows => windows;

        internal override ResourceDictionary? LocalResources => resources;

        internal void AddWindow(Window window)
        {
            windows.Add(window);
            AddLogicalChild(window);
        }
    }
}
