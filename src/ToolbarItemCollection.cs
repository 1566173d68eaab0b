using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Toolbar;
using System.Collections.Generic;
using System.Linq;
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    ///CLass is used to collect toolbarItems
    /// </summary>
    public class ToolbarItemCollection
    {
        private Toolbar Toolbar;
        /// <summary>
        /// The next position to hand out. It only grows and is never reused.
        /// </summary>
        private int index = 0;
        #region Constructor
        internal ToolbarItemCollection(Toolbar pdfViewerToolbar)
        {
            this.Toolbar = pdfViewerToolbar;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Get the integer value that represents the count of the toolbar items and set the integer value.
        /// </summary>
        public int Count { get; internal set; } = 0;


        private List<ToolbarItem> toolbarItemList = new List<ToolbarItem>();
        /// <summary>
        /// Count changes only through AddExistingItem, so edits made directly through this list are
        /// not reflected in Count.
        /// </summary>
        internal List<ToolbarItem> toolbarItems => this.toolbarItemList;
        #endregion

        #region private method
        /// <summary>
        /// return the toolbar items
        /// </summary>
        public ToolbarItem this[int index]
        {
            get
            {
                return this.toolbarItems[index];
            }
        }
        /// <summary>
        /// Method to get the items using name
        /// </summary>
        /// <param name="name">toolbarItem name</param>
        public ToolbarItem? GetByName(string name)
        {
            // Returns the first item whose name matches exactly, or null when none matches.
            return this.toolbarItems?.FirstOrDefault(toolbar => toolbar?.Name == name);
        }
        #endregion

        #region Internal Method
        /// <summary>
        /// This method is used to add the other toolbar items excluding default toolbar items for pdfViewer.
        /// </summary>
        /// <param name="item"></param>
        internal void AddExistingItem(ToolbarItem item)
        {
            this.Count++;
            // Positions follow insertion order: the first item gets 0, the second 1, and so on.
            item.Index = index++;
            this.toolbarItems.Add(item);
        }
        #endregion
    }
}
