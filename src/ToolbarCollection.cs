using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Syncfusion.Maui.ListView;
using Syncfusion.Maui.Toolbar;
using System.Collections.Generic;
using System.Linq;
namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    ///CLass is used to collect toolbarItems
    /// </summary>
    public class ToolbarCollection
    {
        #region Constructor

        /// <summary>
        /// The constructor is internal, so code outside the assembly can read toolbars but cannot
        /// create collections or add to them.
        /// </summary>
        internal ToolbarCollection()
        {
        }
        #endregion
        #region Property

        /// <summary>
        /// Get the integer value that represents the count of the toolbar items and set the integer value.
        /// </summary>
        public int Count { get; internal set; } = 0;
        #endregion

        #region Fields
        private List<Toolbar> toolbars = new List<Toolbar>();
        #endregion

        #region Private methods
        /// <summary>
        /// Method to index the toolbar
        /// </summary>
        public Toolbar this[int index]
        {
            get
            {
                // An index outside 0 to Count - 1 throws ArgumentOutOfRangeException from the
                // list.
                return this.toolbars[index];
            }
            internal set
            {
                this.toolbars[index] = value;
            }
        }

        /// <summary>
        /// Method to get the items using name
        /// </summary>
        /// <param name="name">toolbar name</param>
        public Toolbar? GetByName(string name)
        {
            // Returns the first toolbar whose name matches exactly, using ordinal, case-sensitive
            // comparison, or null when none matches.
            return this.toolbars?.FirstOrDefault(toolbar => toolbar?.Name == name);
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Method to add items to collection
        /// </summary>
        /// <param name="toolbar">Toolbar element</param>
        internal void Add(Toolbar toolbar)
        {
            // Count is kept by hand beside the list and must change together with every add.
            this.Count++;
            this.toolbars.Add(toolbar);
        }
        #endregion
    }
}
