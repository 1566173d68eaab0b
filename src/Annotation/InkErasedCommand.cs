/*
 * Undoes and redoes an ink erase by swapping the point collections of a group of ink annotations
 * between their before and after states. The three lists are matched by position, so oldValues[i]
 * and newValues[i] belong to inkAnnotations[i]. Both value lists must therefore be at least as
 * long as the annotation list. An annotation whose erased state has no points is passed to a
 * callback on both redo and undo.
 */
using System;
using System.Collections.Generic;

namespace Syncfusion.Maui.PdfViewer
{
    internal class InkErasedCommand : IChangeCommand
    {
        private List<InkAnnotation> inkAnnotations;
        private List<List<List<float>>> oldValues;
        private List<List<List<float>>> newValues;
        private Action<Annotation>? annotationUndoCallBack;
        private Action<Annotation>? annotationRedoCallBack;

        public InkErasedCommand(List<InkAnnotation> inkAnnotations, List<List<List<float>>> oldValues, List<List<List<float>>> newValues, Action<Annotation>? annotationUndocb, Action<Annotation>? annotationRedocb)
        {
            this.inkAnnotations = inkAnnotations;
            this.oldValues = oldValues;
            this.newValues = newValues;
            this.annotationUndoCallBack = annotationUndocb;
            this.annotationRedoCallBack = annotationRedocb;
        }

        [System.Diagnostics.CodeAnalysis.RequiresUnreferencedCode("The Redo method is not trim compatible")]
        public void Redo()
        {
            int i = 0;
            if (inkAnnotations != null)
            {
                foreach (var inkAnnotation in inkAnnotations)
                {
                    // An empty after-erase list means the whole stroke was erased, so the redo
                    // callback is handed that annotation.
                    inkAnnotation.PointsCollection = newValues[i];
                    if (newValues[i].Count == 0 && annotationRedoCallBack != null)
                    {
                        this.annotationRedoCallBack.Invoke((Annotation)inkAnnotation);
                    }
                    i++;
                }
            }
        }

        [System.Diagnostics.CodeAnalysis.RequiresUnreferencedCode("The Undo method is not trim compatible")]
        public void Undo()
        {
            int i = 0;
            if (inkAnnotations != null)
            {
                foreach (var inkAnnotation in inkAnnotations)
                {
                    inkAnnotation.PointsCollection = oldValues[i];
                    // The test reads newValues, not oldValues, so the undo callback runs for
                    // exactly the annotations whose erased state was empty, the same ones the redo
                    // callback receives.
                    if (newValues[i].Count == 0 && annotationUndoCallBack != null)
                    {
                        this.annotationUndoCallBack.Invoke((Annotation)inkAnnotation);
                    }
                    i++;
                }
            }
        }

    }
}
