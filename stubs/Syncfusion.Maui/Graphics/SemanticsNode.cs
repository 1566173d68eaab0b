// Stand-in for Syncfusion.Maui.Graphics.Internals (SemanticsNode): an accessibility node of a drawn view.
namespace Syncfusion.Maui.Graphics.Internals
{
    /// <summary>
    /// An accessibility node: an area of a drawn view and the text read for it.
    /// </summary>
    public class SemanticsNode
    {
        /// <summary>Gets or sets the area of the node in the view.</summary>
        public Rect Bounds { get; set; }

        /// <summary>Gets or sets the text read for the node.</summary>
        public string Text { get; set; } = string.Empty;
    }
}
