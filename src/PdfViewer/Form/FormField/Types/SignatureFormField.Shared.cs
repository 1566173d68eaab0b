/*
 * Links a PDF signature field to an ink or stamp annotation and keeps that annotation in step with
 * the field. On construction it builds one widget per field item, or a single widget from the
 * field's own bounds when there are no items, with bounds adjusted for page rotation. Assigning
 * Signature flags the annotation as a form-field signature and fits it into the first widget. Ink
 * points are rescaled at once, while a stamp is fitted later, when its view's size changes and its
 * bounds location is still empty. A PropertyChanged handler mirrors ReadOnly and IsHidden onto the
 * annotation, and Save writes visibility and border settings back to the loaded field.
 */
using Syncfusion.Pdf.Parsing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>        
    /// SignatureFormField class represents a form field rendered when the PDF form is rendered in the <see cref="SfPdfViewer"/> control. 
    /// The <see cref="SignatureFormField"/> holds a signature annotation, which can be retrieved from the <see cref="Signature"/> property.
    /// </summary>
    public class SignatureFormField : FormField
    {
        /// <summary>
        /// Holds the signature value.
        /// </summary>
        private object signature;

        /// <summary>
        /// Gets the associated signature annotation. 
        /// The signature annotation type can be Ink signature or Custom stamp annotation. 
        /// This can be assigned for the form field using <see cref="Signature"/> property.
        /// </summary>
        internal object AssociatedSignature { get; private set; }

        /// <summary>
        /// Gets or sets the signature annotation. 
        /// The signature annotation type can be Ink signature or Custom stamp annotation.
        /// </summary>  
        public object Signature
        {
            get
            {
                return signature;
            }
            set
            {
                // Nothing happens, and no notification is raised, when the value is unchanged or
                // the field is ReadOnly. That also means Reset cannot clear the signature of a
                // read-only field.
                if (signature != value && !ReadOnly)
                {
                    object oldValue = signature;
                    // On clearing, only IsFormFieldSignature is turned off on the outgoing
                    // annotation. Its IsSignature flag is left as it was.
                    if (value == null)
                    {
                        if (signature is InkAnnotation)
                        {
                            ((InkAnnotation)signature).IsFormFieldSignature = false;
                        }
                        else if (signature is StampAnnotation)
                        {
                            ((StampAnnotation)signature).IsFormFieldSignature = false;
                        }
                    }
                    // AssociatedSignature is only updated for non-null values, so after clearing
                    // it still refers to the last assigned annotation.
                    signature = value;
                    if (signature != null)
                    {
                        AssociatedSignature = value;
                        if (signature is InkAnnotation ink)
                        {
                            ink.IsSignature = true;
                            ink.IsFormFieldSignature = true;
                            // Ink is fitted immediately by rewriting its PointsCollection into the
                            // first widget's bounds.
                            ScalePointsToFitSignatureField();
                        }
                        else if (signature is StampAnnotation stamp)
                        {
                            stamp.IsSignature = true;
                            stamp.IsCustomStamp = true;
                            stamp.IsFormFieldSignature = true;
                            // Stamp fitting depends on the view's SizeChanged event. When View is
                            // null at this point, no fitting hook is attached.
                            if (stamp.View != null)
                                stamp.View.SizeChanged += StampView_SizeChanged;
                        }
                    }
                    // The notification is raised for both assignment and clearing, and carries the
                    // previous and new annotation.
                    OnPropertyChanged("Signature", oldValue, signature);
                }
            }
        }

        /// <summary>
        /// Handles the size changed event of the StampView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An EventArgs that contains the event data.</param>
        private void StampView_SizeChanged(object sender, EventArgs e)
        {
            // Fitting runs only while the stamp's bounds location is still empty, so a stamp that
            // already has a position is not moved by later resizes.
            if (signature is StampAnnotation stamp && stamp.Bounds.Location.IsEmpty)
                ScaleStampSignatureToFitSiagntureField();
        }
        /// <summary>
        /// Sets both backing values directly. This bypasses the ReadOnly check, the signature
        /// flags, the fitting and the change notification that the Signature setter performs.
        /// </summary>
        internal void SetSignature(Annotation signature)
        {
            this.signature = signature;
            AssociatedSignature = signature;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignatureFormField"/> class.
        /// </summary>
        /// <param name="field">The loaded PdfLoadedSignatureField object to get the properties.</param>
        /// <param name="index">The index of the field in control.</param>
        /// <param name="token">The token to check the cancellation</param>
        internal SignatureFormField(PdfLoadedSignatureField field, int index, CancellationToken token) : base(field, index)
        {
            // The field counts as hidden when its visibility is Hidden or when Visible is false.
            SetHidden(field.Visibility != Syncfusion.Pdf.Interactive.PdfFormFieldVisibility.Hidden && field.Visible ? false : true);
            // Without items, a single widget is built from the field's own bounds, and the
            // constructor's index is passed as the widget's page index.
            if (field.Items.Count == 0)
            {
                RectF bounds = new(field.Bounds.X, field.Bounds.Y, field.Bounds.Width, field.Bounds.Height);
                // The bounds are remapped using the page size and rotation, so the widget lines up
                // with the page as displayed.
                bounds = (RectF)ConversionUtil.AdjustForRotation(field.Page.Size.Width, (double)field.Page.Size.Height, field.Page.Rotation, bounds);
                Widget widget = new(this, bounds, index);
                widget.SetBorderColor(Color.FromRgba(field.BorderColor.R, field.BorderColor.G, field.BorderColor.B, field.BorderColor.A));
                widget.SetBorderWidth(field.BorderWidth);
                Widgets.Add(widget);
            }
            else
            {
                foreach (PdfLoadedSignatureItem item in field.Items)
                {
                    // If cancellation arrives here, the constructor returns with only the widgets
                    // built so far. The PropertyChanged handler at the end is then never
                    // subscribed.
                    if (token.IsCancellationRequested)
                        return;
                    RectF bounds = new(item.Bounds.X, item.Bounds.Y, item.Bounds.Width, item.Bounds.Height);
                    bounds = (RectF)ConversionUtil.AdjustForRotation(item.Page.Size.Width, (double)item.Page.Size.Height, item.Page.Rotation, bounds);
                    Widget widget = new(this, bounds, item.PageIndex);
                    // The border color comes from the field, but the border width comes from each
                    // item.
                    widget.SetBorderColor(Color.FromRgba(field.BorderColor.R, field.BorderColor.G, field.BorderColor.B, field.BorderColor.A));
                    widget.SetBorderWidth(item.BorderWidth);
                    Widgets.Add(widget);
                }
            }
            PropertyChanged += SignatureFormField_PropertyChanged;
        }

        /// <summary>
        /// Occurs when the property is changed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An PropertyChangedEventArgs that contains the event data.</param>
        private void SignatureFormField_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // ReadOnly and IsHidden changes are forwarded to whichever annotation is currently
            // assigned. Other properties are ignored.
            if (e.PropertyName == "ReadOnly")
            {
                if (Signature is InkAnnotation ink)
                {
                    ink.IsOnReadOnlySignatureField = ReadOnly;
                }
                else if (Signature is StampAnnotation stamp)
                {
                    stamp.IsOnReadOnlySignatureField = ReadOnly;
                }
            }
            if (e.PropertyName == "IsHidden")
            {
                if (Signature is InkAnnotation ink)
                {
                    ink.Hidden = IsHidden;
                }
                else if (Signature is StampAnnotation stamp)
                {
                    stamp.Hidden = IsHidden;
                }
            }
        }

        /// <summary>
        /// Resets the value of the field.
        /// </summary>
        internal override void Reset()
        {
            base.Reset();
            // Clearing goes through the Signature setter, so the outgoing annotation's form-field
            // flag is reset and a change notification is raised.
            Signature = null;
        }

        /// <summary>
        /// Send updated value of form field to loaded document.
        /// </summary>
        internal override void Save()
        {
            base.Save();
            PdfLoadedSignatureField? loadedField = LoadedField as PdfLoadedSignatureField;
            if (loadedField != null)
            {
                loadedField.Visibility = IsHidden ? Syncfusion.Pdf.Interactive.PdfFormFieldVisibility.Hidden : Syncfusion.Pdf.Interactive.PdfFormFieldVisibility.Visible;
                // Every widget writes to the same loaded field, so with several widgets the last
                // widget's border width and color are the ones kept.
                foreach (var widget in Widgets)
                {
                    loadedField.BorderWidth = widget.BorderWidth;
                    if (widget.BorderColor != null)
                    {
                        // Only red, green and blue are passed on, so the widget border's alpha is
                        // not written back.
                        loadedField.BorderColor = new Syncfusion.Pdf.Graphics.PdfColor(widget.BorderColor.Red, widget.BorderColor.Green, widget.BorderColor.Blue);
                    }
                }
            }
        }

        /// <summary>
        /// Scale the points to fit the signature field.
        /// </summary>
        private void ScalePointsToFitSignatureField()
        {
            // Each inner list is one stroke of flat x,y pairs: even indices hold x and odd indices
            // hold y. The minimum and maximum are taken across all strokes together.
            if (signature is InkAnnotation ink)
            {
                List<List<float>> updatedPointsCollection = new();
                float minX = ink.PointsCollection.SelectMany(list => list.Where((x, index) => index % 2 == 0)).Min();
                float minY = ink.PointsCollection.SelectMany(list => list.Where((y, index) => index % 2 != 0)).Min();
                float maxX = ink.PointsCollection.SelectMany(list => list.Where((x, index) => index % 2 == 0)).Max();
                float maxY = ink.PointsCollection.SelectMany(list => list.Where((y, index) => index % 2 != 0)).Max();
                // The original point lists are shifted in place, so the ink's bounding box starts
                // at 0,0 before scaling.
                foreach (var points in ink.PointsCollection)
                {
                    for (int i = 0; i < points.Count; i += 2)
                    {
                        points[i] -= minX;
                        points[i + 1] -= minY;
                    }
                }
                Rect viewBoundingBox = new(0, 0, maxX - minX, maxY - minY);
                // Only the first widget is used as the target area, even when the field has
                // several widgets.
                Rect signatureField = (Rect)Widgets[0].Bounds;
                float ratioFieldBound = (float)(signatureField.Width / signatureField.Height);
                float ratioSignature = (float)(viewBoundingBox.Width / viewBoundingBox.Height);
                double x = 0, y = 0, width = 0, height = 0;
                // The signature is fitted to height when the field is relatively wider, and
                // centered horizontally. For example, a 200x50 field (ratio 4) with a 100x50
                // signature (ratio 2) gives height 50, width 100 and x = field X + 50. Otherwise
                // it is fitted to width and centered vertically.
                if (ratioFieldBound > ratioSignature)
                {
                    height = signatureField.Height;
                    width = signatureField.Height * ratioSignature;
                    y = signatureField.Y;
                    x = signatureField.X + (signatureField.Width - width) / 2;
                }
                else
                {
                    width = signatureField.Width;
                    height = signatureField.Width / ratioSignature;
                    x = signatureField.X;
                    y = signatureField.Y + (signatureField.Height - height) / 2;
                }

                Rect additional = new(x + 0.5, y + 0.5, width - 1, height - 1); // added for precise rendering within the field with 1 point less in view port
                // The scales are close to each other but not always equal, because of the 1-point
                // inset. In the example above, scaleX is 99/100 = 0.99 and scaleY is 49/50 = 0.98.
                float scaleX = (float)(additional.Width / viewBoundingBox.Width);
                float scaleY = (float)(additional.Height / viewBoundingBox.Height);
                for (int i = 0; i < ink.PointsCollection.Count; i++)
                {
                    List<float> points = ink.PointsCollection[i];
                    List<float> scaledPoints = new();
                    for (int j = 0; j < points.Count; j += 2)
                    {
                        // viewBoundingBox.X and Y are 0 after the shift, so each point becomes a
                        // scaled offset from the inset rectangle's corner in page coordinates.
                        float scaledX = (float)((points[j] - viewBoundingBox.X) * scaleX + additional.X);
                        float scaledY = (float)((points[j + 1] - viewBoundingBox.Y) * scaleY + additional.Y);
                        scaledPoints.Add(scaledX);
                        scaledPoints.Add(scaledY);
                    }
                    updatedPointsCollection.Add(scaledPoints);
                }
                // The shifted source lists are replaced by new lists that hold the fitted
                // coordinates.
                ink.PointsCollection = updatedPointsCollection;
            }
        }

        /// <summary>
        /// Scales the stamp signature to fit the signature field.
        /// </summary>
        private void ScaleStampSignatureToFitSiagntureField()
        {
            if (signature is StampAnnotation stamp)
            {
                // Only the stamp's BoundingBox size is used, so its current position plays no part
                // in the fit.
                Rect viewBoundingBox = new(0, 0, stamp.BoundingBox.Width, stamp.BoundingBox.Height);
                Rect signatureField = (Rect)Widgets[0].Bounds;
                float ratioFieldBound = (float)(signatureField.Width / signatureField.Height);
                float ratioSignature = (float)(viewBoundingBox.Width / viewBoundingBox.Height);
                double x = 0, y = 0, width = 0, height = 0;
                // This uses the same aspect-preserving, centered fit as the ink path.
                if (ratioFieldBound > ratioSignature)
                {
                    height = signatureField.Height;
                    width = signatureField.Height * ratioSignature;
                    y = signatureField.Y;
                    x = signatureField.X + (signatureField.Width - width) / 2;
                }
                else
                {
                    width = signatureField.Width;
                    height = signatureField.Width / ratioSignature;
                    x = signatureField.X;
                    y = signatureField.Y + (signatureField.Height - height) / 2;
                }

                // The result goes to SignatureBounds, inset by half a point on each side and one
                // point smaller overall. The stamp's BoundingBox is not changed here.
                stamp.SignatureBounds = new RectF((float)(x + 0.5), (float)(y + 0.5), (float)(width - 1), (float)(height - 1));
            }
        }
    }
}
