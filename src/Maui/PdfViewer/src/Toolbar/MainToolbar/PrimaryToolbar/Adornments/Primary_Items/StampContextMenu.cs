namespace Syncfusion.Maui.PdfViewer
{
    internal partial class StampContextMenu : Toolbar
    {
        #region Methods
        #region Inernal Methods

        /// <summary>
        /// Changes the visibility of the view.
        /// </summary>
        /// <param name="e">The visibility to set.</param>
        internal override void ChangeVisibility(bool e)
        {
        }
        #endregion
        #endregion
    }
}
