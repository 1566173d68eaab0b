using Syncfusion.Pdf.Parsing;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the base class for pdf form field.
    /// </summary>
    public class FormField : INotifyPropertyChanged
    {
        private string? customData;

        /// <summary>
        /// Gets or sets the custom data to the form field.
        ///  </summary>
        /// <value>A value containing the property values of form field.</value>
        public string? CustomData
        {
            get
            {
                return customData;
            }
            set
            {
                // Unlike IsHidden, changing CustomData raises no PropertyChanged.
                if (customData != value)
                {
                    customData = value;
                    
                }
            }
        }
        /// <summary>
        /// Gets the name of the form field.
        ///  </summary>
        /// <value>An object containing the form field name information.</value>
        public string Name { get; }
        /// <summary>
        /// Gets the page number.
        /// </summary>
        public int PageNumber { get; }
        /// <summary>
        /// Gets the zero-based index of the page.
        /// </summary>
        internal int PageIndex => PageNumber - 1;
        /// <summary>
        /// Gets a value indicating whether the form field is allows to edit the form field.
        /// </summary>
        public bool ReadOnly { get { return readOnly; } }
        /// <summary>
        /// readOnly is set only from the loaded field in the constructor. No member shown here
        /// changes it afterwards.
        /// </summary>
        bool readOnly = false;
        bool hidden = false;
        /// <summary>
        /// Gets or sets a value indicating whether the form field is hidden or visible.
        /// </summary>
        public bool IsHidden
        {
            get
            {
                return hidden;
            }
            set
            {
                if (hidden != value)
                {
                    // The old value is captured before assignment so the event can carry both
                    // values.
                    bool oldValue = hidden;
                    hidden = value;
                    OnPropertyChanged(nameof(IsHidden), oldValue, hidden);
                }
            }
        }

        bool flattenOnSave = false;
        /// <summary>
        /// Gets a value indicating whether the form field flatten after form fields saved.
        /// </summary>
        public bool FlattenOnSave => flattenOnSave;

        internal bool IsRequired { get; set; }
        internal PdfLoadedField? LoadedField { get; set; }
        /// <summary>
        /// Gets the collection of widgets available in the form field.
        /// </summary>
        /// <value>An object containing the collection of widgets.</value>
        public List<Widget> Widgets { get; }

        /// <summary>
        /// Event raised when a property is changed on a component.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;
        internal event EventHandler<FormFieldFocusChangedEvenArgs>? FormFieldFocusChanged;


        internal FormField(PdfLoadedField loadedField, int pageNumber)
        {
            Name = loadedField.Name;
            // The pageNumber argument is zero-based and PageNumber is one-based: 0 becomes 1, and
            // PageIndex maps it back.
            PageNumber = pageNumber + 1;
            IsRequired = loadedField.Required;
            readOnly = loadedField.ReadOnly;
            LoadedField = loadedField;
            Widgets = new List<Widget>();
        }

        internal virtual void Reset()
        {

        }

        internal virtual void UpdateImportedValue()
        {
            // CustomData is read only when the dictionary has the key. Otherwise the current value
            // is kept.
            if (LoadedField!.Dictionary.ContainsKey("CustomData"))
            {
                CustomData = LoadedField.GetValue("CustomData");
            }
        }

        /// <summary>
        /// This assigns without raising PropertyChanged, unlike the IsHidden setter.
        /// </summary>
        internal void SetHidden(bool value)
        {
            hidden = value;
        }

        internal virtual void Save()
        {
            // Save writes ReadOnly and CustomData back to the loaded field. CustomData is written
            // even when null.
            LoadedField!.ReadOnly = ReadOnly;
            LoadedField.SetValue("CustomData", CustomData);
        }
        internal void OnPropertyChanged(string propertyName, object? oldValue = null, object? newValue = null)
        {
            // Handlers can cast the args to FormFieldPropertyChangedEventArgs to read the old and
            // new values.
            FormFieldPropertyChangedEventArgs args = new FormFieldPropertyChangedEventArgs(propertyName, oldValue, newValue);
            PropertyChanged?.Invoke(this, args);
        }
        internal void OnFocusChanged(bool isFocus)
        {
            FormFieldFocusChanged?.Invoke(this, new FormFieldFocusChangedEvenArgs(this,isFocus));
        }
    }
}
