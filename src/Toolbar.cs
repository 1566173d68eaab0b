using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.Toolbar;
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// This abstract class represents a SfPdfViewer toolbar used to show the toolbar in the pdfViewer control.
    /// </summary>
    /// <remarks>
    /// If you wish to create your own toolbar, you can inherit from this abstract class.
    /// </remarks>
    public abstract partial class Toolbar : ToolbarCollection
    {
        #region Fields
        /// <summary>
        /// Starts at true, the documented default. ChangeVisibility is not called for this initial
        /// value.
        /// </summary>
        private bool isVisible = true;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the item collection of the toolbar.
        /// </summary>
        /// <value>Use this property to get the toolbar item collection.</value>
        public ToolbarItemCollection? Items { get; internal set; }

        /// <summary>
        /// Gets or sets a String value that indicates the text of the toolbar.
        /// </summary>
        /// <value>
        /// Use this property to set the name of the toolbar when creating a custom toolbar.
        /// </value>
        public string? Name { get; internal set; }

        /// <summary>
        /// Gets or sets the value that indicates whether a to show or hide the toolbar.
        /// </summary>
        /// <value>
        /// If <see langword="true"/>, it shows the toolbar in PdfViewer.
        /// If <see langword="false"/>, it hides the toolbar in the PdfViewer. The default value is <see langword="true"/>.
        /// </value>
        /// 
        /// <example>
        /// Please refer to the below code snippet to hide the toolbar.
        /// <code>
        /// CustomToolbar toolbar = new CustomToolbar();
        /// toolbar.IsVisible = false;
        /// </code>
        /// </example>
        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            set
            {
                // ChangeVisibility runs only on an actual change, so assigning the same value
                // again does no layout work.
                if (isVisible != value)
                {
                    // The field is set before ChangeVisibility runs, so the override reads the new
                    // value from IsVisible as well as from its argument.
                    this.isVisible = value;
                    this.ChangeVisibility(this.isVisible);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether the toolbar is added in container or not.
        /// </summary>
        internal bool IsAddedInView { get; set; } = false;

        /// <summary>
        /// Gets or sets the SfToolbar object that represents the SfToolbar
        /// </summary>        
        internal SfToolbar? ScrollableToolbar { get; set; } = new SfToolbar()
        {
            DefaultPadding = 0,
            ItemSpacing = 0
        };

        /// <summary>
        /// Gets or sets the SfToolbar object that represents the SfToolbar in container.
        /// </summary>
        internal SfToolbar FixedToolbar { get; set; } = new SfToolbar()
        {
            DefaultPadding = 0,
            ItemSpacing = 0
        };
        /// <summary>
        /// Starts null. Code that reads it must check for null first.
        /// </summary>
        internal SfOverlayToolbar? OverlayToolbar { get; set; }
        /// <summary>
        /// Starts null, the same as OverlayToolbar.
        /// </summary>
        internal View? FixedToolbarView { get; set; }

        #endregion

        #region internal Methods

        /// <summary>
        /// Show or hide the toolbar in pdfViewer based on the visibility.
        /// </summary>
        /// <param name="isVisible">Boolean value to show the toolbar or not.</param>
        internal abstract void ChangeVisibility(bool isVisible);

        #endregion

        #region constructors

        /// <summary>
        /// This protected constructor used to initialize the toolbar class.
        /// </summary>
        protected Toolbar()
        {

        }
        #endregion
    }
}
