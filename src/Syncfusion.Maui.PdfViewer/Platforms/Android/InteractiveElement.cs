using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents an interactive element on a page.
    /// </summary>
    internal class InteractiveElement : SfView
    {
        /// <summary>
        /// Gets or sets unscaled bounds.
        /// </summary>
        internal Rect UnscaledBounds { get; set; }

        /// <summary>
        /// To set the page number.
        /// </summary>
        internal int PageNumber
        {
            // Only a setter is provided; callers assign the page number and the value is kept in
            // the private field.
            set
            {
                this.pageNumber = value;
            }
        }

        int pageNumber;

        /// <summary>
        ///  Initializes a new instance of the <see cref="InteractiveElement"/> class.
        /// </summary>
        public InteractiveElement() 
        { 
        }
    }
}
