// Stand-in for MAUI (Microsoft.Maui, Microsoft.Maui.Handlers): the element/view interfaces and the host's plain handlers.
using Microsoft.Maui.Graphics;
namespace Microsoft.Maui
{
    /// <summary>
    /// An element of the cross-platform tree.
    /// </summary>
    public interface IElement
    {
        /// <summary>Gets the parent.</summary>
        IElement? Parent { get; }

        /// <summary>Gets or sets the handler.</summary>
        IElementHandler? Handler { get; set; }
    }

    /// <summary>
    /// The transform of a view.
    /// </summary>
    public interface ITransform
    {
    }

    /// <summary>
    /// A view of the cross-platform tree.
    /// </summary>
    public interface IView : IElement, ITransform
    {
        /// <summary>Gets the requested width (-1 when not set).</summary>
        double Width { get; }

        /// <summary>Gets the requested height (-1 when not set).</summary>
        double Height { get; }

        /// <summary>Gets the size wanted by the last measure.</summary>
        Size DesiredSize { get; }

        /// <summary>Measures the view.</summary>
        Size Measure(double widthConstraint, double heightConstraint);

        /// <summary>Places the view.</summary>
        Size Arrange(Rect bounds);
    }

    /// <summary>
    /// A view that shows text.
    /// </summary>
    public interface IText
    {
        /// <summary>Gets the text.</summary>
        string Text { get; }
    }

    /// <summary>
    /// A view that measures and arranges its own content.
    /// </summary>
    public interface ICrossPlatformLayout
    {
        /// <summary>Measures the content.</summary>
        Size CrossPlatformMeasure(double widthConstraint, double heightConstraint);

        /// <summary>Arranges the content in the given bounds (in the view's own coordinates).</summary>
        Size CrossPlatformArrange(Rect bounds);
    }

    /// <summary>
    /// The context handlers are created in.
    /// </summary>
    public interface IMauiContext
    {
        /// <summary>Gets the services.</summary>
        IServiceProvider Services { get; }
    }

    /// <summary>
    /// Connects an element to its platform view.
    /// </summary>
    public interface IElementHandler
    {
        /// <summary>Gets the platform view (null on the host unless a platform view is provided).</summary>
        object? PlatformView { get; }

        /// <summary>Gets the element.</summary>
        IElement? VirtualView { get; }

        /// <summary>Gets the context.</summary>
        IMauiContext? MauiContext { get; }

        /// <summary>Sets the context.</summary>
        void SetMauiContext(IMauiContext mauiContext);

        /// <summary>Connects the element.</summary>
        void SetVirtualView(IElement view);

        /// <summary>Disconnects the element.</summary>
        void DisconnectHandler();
    }

    /// <summary>
    /// Connects a view to its platform view.
    /// </summary>
    public interface IViewHandler : IElementHandler
    {
        /// <summary>Gets the view.</summary>
        new IView? VirtualView { get; }
    }
}

namespace Microsoft.Maui.Handlers
{
    /// <summary>
    /// The base of element handlers.
    /// </summary>
    public abstract class ElementHandler : IElementHandler
    {
        /// <inheritdoc/>
        public object? PlatformView { get; protected set; }

        /// <inheritdoc/>
        public IElement? VirtualView { get; private set; }

        /// <inheritdoc/>
        public IMauiContext? MauiContext { get; private set; }

        /// <inheritdoc/>
        public virtual void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;

        /// <inheritdoc/>
        public virtual void SetVirtualView(IElement view)
        {
            VirtualView = view;
            if (view.Handler != this)
                view.Handler = this;
        }

        /// <inheritdoc/>
        public void DisconnectHandler()
        {
            IElement? view = VirtualView;
            VirtualView = null;
            if (view != null && view.Handler == this)
                view.Handler = null;
        }
    }

    /// <summary>
    /// The base of view handlers.
    /// </summary>
    public abstract class ViewHandler : ElementHandler, IViewHandler
    {
        IView? IViewHandler.VirtualView => VirtualView as IView;
    }

    /// <summary>
    /// The host's plain handler of an element.
    /// </summary>
    sealed class StandInElementHandler : ElementHandler
    {
    }

    /// <summary>
    /// The host's plain handler of a view.
    /// </summary>
    sealed class StandInViewHandler : ViewHandler
    {
        public override void SetVirtualView(IElement view)
        {
            base.SetVirtualView(view);
            PlatformView ??= Platform.ElementExtensions.CreatePlatformView(view);
        }
    }
}
