using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Holds either one annotation or a list, depending on the constructor used. Each constructor
    /// sets only its own field and callbacks and leaves the other group null.
    /// </summary>
    internal class AnnotationAddRemoveCommand : IChangeCommand
    {
        /// <summary>
        /// Stores the newly added/removed annotation.
        /// </summary>
        private Annotation? annotation;

        private List<Annotation>? annotations;

        /// <summary>
        /// Stores the event that occurs when redo and undo method operates on annotation.
        /// </summary>
        private Action<Annotation>? annotationUndoCallBack;

        /// <summary>
        /// Stores the event that occurs when redo and undo method operates on annotation.
        /// </summary>
        private Action<Annotation>? annotationRedoCallBack;

        private Action<List<Annotation>>? annotationsUndoCallBack;

        private Action<List<Annotation>>? annotationsRedoCallBack;

        /// <summary>
        /// Constructs a new instance for <see cref="AnnotationAddRemoveCommand"/> class.
        /// </summary>
        internal AnnotationAddRemoveCommand(Annotation annotation, Action<Annotation> annotationUndocb, Action<Annotation> annotationRedocb)
        {
            this.annotation = annotation;
            this.annotationUndoCallBack = annotationUndocb;
            this.annotationRedoCallBack = annotationRedocb;
        }

        /// <summary>
        /// The list is kept by reference, so later changes to it show up when undo or redo runs.
        /// </summary>
        internal AnnotationAddRemoveCommand(List<Annotation> annotations, Action<List<Annotation>> annotationUndocb, Action<List<Annotation>> annotationRedocb)
        {
            this.annotations = annotations;
            this.annotationsUndoCallBack = annotationUndocb;
            this.annotationsRedoCallBack = annotationRedocb;
        }

        /// <summary>
        /// To redo the annotation action.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.RequiresUnreferencedCode("The Redo method is not trim compatible")]
        public void Redo()
        {
            // Only one group is ever set, so at most one branch runs. A null callback makes this a
            // no-op.
            if (annotation != null && annotationRedoCallBack != null)
            {
                annotationRedoCallBack.Invoke(annotation);
            }
            else if (annotations != null && annotationsRedoCallBack != null)
            {
                annotationsRedoCallBack.Invoke(annotations);
            }
        }

        /// <summary>
        /// To undo the annotation action. 
        /// </summary>
        [System.Diagnostics.CodeAnalysis.RequiresUnreferencedCode("The Undo method is not trim compatible")]
        public void Undo()
        {
            // Mirrors Redo, but uses the undo callbacks instead.
            if (annotation != null && annotationUndoCallBack != null)
            {
                annotationUndoCallBack.Invoke(annotation);
            }
            else if (annotations != null && annotationsUndoCallBack != null)
            {
                annotationsUndoCallBack.Invoke(annotations);
            }
        }
    }
}
