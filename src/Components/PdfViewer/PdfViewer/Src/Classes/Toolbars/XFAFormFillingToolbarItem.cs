using Syncfusion.PdfViewerCore;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents XFA form fill toolbar item model.
    /// </summary>
    internal class XFAFormFillingToolbarItem
    {
        /// <summary>
        /// Gets or sets the task owner of this toolbar item model.
        /// </summary>
        public PdfFormFieldsTaskOwner? Owner { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the current task is remaining to create.
        /// </summary>
        public bool IsCreatePending { get; set; } = false;

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public string? Id { get; set; } = null;

        /// <summary>
        /// Gets or sets the preferred toolbar item index.
        /// </summary>
        public int DefaultIndex { get; set; } = 0;

        /// <summary>
        /// Gets or sets the toolbar item should with to handle multi instance
        /// </summary>
        public bool IsMultiInstance { get; set; } = false;
    }
}
