using Syncfusion.Maui.Toolbar;
using Microsoft.Maui.Dispatching;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// The view state that the desktop toolbars animate when they are shown or hidden.
    /// </summary>
    public abstract partial class Toolbar : IAnimatable
    {
        #region Properties

        /// <summary>
        /// Gets the view that shows the toolbar.
        /// </summary>
        internal View ToolbarView => FixedToolbarView ?? (View?)ScrollableToolbar ?? FixedToolbar;

        /// <summary>
        /// Gets or sets a value indicating whether a show/hide animation may start (false while one runs).
        /// </summary>
        internal bool Animate { get; set; } = true;

        /// <summary>
        /// Gets or sets the opacity of the toolbar's view.
        /// </summary>
        internal double Opacity
        {
            get => ToolbarView.Opacity;
            set
            {
                if (ToolbarView.Opacity != value)
                {
                    ToolbarView.Opacity = value;
                    OpacityChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Gets the dispatcher of the toolbar's view.
        /// </summary>
        internal IDispatcher Dispatcher => ToolbarView.Dispatcher;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when <see cref="Opacity"/> changes.
        /// </summary>
        internal event EventHandler? OpacityChanged;

        /// <summary>
        /// Occurs when the size of the toolbar's view changes.
        /// </summary>
        internal event EventHandler? SizeChanged
        {
            add => ToolbarView.SizeChanged += value;
            remove => ToolbarView.SizeChanged -= value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Keeps a resized toolbar fully shown while it is visible.
        /// </summary>
        internal void OnSizeChanged(object? sender, EventArgs e)
        {
            if (IsVisible && Animate)
                ToolbarView.Opacity = 1;
        }

        /// <summary>
        /// Shows the toolbar's view while it has some opacity and hides it when it is fully transparent.
        /// </summary>
        internal void OnVisibilityChange(object? sender, EventArgs e)
        {
            ToolbarView.IsVisible = Opacity > 0;
        }

        /// <summary>
        /// Clears and disposes the toolbars that show this toolbar's items.
        /// </summary>
        internal void DisposeToolbars()
        {
            OpacityChanged = null;
            foreach (SfToolbar? toolbar in new[] { ScrollableToolbar, FixedToolbar, OverlayToolbar })
            {
                toolbar?.Items?.Clear();
                toolbar?.Dispose();
            }

            ScrollableToolbar = null;
            OverlayToolbar = null;
            FixedToolbarView = null;
        }

        #endregion

        /// <summary>Begins a batch of animated changes; the toolbar view applies each change as it comes.</summary>
        void IAnimatable.BatchBegin()
        {
        }

        /// <summary>Commits a batch of animated changes.</summary>
        void IAnimatable.BatchCommit()
        {
        }
    }
}
