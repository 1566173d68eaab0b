using Microsoft.Maui.Controls;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents a keyboard gesture manager. 
    /// </summary>
    internal class KeyboardGestureManager : IKeyboardListener
    {
        #region Fields

        SfPdfViewer? m_pdfViewer = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyboardGestureManager"/> class.
        /// </summary>
        /// <param name="pdfViewer">Represents the pdf viewer</param>
        internal KeyboardGestureManager(SfPdfViewer pdfViewer)
        {
            // Registering in the constructor means every instance receives the viewer's key events
            // from the moment it is created.
            this.m_pdfViewer = pdfViewer;            
            this.m_pdfViewer.AddKeyboardListener(this);            
        }

        #endregion

        #region Events
        /// <inheritdoc/>
        [System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessageAttribute("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break functionality when trimming application code", Justification = "<Pending>")]
        public void OnKeyDown(KeyEventArgs e)
        {

        }
        /// <inheritdoc/>
        public void OnKeyUp(KeyEventArgs e)
        {
        }

        #endregion
    }
}
