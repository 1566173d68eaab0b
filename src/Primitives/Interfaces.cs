using System;
using System.Diagnostics.CodeAnalysis;
using Syncfusion.Maui.Toolbar;
using Syncfusion.Pdf.Security;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Defines the change commands undo and redo actions.
    /// </summary>
    internal interface IChangeCommand
    {
        #region Methods

        /// <summary>
        /// Defines the uchange commands undo and redo actions.
        /// </summary>
        [RequiresUnreferencedCode("The Undo method is not trim compatible")]
        void Redo();

        /// <summary>
        /// Defines the change commands undo and redo actions.
        /// </summary>
        [RequiresUnreferencedCode("The Undo method is not trim compatible")]
        void Undo();

        #endregion
    }

    /// <summary>
    /// Defines an annotation object.
    /// </summary>
    internal interface IAnnotationView
    {
        #region Properties

        /// <summary>
        /// Gets the PDF viewer annotation.
        /// </summary>
        Annotation Annotation { get; }

        #endregion
    }

    /// <summary>
    /// Defines the actions of integrated signature dialog.
    /// </summary>
    internal interface IIntegratedSigatureDialog
    {
        #region Event

        /// <summary>
        /// Occurs when the signature is created.
        /// </summary>
        internal event EventHandler SignatureCreated;

        /// <summary>
        /// Occurs when the signature dialog is closed.
        /// </summary>
        internal event EventHandler CloseRequested;

        #endregion
    }

    /// <summary>
    /// Defines the signature create view.
    /// </summary>
    internal interface ISignatureCreateView
    {
        #region Method

        /// <summary>
        /// Invoked when clear the signature.
        /// </summary>
        internal void Reset();

        /// <summary>
        /// Gets the signature item on signature view
        /// </summary>
        internal SignatureItem GetSignatureItem();

        #endregion
    }
}
