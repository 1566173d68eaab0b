using Syncfusion.Pdf.Graphics;
using Syncfusion.Pdf.Interactive;
using Syncfusion.Pdf.Parsing;
using System.Threading;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// TextFormField class represents a form field rendered when the PDF form is loaded in the <see cref="SfPdfViewer"/>. 
    /// TextFormField is used to add editable text when it is clicked. 
    /// The entered value can be retrieved from the <see cref="Text"/> property.
    /// </summary>
    public class TextFormField : FormField
    {
        /// <summary>
        /// Holds the TextBox value.
        /// </summary>
        private string text;

        /// <summary>
        /// Holds the default text value from the actual field.
        /// </summary>
        private string defaultValue;

        /// <summary>
        /// Gets or sets the InnerText value of the text box field.
        /// </summary>
        /// <value>
        /// The String representing the Inner text of the TextFormField.
        /// </value>
        /// <remarks>
        /// If user sets the data in the InnerText property then data will set into the text values.
        /// </remarks>
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                // Sets on a read-only field, or to the same text, are ignored.
                if (text != value && !ReadOnly)
                {
                    string? oldValue = text;
                    text = value;
                    // IntermediateText is settable on its own, and Save writes it rather than
                    // Text.
                    IntermediateText = value;
                    OnPropertyChanged("Text", oldValue, text);
                }
            }
        }

        /// <summary>
        /// Gets the TextAlignment for the TextFormField.
        /// </summary>
        internal PdfTextAlignment TextAlignment { get; }

        /// <summary>
        /// Gets a value indicating whether the editing is allowed for multiple lines in the TextFormField.
        /// </summary>
        internal bool IsMultiLine { get; }

        /// <summary>
        /// Gets the MaximumLength for the TextFormField.
        /// </summary>
        internal int MaxLength { get; }

        /// <summary>
        /// Gets a value indicating whether the hidden value needs to be rendered for the PasswordFormField.
        /// </summary>
        internal bool IsPassword { get; }

        /// <summary>
        /// Gets the font size for the text form field.
        /// </summary>
        internal float FontSize { get; }

        /// <summary>
        /// Gets a value indicating whether the Text present in the TextFormField should be scrollable.
        /// </summary>
        internal bool IsScrollable { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextFormField"/> class.
        /// </summary>
        /// <param name="field">The loaded PdfLoadedTextBoxField object to get the properties.</param>
        /// <param name="index">The index of the field in control.</param>
        /// <param name="token">The token to check the cancellation</param>
        internal TextFormField(PdfLoadedTextBoxField field, int index, CancellationToken token) : base(field, index)
        {
            TextAlignment = field.TextAlignment;
            text = field.Text;
            IntermediateText = field.Text;
            // A null or empty default becomes the empty string, so Reset never sets Text to null.
            defaultValue = string.IsNullOrEmpty(field.DefaultValue) ? string.Empty : field.DefaultValue!;
            FontSize = field.Font.Size;
            IsMultiLine = field.Multiline;
            IsPassword = field.Password;
            MaxLength = field.MaxLength;
            IsScrollable = field.Scrollable;
            // The field is visible only when its visibility is not Hidden and Visible is true.
            SetHidden(field.Visibility != PdfFormFieldVisibility.Hidden && field.Visible ? false : true);
            if (field.Items.Count == 0)
            {
                RectF bounds = new(field.Bounds.X, field.Bounds.Y, field.Bounds.Width, field.Bounds.Height);
                bounds = (RectF)ConversionUtil.AdjustForRotation(field.Page.Size.Width, (double)field.Page.Size.Height, field.Page.Rotation, bounds);
                Widget widget = new(this, bounds, index);
                widget.SetBorderColor(Color.FromRgba(field.BorderColor.R, field.BorderColor.G, field.BorderColor.B, field.BorderColor.A));
                widget.SetBorderWidth(field.BorderWidth);
                widget.SetBackgroundColor(Color.FromRgba(field.BackColor.R, field.BackColor.G, field.BackColor.B, field.BackColor.A));
                widget.SetForegroundColor(Color.FromRgba(field.ForeColor.R, field.ForeColor.G, field.ForeColor.B, field.ForeColor.A));
                Widgets.Add(widget);
            }
            else
            {
                foreach (PdfLoadedTexBoxItem item in field.Items)
                {
                    // On cancellation the field keeps only the widgets built so far.
                    if (token.IsCancellationRequested)
                        return;
                    RectF bounds = new(item.Bounds.X, item.Bounds.Y, item.Bounds.Width, item.Bounds.Height);
                    bounds = (RectF)ConversionUtil.AdjustForRotation(item.Page.Size.Width, (double)item.Page.Size.Height, item.Page.Rotation, bounds);
                    Widget widget = new(this, bounds, item.PageIndex);
                    // Every item takes its border width and colors from the field, not from the
                    // item.
                    widget.SetBorderColor(Color.FromRgba(field.BorderColor.R, field.BorderColor.G, field.BorderColor.B, field.BorderColor.A));
                    widget.SetBorderWidth(field.BorderWidth);
                    widget.SetBackgroundColor(Color.FromRgba(field.BackColor.R, field.BackColor.G, field.BackColor.B, field.BackColor.A));
                    widget.SetForegroundColor(Color.FromRgba(field.ForeColor.R, field.ForeColor.G, field.ForeColor.B, field.ForeColor.A));
                    Widgets.Add(widget);
                }
            }
        }

        /// <summary>
        /// Sets the updated value of form field when a document is imported.
        /// </summary>
        internal override void UpdateImportedValue()
        {
            base.UpdateImportedValue();
            PdfLoadedTextBoxField? loadedField = LoadedField as PdfLoadedTextBoxField;
            if (loadedField != null)
                Text = loadedField.Text;
        }

        /// <summary>
        /// Resets the text value, when reset is called in the button.
        /// </summary>
        internal override void Reset()
        {
            base.Reset();
            // Goes through the setter, so the default is not restored on a read-only field.
            Text = defaultValue;
        }

        /// <summary>
        /// Send updated value of form field to loaded document.
        /// </summary>
        internal override void Save()
        {
            base.Save();
            PdfLoadedTextBoxField? loadedField = LoadedField as PdfLoadedTextBoxField;
            if (loadedField != null)
            {
                loadedField.Text = IntermediateText;
                loadedField.Visibility = IsHidden ? PdfFormFieldVisibility.Hidden : PdfFormFieldVisibility.Visible;
                // These properties are field-level in the document, so the last widget's values
                // win.
                foreach (var widget in Widgets)
                {
                    loadedField.BorderWidth = widget.BorderWidth;
                    // A fully transparent background is not written, and the document keeps its
                    // existing back color.
                    if (widget.BackgroundColor.Alpha != 0)
                    {
                        loadedField.BackColor = new Syncfusion.Pdf.Graphics.PdfColor(widget.BackgroundColor.Red, widget.BackgroundColor.Green, widget.BackgroundColor.Blue);
                    }
                    // Only RGB is written; alpha is dropped.
                    loadedField.ForeColor = new Syncfusion.Pdf.Graphics.PdfColor(widget.ForegroundColor.Red, widget.ForegroundColor.Green, widget.ForegroundColor.Blue);
                    loadedField.BorderColor = new Syncfusion.Pdf.Graphics.PdfColor(widget.BorderColor.Red, widget.BorderColor.Green, widget.BorderColor.Blue);
                }
            }
        }
        internal string IntermediateText { get; set; }
    }
}
