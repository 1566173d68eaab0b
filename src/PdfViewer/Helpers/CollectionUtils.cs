/*
 * Splits the difference between two integer lists into the values added and the values removed,
 * leaving both outputs null when both inputs are null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Utilities to be used in the collection.
    /// </summary>
    internal class CollectionUtils
    {
        #region Methods

        #region Internal Methods

        internal static void CompareLists(List<int>? oldList, List<int>? newList, out List<int>? addedItems, out List<int>? removedItems)
        {
            addedItems = null;
            removedItems = null;
            if (oldList == null && newList == null)
                return;
            // A null list counts as empty, but the other output stays null rather than empty: a
            // null oldList gives only addedItems, a copy of newList.
            if (oldList == null)
            {
                if (newList != null)
                    addedItems = new List<int>(newList);
            }
            else if (newList == null)
            {
                removedItems = new List<int>(oldList);
            }
            else
            {
                if (oldList != null && newList != null)
                {
                    // Membership is tested with Contains, so duplicates are kept: old [1, 1, 2]
                    // and new [2, 3] give removed [1, 1] and added [3].
                    removedItems = oldList.Where(i => !newList.Contains(i)).ToList();
                    addedItems = newList.Where(i => !oldList.Contains(i)).ToList();
                }
            }
        }

        #endregion

        #endregion
    }
}
