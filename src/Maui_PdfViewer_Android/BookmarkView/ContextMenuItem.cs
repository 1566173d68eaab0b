namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a class that defines the name and icon of a Annotation.
    /// </summary>
    internal class ContextMenuItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContextMenuItem"/> class.
        /// </summary>
        /// <param name="name">Represents the name of the annotation type.</param>
        /// <param name="icon">Represents the icon of the annotation type.</param>
        public ContextMenuItem(string name, string icon)
        {
            // Name and icon are stored exactly as passed, with no checks on either string.
            this.Name = name;
            this.Icon = icon;
        }

        /// <summary>
        /// Gets or sets the name of the annotation type.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the icon of the annotation type.
        /// </summary>
        public string Icon { get; set; }
    }
}
