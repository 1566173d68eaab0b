namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Members of <see cref="InkAnnotationView"/> that the annotation container uses.
    /// </summary>
    internal partial class InkAnnotationView
    {
        private Rect initialBounds;

        /// <summary>
        /// Gets or sets the bounds, in the annotation container, that the ink points of the view are laid out for; setting them lays the view out there.
        /// </summary>
        internal Rect InitialBounds
        {
            get => initialBounds;
            set
            {
                initialBounds = value;
                AbsoluteLayout.SetLayoutBounds(this, value);
            }
        }
    }
}
