/*
 * Keeps the signatures created in this session and shows them in one centred dialog whose content
 * is swapped between the list and the creation pad. ShowSignatureListDialog builds a button for
 * each stored item. Its Create button opens the pad, where CreateSignature turns the drawn strokes
 * or typed text into an item, stores it, and passes it to ChooseSignature. When FieldToSign is
 * set, ChooseSignature converts the item into an annotation, assigns it to that field and hides
 * the overlay; otherwise it stores the item in SignatureHelper.CurrentSignatureItem and raises
 * CloseRequested. ShowSignatureListDialog clears FieldToSign, so a field must be set after it is
 * called.
 */
using Microsoft.Maui.Controls.Shapes;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Annotations;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// The signature dialogs the viewer shows over the document: the list of signatures created in this session and the pad
    /// that creates a signature by drawing or typing it. A chosen signature is either placed on the next page tap or, when a
    /// signature field is being signed, becomes the field's signature at once.
    /// </summary>
    internal class SignatureViewOverlay : ContentView
    {
        #region Fields

        /// <summary>
        /// Items in creation order. Hide leaves this list intact so the list dialog shows the same
        /// items next time; only DisposeItem empties it.
        /// </summary>
        private readonly List<SignatureItem> signatures = new List<SignatureItem>();
        /// <summary>
        /// The one dialog frame for the list and the pad; each dialog replaces its Content, so only
        /// one of them is ever built.
        /// </summary>
        private readonly Border dialog;
        private SignatureDrawPad? drawPad;
        private Entry? typeEntry;
        /// <summary>
        /// Read by CreateSignature to choose between the typed entry and the drawn strokes;
        /// BuildPad resets it to drawing.
        /// </summary>
        private bool isTypeMode;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SignatureViewOverlay"/> class.
        /// </summary>
        internal SignatureViewOverlay()
        {
            dialog = new Border
            {
                BackgroundColor = Colors.White,
                StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(4) },
                WidthRequest = ToolbarConstants.SignaturePadDialogWidthRequest,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(12),
            };
            // The grid fills the overlay with black at 0.4 alpha behind the centred dialog.
            Content = new Grid { BackgroundColor = Color.FromRgba(0, 0, 0, 0.4), Children = { dialog } };
        }

        #endregion

        #region Events

        /// <summary>Occurs when the dialog asks to be closed.</summary>
        internal event EventHandler? CloseRequested;

        /// <summary>Occurs when a signature has been created.</summary>
        internal event EventHandler<SignatureCreationCompletedEventArgs>? SignatureCreated;

        /// <summary>Occurs before the signature pad of a signature field appears; the app may cancel it.</summary>
        internal event EventHandler<FormFieldModalViewAppearingEventArgs>? IntegratedSignatureViewAppearning;

        #endregion

        #region Properties

        /// <summary>Gets the signature field being signed, if any.</summary>
        internal SignatureFormField? FieldToSign { get; private set; }

        #endregion

        #region Internal methods

        /// <summary>Sets the signature field that the next created signature signs.</summary>
        internal void SetSignatureFieldToSign(SignatureFormField? field) => FieldToSign = field;

        /// <summary>Shows the list of signatures.</summary>
        internal void ShowSignatureListDialog()
        {
            // With no field set, choosing a signature from this list queues it for the next page
            // tap instead of signing a field.
            FieldToSign = null;
            var list = new VerticalStackLayout { Spacing = 8 };
            list.Children.Add(new Label { Text = SfPdfViewerResources.GetLocalizedString("Signature") ?? "Signature", FontSize = 16, FontAttributes = FontAttributes.Bold });
            // Buttons are numbered from one: the item at index 1 is labelled "Signature 2" unless
            // it is typed, in which case its text is the label.
            for (int i = 0; i < signatures.Count; i++)
            {
                // The per-iteration local gives each Clicked lambda its own item.
                var item = signatures[i];
                var choose = new Button { Text = Describe(item, i + 1) };
                choose.Clicked += (s, e) => ChooseSignature(item);
                list.Children.Add(choose);
            }

            var create = new Button { Text = "Create signature" };
            create.Clicked += (s, e) => ShowSignaturePad();
            var close = new Button { Text = "Close" };
            close.Clicked += (s, e) => CloseList();
            list.Children.Add(create);
            list.Children.Add(close);
            // Replacing the content discards any pad that was built, along with its strokes.
            dialog.Content = list;
            IsVisible = true;
        }

        /// <summary>
        /// Shows the pad that creates a signature. For a signature field the app is asked first and may cancel.
        /// </summary>
        /// <returns>True when the app cancelled the built-in pad.</returns>
        internal bool ShowSignaturePad()
        {
            // Only a field signing asks the app first. On cancel this returns true without
            // building the pad or changing the overlay's visibility.
            if (FieldToSign != null)
            {
                var args = new FormFieldModalViewAppearingEventArgs(FieldToSign);
                IntegratedSignatureViewAppearning?.Invoke(this, args);
                if (args.Cancel)
                    return true;
            }

            // The pad is rebuilt on every call, so it opens in draw mode with no strokes and no
            // text.
            BuildPad();
            IsVisible = true;
            return false;
        }

        /// <summary>Goes back from the pad to the list of signatures.</summary>
        internal void ReturnToSignatureListDialog() => ShowSignatureListDialog();

        /// <summary>Hides the dialogs and takes the overlay out of the viewer.</summary>
        internal void Hide()
        {
            // Clearing FieldToSign here means a later list or pad shown without a new field queues
            // its signature rather than signing the old field.
            IsVisible = false;
            dialog.Content = null;
            drawPad = null;
            typeEntry = null;
            FieldToSign = null;
            // The overlay detaches itself only from an SfView or Layout parent; with any other
            // parent it stays attached but hidden.
            if (Parent is SfView view)
                view.Children.Remove(this);
            else if (Parent is Layout layout)
                layout.Children.Remove(this);
        }

        /// <summary>Releases the dialogs and the signatures.</summary>
        internal void DisposeItem()
        {
            dialog.Content = null;
            drawPad = null;
            typeEntry = null;
            signatures.Clear();
            FieldToSign = null;
        }

        #endregion

        #region Private methods

        private static string Describe(SignatureItem item, int number) => item switch
        {
            TypeSignatureItem typed => typed.Text,
            _ => "Signature " + number,
        };

        private void BuildPad()
        {
            // The pad needs an explicit height to have a drawing area inside the vertical stack.
            drawPad = new SignatureDrawPad { HeightRequest = 150 };
            typeEntry = new Entry { Placeholder = "Type your signature", IsVisible = false };
            isTypeMode = false;
            var draw = new Button { Text = "Draw" };
            var type = new Button { Text = "Type" };
            draw.Clicked += (s, e) => SetTypeMode(false);
            type.Clicked += (s, e) => SetTypeMode(true);
            var clear = new Button { Text = "Clear" };
            // Clear empties both the strokes and the text, whichever mode is showing.
            clear.Clicked += (s, e) => { drawPad?.Reset(); if (typeEntry != null) typeEntry.Text = string.Empty; };
            var create = new Button { Text = "Create" };
            create.Clicked += (s, e) => CreateSignature();
            var close = new Button { Text = "Close" };
            // Close only raises CloseRequested; removing the overlay is left to the subscriber.
            close.Clicked += (s, e) => CloseRequested?.Invoke(this, EventArgs.Empty);
            dialog.Content = new VerticalStackLayout
            {
                Spacing = 8,
                Children =
                {
                    new HorizontalStackLayout { Spacing = 8, Children = { draw, type } },
                    new Border { Stroke = Colors.Gray, Content = drawPad },
                    typeEntry,
                    new HorizontalStackLayout { Spacing = 8, Children = { clear, close, create } },
                },
            };
        }

        private void SetTypeMode(bool typeMode)
        {
            isTypeMode = typeMode;
            // The pad's parent is the gray Border frame, so hiding the frame hides the pad and its
            // outline together.
            if (drawPad?.Parent is View padFrame)
                padFrame.IsVisible = !typeMode;
            if (typeEntry != null)
                typeEntry.IsVisible = typeMode;
        }

        private void CreateSignature()
        {
            SignatureItem? item = null;
            if (isTypeMode)
            {
                // Text that is empty or only whitespace creates no item. Other text is trimmed, so
                // "  Ann " becomes "Ann", with an empty font family and black color.
                if (!string.IsNullOrWhiteSpace(typeEntry?.Text))
                    item = new TypeSignatureItem(typeEntry.Text.Trim(), string.Empty, Colors.Black);
            }
            else
                item = drawPad?.GetSignatureItem();
            // Create does nothing, and the pad stays open, when no item was made or the drawing
            // kept no strokes.
            if (item == null || item is DrawSignatureItem { InkPoints.Count: 0 })
                return;
            // The item is stored before it is chosen, so it appears in the list even if it goes on
            // to sign a field.
            signatures.Add(item);
            ChooseSignature(item, true);
        }

        private void ChooseSignature(SignatureItem item, bool created = false)
        {
            var field = FieldToSign;
            if (field != null)
            {
                // Drawn strokes are copied stroke by stroke. Typed and image items become stamps
                // on the page of the field's first widget; PageIndex counts from zero, hence the
                // +1. An image item without a stream yields null and nothing happens.
                Annotation? signature = item switch
                {
                    DrawSignatureItem drawn => new InkAnnotation(drawn.InkPoints.Select(stroke => new List<float>(stroke)).ToList(), 0) { Color = drawn.Color, BorderWidth = AnnotationConstants.SignatureInkStrokeSize, IsSignature = true },
                    TypeSignatureItem typed => new StampAnnotation(field.Widgets[0].PageIndex + 1, Point.Zero, typed.Text, typed.FontFamily, typed.TextColor),
                    ImageSignatureItem image when image.ImageStream != null => new StampAnnotation(image.ImageStream, field.Widgets[0].PageIndex + 1, new RectF(0, 0, (float)image.ImageSize.Width, (float)image.ImageSize.Height)),
                    _ => null,
                };
                if (signature == null)
                    return;
                // The page is set for every kind, which matters for the ink annotation because it
                // is created with page 0.
                signature.PageNumber = field.Widgets[0].PageIndex + 1;
                field.Signature = signature;
                // No toast is requested because the field is signed at once; there is nothing to
                // place.
                SignatureCreated?.Invoke(this, new SignatureCreationCompletedEventArgs(signature, false));
                Hide();
                return;
            }

            // An item picked from the list (created false) raises no SignatureCreated. It only
            // waits here for the next page tap, and CloseRequested closes the dialog.
            SignatureHelper.CurrentSignatureItem = item;
            if (created)
                SignatureCreated?.Invoke(this, new SignatureCreationCompletedEventArgs(item, true));
            CloseRequested?.Invoke(this, EventArgs.Empty);
        }

        private void CloseList()
        {
            // Walks up the parent chain to the viewer so that closing the list without a choice
            // also leaves signature mode.
            Element? element = Parent;
            while (element != null && element is not SfPdfViewer)
                element = element.Parent;
            if (element is SfPdfViewer viewer && viewer.AnnotationMode == AnnotationMode.Signature)
                viewer.AnnotationMode = AnnotationMode.None;
            Hide();
        }

        #endregion

        /// <summary>
        /// The area a signature is drawn on: touch strokes are collected by an ink view.
        /// </summary>
        private sealed class SignatureDrawPad : SfView, ITouchListener, ISignatureCreateView
        {
            /// <summary>
            /// The ink view ignores input itself, so touches reach the pad's listener, which
            /// forwards them.
            /// </summary>
            private readonly InkDrawableView inkView = new InkDrawableView(AnnotationConstants.SignatureInkStrokeSize, 1, Colors.Black) { InputTransparent = true };

            internal SignatureDrawPad()
            {
                Children.Add(inkView);
                TouchListenerExtension.AddTouchListener(this, this);
            }

            public void OnTouch(Syncfusion.Maui.Core.Internals.PointerEventArgs e) => inkView.ProcessTouch(e.Action, new PointF((float)e.TouchPoint.X, (float)e.TouchPoint.Y));

            public void Reset() => inkView.SetPointsCollection(new List<List<float>>());

            void ISignatureCreateView.Reset() => Reset();

            /// <summary>
            /// Strokes with fewer than two values, which hold no complete x, y pair, are dropped.
            /// For example, a stroke [12] is removed while [12, 30] is kept. Each kept stroke is
            /// copied, so a later Reset does not affect the returned item.
            /// </summary>
            public SignatureItem GetSignatureItem() => new DrawSignatureItem(inkView.PointsCollection.Where(stroke => stroke.Count >= 2).Select(stroke => new List<float>(stroke)).ToList(), Colors.Black);

            SignatureItem ISignatureCreateView.GetSignatureItem() => GetSignatureItem();
        }
    }
}
