using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Toolbar;
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// This class is used to defined about toolbar item.
    /// </summary>
    public class ToolbarItem
    {
        #region Fields
        /// <summary>
        /// Written through Index but never read in this class.
        /// </summary>
        private int? index;

        #endregion

        #region Construstor
        /// <summary>
        /// This class is used to set view and it's layout sizing.
        /// </summary>
        public ToolbarItem(View view, string name)
        {
            // Both the view and the name are required. The name is how GetByName finds the item.
            this.View = view;
            this.Name = name;
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Sets the index of the toolbar item.
        /// </summary>
        internal int? Index
        {
            // Write-only; the collection sets it to the insertion position.
            set { this.index = value; }
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets whether the toolbar is visible or not.
        /// </summary>
        public bool IsVisible => true;

        /// <summary>
        /// Gets or sets the name of the toolbar item which will be displayed in the toolbar.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the view of the toolbar item.
        /// </summary>
        internal View View { get; set; }


        #endregion
    }
}
