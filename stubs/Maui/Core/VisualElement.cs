// Stand-in for MAUI (Microsoft.Maui.Controls): VisualElement and View, with the plain measure/arrange pass, focus and host input.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Microsoft.Maui.Media;
using Microsoft.Maui.Platform;
using Microsoft.Maui.StandIn;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls
{
    /// <summary>
    /// An element that occupies space on the screen.
    /// </summary>
    public class VisualElement : NavigableElement, IView
    {
        #region Bindable properties

        static readonly BindablePropertyKey XPropertyKey = BindableProperty.CreateReadOnly(nameof(X), typeof(double), typeof(VisualElement), 0d);
        static readonly BindablePropertyKey YPropertyKey = BindableProperty.CreateReadOnly(nameof(Y), typeof(double), typeof(VisualElement), 0d);
        static readonly BindablePropertyKey WidthPropertyKey = BindableProperty.CreateReadOnly(nameof(Width), typeof(double), typeof(VisualElement), -1d);
        static readonly BindablePropertyKey HeightPropertyKey = BindableProperty.CreateReadOnly(nameof(Height), typeof(double), typeof(VisualElement), -1d);
        static readonly BindablePropertyKey IsFocusedPropertyKey = BindableProperty.CreateReadOnly(nameof(IsFocused), typeof(bool), typeof(VisualElement), false);

        /// <summary>The bindable property of <see cref="X"/>.</summary>
        public static readonly BindableProperty XProperty = XPropertyKey.BindableProperty;

        /// <summary>The bindable property of <see cref="Y"/>.</summary>
        public static readonly BindableProperty YProperty = YPropertyKey.BindableProperty;

        /// <summary>The bindable property of <see cref="Width"/>.</summary>
        public static readonly BindableProperty WidthProperty = WidthPropertyKey.BindableProperty;

        /// <summary>The bindable property of <see cref="Height"/>.</summary>
        public static readonly BindableProperty HeightProperty = HeightPropertyKey.BindableProperty;

        /// <summary>The bindable property of <see cref="WidthRequest"/>.</summary>
        public static readonly BindableProperty WidthRequestProperty = Create(nameof(WidthRequest), typeof(double), -1d, true);

        /// <summary>The bindable property of <see cref="HeightRequest"/>.</summary>
        public static readonly BindableProperty HeightRequestProperty = Create(nameof(HeightRequest), typeof(double), -1d, true);

        /// <summary>The bindable property of <see cref="MaximumWidthRequest"/>.</summary>
        public static readonly BindableProperty MaximumWidthRequestProperty = Create(nameof(MaximumWidthRequest), typeof(double), double.PositiveInfinity, true);

        /// <summary>The bindable property of <see cref="IsVisible"/>.</summary>
        public static readonly BindableProperty IsVisibleProperty = Create(nameof(IsVisible), typeof(bool), true, true);

        /// <summary>The bindable property of <see cref="IsEnabled"/>.</summary>
        public static readonly BindableProperty IsEnabledProperty = Create(nameof(IsEnabled), typeof(bool), true, false);

        /// <summary>The bindable property of <see cref="Opacity"/>.</summary>
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(VisualElement), 1d,
            coerceValue: (b, v) => Math.Clamp((double)v, 0, 1));

        /// <summary>The bindable property of <see cref="InputTransparent"/>.</summary>
        public static readonly BindableProperty InputTransparentProperty = Create(nameof(InputTransparent), typeof(bool), false, false);

        /// <summary>The bindable property of <see cref="ZIndex"/>.</summary>
        public static readonly BindableProperty ZIndexProperty = Create(nameof(ZIndex), typeof(int), 0, false);

        /// <summary>The bindable property of <see cref="TranslationX"/>.</summary>
        public static readonly BindableProperty TranslationXProperty = Create(nameof(TranslationX), typeof(double), 0d, false);

        /// <summary>The bindable property of <see cref="TranslationY"/>.</summary>
        public static readonly BindableProperty TranslationYProperty = Create(nameof(TranslationY), typeof(double), 0d, false);

        /// <summary>The bindable property of <see cref="Scale"/>.</summary>
        public static readonly BindableProperty ScaleProperty = Create(nameof(Scale), typeof(double), 1d, false);

        /// <summary>The bindable property of <see cref="Rotation"/>.</summary>
        public static readonly BindableProperty RotationProperty = Create(nameof(Rotation), typeof(double), 0d, false);

        /// <summary>The bindable property of <see cref="AnchorX"/>.</summary>
        public static readonly BindableProperty AnchorXProperty = Create(nameof(AnchorX), typeof(double), 0.5d, false);

        /// <summary>The bindable property of <see cref="AnchorY"/>.</summary>
        public static readonly BindableProperty AnchorYProperty = Create(nameof(AnchorY), typeof(double), 0.5d, false);

        /// <summary>The bindable property of <see cref="BackgroundColor"/>.</summary>
        public static readonly BindableProperty BackgroundColorProperty = Create(nameof(BackgroundColor), typeof(Color), null, false);

        /// <summary>The bindable property of <see cref="Background"/>.</summary>
        public static readonly BindableProperty BackgroundProperty = Create(nameof(Background), typeof(Brush), null, false);

        /// <summary>The bindable property of <see cref="FlowDirection"/>.</summary>
        public static readonly BindableProperty FlowDirectionProperty = Create(nameof(FlowDirection), typeof(FlowDirection), FlowDirection.MatchParent, true);

        /// <summary>The bindable property of <see cref="Shadow"/>.</summary>
        public static readonly BindableProperty ShadowProperty = Create(nameof(Shadow), typeof(Shadow), null, false);

        /// <summary>The bindable property of <see cref="IsFocused"/>.</summary>
        public static readonly BindableProperty IsFocusedProperty = IsFocusedPropertyKey.BindableProperty;

        #endregion

        static VisualElement? focusedElement;
        ResourceDictionary? resources;
        Size desiredSize;

        /// <summary>Raised after the size changed in a layout pass.</summary>
        public event EventHandler? SizeChanged;

        /// <summary>Raised when the element is connected to a window.</summary>
        public event EventHandler? Loaded;

        /// <summary>Raised when the element is disconnected from its window.</summary>
        public event EventHandler? Unloaded;

        /// <summary>Raised when the element got focus.</summary>
        public event EventHandler<FocusEventArgs>? Focused;

        /// <summary>Raised when the element lost focus.</summary>
        public event EventHandler<FocusEventArgs>? Unfocused;

        #region Properties

        /// <summary>Gets the X position from the last layout pass.</summary>
        public double X => (double)GetValue(XProperty)!;

        /// <summary>Gets the Y position from the last layout pass.</summary>
        public double Y => (double)GetValue(YProperty)!;

        /// <summary>Gets the width from the last layout pass (-1 before the first).</summary>
        public double Width => (double)GetValue(WidthProperty)!;

        /// <summary>Gets the height from the last layout pass (-1 before the first).</summary>
        public double Height => (double)GetValue(HeightProperty)!;

        /// <summary>Gets the bounds from the last layout pass.</summary>
        public Rect Bounds => new(X, Y, Width, Height);

        /// <summary>Gets or sets the frame (the bounds in the parent's coordinates).</summary>
        public Rect Frame
        {
            get => Bounds;
            set => SetFrame(value);
        }

        /// <summary>Gets the size wanted by the last measure, margins included.</summary>
        public Size DesiredSize => desiredSize;

        /// <summary>Gets or sets the requested width (-1 for none).</summary>
        public double WidthRequest
        {
            get => (double)GetValue(WidthRequestProperty)!;
            set => SetValue(WidthRequestProperty, value);
        }

        /// <summary>Gets or sets the requested height (-1 for none).</summary>
        public double HeightRequest
        {
            get => (double)GetValue(HeightRequestProperty)!;
            set => SetValue(HeightRequestProperty, value);
        }

        /// <summary>Gets or sets the maximum width.</summary>
        public double MaximumWidthRequest
        {
            get => (double)GetValue(MaximumWidthRequestProperty)!;
            set => SetValue(MaximumWidthRequestProperty, value);
        }

        /// <summary>Gets or sets whether the element is shown and laid out.</summary>
        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty)!;
            set => SetValue(IsVisibleProperty, value);
        }

        /// <summary>Gets or sets whether the element takes input.</summary>
        public bool IsEnabled
        {
            get => (bool)GetValue(IsEnabledProperty)!;
            set => SetValue(IsEnabledProperty, value);
        }

        /// <summary>Gets or sets the opacity (0 to 1).</summary>
        public double Opacity
        {
            get => (double)GetValue(OpacityProperty)!;
            set => SetValue(OpacityProperty, value);
        }

        /// <summary>Gets or sets whether input passes through to what is below.</summary>
        public bool InputTransparent
        {
            get => (bool)GetValue(InputTransparentProperty)!;
            set => SetValue(InputTransparentProperty, value);
        }

        /// <summary>Gets or sets the drawing order among siblings.</summary>
        public int ZIndex
        {
            get => (int)GetValue(ZIndexProperty)!;
            set => SetValue(ZIndexProperty, value);
        }

        /// <summary>Gets or sets the horizontal translation.</summary>
        public double TranslationX
        {
            get => (double)GetValue(TranslationXProperty)!;
            set => SetValue(TranslationXProperty, value);
        }

        /// <summary>Gets or sets the vertical translation.</summary>
        public double TranslationY
        {
            get => (double)GetValue(TranslationYProperty)!;
            set => SetValue(TranslationYProperty, value);
        }

        /// <summary>Gets or sets the scale.</summary>
        public double Scale
        {
            get => (double)GetValue(ScaleProperty)!;
            set => SetValue(ScaleProperty, value);
        }

        /// <summary>Gets or sets the rotation in degrees.</summary>
        public double Rotation
        {
            get => (double)GetValue(RotationProperty)!;
            set => SetValue(RotationProperty, value);
        }

        /// <summary>Gets or sets the horizontal transform anchor (0 to 1).</summary>
        public double AnchorX
        {
            get => (double)GetValue(AnchorXProperty)!;
            set => SetValue(AnchorXProperty, value);
        }

        /// <summary>Gets or sets the vertical transform anchor (0 to 1).</summary>
        public double AnchorY
        {
            get => (double)GetValue(AnchorYProperty)!;
            set => SetValue(AnchorYProperty, value);
        }

        /// <summary>Gets or sets the background color.</summary>
        public Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty)!;
            set => SetValue(BackgroundColorProperty, value);
        }

        /// <summary>Gets or sets the background brush.</summary>
        public Brush Background
        {
            get => (Brush)GetValue(BackgroundProperty)!;
            set => SetValue(BackgroundProperty, value);
        }

        /// <summary>Gets or sets the layout direction.</summary>
        public FlowDirection FlowDirection
        {
            get => (FlowDirection)GetValue(FlowDirectionProperty)!;
            set => SetValue(FlowDirectionProperty, value);
        }

        /// <summary>Gets or sets the shadow.</summary>
        public Shadow Shadow
        {
            get => (Shadow)GetValue(ShadowProperty)!;
            set => SetValue(ShadowProperty, value);
        }

        /// <summary>Gets whether the element has focus.</summary>
        public bool IsFocused => (bool)GetValue(IsFocusedProperty)!;

        /// <summary>Gets or sets the element's resources.</summary>
        public ResourceDictionary Resources
        {
            get => resources ??= new ResourceDictionary();
            set
            {
                resources = value;
                RefreshDynamicResources();
            }
        }

        /// <summary>Gets the window the element is in.</summary>
        public Window? Window
        {
            get
            {
                for (Element? e = Parent; e != null; e = e.Parent)
                {
                    if (e is Window w)
                        return w;
                }

                return null;
            }
        }

        /// <summary>Gets or sets the view handler.</summary>
        public new IViewHandler? Handler
        {
            get => (IViewHandler?)base.Handler;
            set => base.Handler = value;
        }

        internal override ResourceDictionary? LocalResources => resources;

        internal virtual Thickness MarginCore => Thickness.Zero;

        double IView.Width => WidthRequest;

        double IView.Height => HeightRequest;

        #endregion

        #region Focus

        /// <summary>Gives the element focus.</summary>
        public bool Focus()
        {
            if (IsFocused)
                return true;
            if (!IsEnabled || !IsVisible)
                return false;
            focusedElement?.Unfocus();
            focusedElement = this;
            SetValue(IsFocusedPropertyKey, true);
            Focused?.Invoke(this, new FocusEventArgs(this, true));
            return true;
        }

        /// <summary>Takes focus away from the element.</summary>
        public void Unfocus()
        {
            if (!IsFocused)
                return;
            if (focusedElement == this)
                focusedElement = null;
            SetValue(IsFocusedPropertyKey, false);
            Unfocused?.Invoke(this, new FocusEventArgs(this, false));
        }

        #endregion

        #region Layout

        /// <summary>Measures the element; the result includes margins.</summary>
        public Size Measure(double widthConstraint, double heightConstraint)
        {
            if (!IsVisible)
            {
                desiredSize = Size.Zero;
                return desiredSize;
            }

            Thickness margin = MarginCore;
            double w = Math.Max(0, widthConstraint - margin.HorizontalThickness);
            double h = Math.Max(0, heightConstraint - margin.VerticalThickness);
            double wr = WidthRequest, hr = HeightRequest;
            Size measured = MeasureOverride(wr >= 0 ? wr : w, hr >= 0 ? hr : h);
            double width = Resolve(w, wr, measured.Width, MaximumWidthRequest);
            double height = Resolve(h, hr, measured.Height, double.PositiveInfinity);
            desiredSize = new Size(width + margin.HorizontalThickness, height + margin.VerticalThickness);
            return desiredSize;
        }

        /// <summary>Places the element in the given slot (parent coordinates).</summary>
        public Size Arrange(Rect bounds) => ArrangeOverride(bounds);

        /// <summary>Asks for a new layout pass of the window.</summary>
        public void InvalidateMeasure() => Window?.RequestLayout();

        /// <summary>Computes the wanted size of the content.</summary>
        protected virtual Size MeasureOverride(double widthConstraint, double heightConstraint)
            => this is ICrossPlatformLayout layout ? layout.CrossPlatformMeasure(widthConstraint, heightConstraint) : Size.Zero;

        /// <summary>Sets the frame inside the slot and arranges the content.</summary>
        protected virtual Size ArrangeOverride(Rect bounds)
        {
            Frame = ComputeFrame(bounds);
            if (this is ICrossPlatformLayout layout)
                layout.CrossPlatformArrange(new Rect(0, 0, Width, Height));
            return Frame.Size;
        }

        /// <summary>Called when the size changed in a layout pass.</summary>
        protected virtual void OnSizeAllocated(double width, double height)
        {
        }

        /// <summary>Computes the frame of the element inside a slot, honouring margins, requests and options.</summary>
        internal Rect ComputeFrame(Rect slot)
        {
            Thickness margin = MarginCore;
            LayoutOptions h = HorizontalOptionsCore, v = VerticalOptionsCore;
            double availW = Math.Max(0, slot.Width - margin.HorizontalThickness);
            double availH = Math.Max(0, slot.Height - margin.VerticalThickness);
            double desiredW = Math.Max(0, desiredSize.Width - margin.HorizontalThickness);
            double desiredH = Math.Max(0, desiredSize.Height - margin.VerticalThickness);
            // As in MAUI, an explicit request is kept even when larger than the slot; the options place it (centred by default).
            double w = WidthRequest >= 0 ? desiredW : h.Alignment == LayoutAlignment.Fill ? availW : Math.Min(desiredW, availW);
            double hh = HeightRequest >= 0 ? desiredH : v.Alignment == LayoutAlignment.Fill ? availH : Math.Min(desiredH, availH);
            w = Math.Min(w, MaximumWidthRequest);
            double x = slot.X + margin.Left + Offset(h.Alignment, availW - w);
            double y = slot.Y + margin.Top + Offset(v.Alignment, availH - hh);
            return new Rect(x, y, w, hh);
        }

        internal virtual LayoutOptions HorizontalOptionsCore => LayoutOptions.Fill;

        internal virtual LayoutOptions VerticalOptionsCore => LayoutOptions.Fill;

        static double Offset(LayoutAlignment alignment, double room) => alignment switch
        {
            LayoutAlignment.Start => 0,
            LayoutAlignment.End => room,
            _ => room / 2,
        };

        static double Resolve(double constraint, double request, double measured, double max)
        {
            double length = Math.Min(request >= 0 ? request : measured, max);
            return Math.Max(0, request >= 0 ? length : Math.Min(length, constraint));
        }

        void SetFrame(Rect frame)
        {
            double oldW = Width, oldH = Height;
            SetValue(XPropertyKey, frame.X);
            SetValue(YPropertyKey, frame.Y);
            SetValue(WidthPropertyKey, frame.Width);
            SetValue(HeightPropertyKey, frame.Height);
            if (Handler?.PlatformView is Android.Views.View platformView)
                platformView.PlatformArrange(frame);
            if (oldW != frame.Width || oldH != frame.Height)
            {
                OnSizeAllocated(frame.Width, frame.Height);
                SizeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        static BindableProperty Create(string name, Type type, object? defaultValue, bool affectsLayout)
            => BindableProperty.Create(name, type, typeof(VisualElement), defaultValue,
                propertyChanged: affectsLayout ? (b, o, n) => ((VisualElement)b).InvalidateMeasure() : null);

        #endregion

        #region Host

        /// <summary>Receives input the host delivers to this element; true if handled.</summary>
        protected internal virtual bool OnHostInput(HostInput input) => false;

        internal override IElementHandler CreateStandInHandler() => new Handlers.StandInViewHandler();

        internal void RaiseLoaded() => Loaded?.Invoke(this, EventArgs.Empty);

        internal void RaiseUnloaded()
        {
            if (focusedElement == this)
                Unfocus();
            Unloaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Captures the element as an image: the host renders nothing, so it is the element's size filled with its background; null while it has no size.</summary>
        public Task<IScreenshotResult?> CaptureAsync() => Task.FromResult<IScreenshotResult?>(Width > 0 && Height > 0
            ? new ScreenshotResult((int)Math.Ceiling(Width), (int)Math.Ceiling(Height), (Background as SolidColorBrush)?.Color ?? BackgroundColor ?? Colors.Transparent) : null);

        #endregion
    }

    /// <summary>
    /// A gesture recognizer attached to a view.
    /// </summary>
    public interface IGestureRecognizer : System.ComponentModel.INotifyPropertyChanged
    {
    }

    /// <summary>
    /// The base of gesture recognizers; the host hands them the input delivered to their view.
    /// </summary>
    public class GestureRecognizer : Element, IGestureRecognizer
    {
        /// <summary>Receives input delivered to the view; true if handled.</summary>
        protected internal virtual bool OnHostInput(View view, HostInput input) => false;
    }

    /// <summary>
    /// A visual element placed by a layout, with margin, layout options and gesture recognizers.
    /// </summary>
    public class View : VisualElement
    {
        /// <summary>The bindable property of <see cref="Margin"/>.</summary>
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), Thickness.Zero,
            propertyChanged: (b, o, n) => ((View)b).InvalidateMeasure());

        /// <summary>The bindable property of <see cref="HorizontalOptions"/>.</summary>
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill,
            propertyChanged: (b, o, n) => ((View)b).InvalidateMeasure());

        /// <summary>The bindable property of <see cref="VerticalOptions"/>.</summary>
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill,
            propertyChanged: (b, o, n) => ((View)b).InvalidateMeasure());

        readonly ObservableCollection<IGestureRecognizer> gestureRecognizers = new();

        /// <summary>Creates the view.</summary>
        public View() => gestureRecognizers.CollectionChanged += OnGestureRecognizersChanged;

        /// <summary>Gets or sets the margin.</summary>
        public Thickness Margin
        {
            get => (Thickness)GetValue(MarginProperty)!;
            set => SetValue(MarginProperty, value);
        }

        /// <summary>Gets or sets the horizontal placement.</summary>
        public LayoutOptions HorizontalOptions
        {
            get => (LayoutOptions)GetValue(HorizontalOptionsProperty)!;
            set => SetValue(HorizontalOptionsProperty, value);
        }

        /// <summary>Gets or sets the vertical placement.</summary>
        public LayoutOptions VerticalOptions
        {
            get => (LayoutOptions)GetValue(VerticalOptionsProperty)!;
            set => SetValue(VerticalOptionsProperty, value);
        }

        /// <summary>Gets the gesture recognizers.</summary>
        public IList<IGestureRecognizer> GestureRecognizers => gestureRecognizers;

        internal override Thickness MarginCore => Margin;

        internal override void PropagateBindingContext()
        {
            base.PropagateBindingContext();
            foreach (IGestureRecognizer g in gestureRecognizers)
            {
                if (g is BindableObject b)
                    SetInheritedBindingContext(b, BindingContext);
            }
        }

        internal override LayoutOptions HorizontalOptionsCore => HorizontalOptions;

        internal override LayoutOptions VerticalOptionsCore => VerticalOptions;

        void OnGestureRecognizersChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (IGestureRecognizer g in e.OldItems)
                {
                    if (g is Element el && el.Parent == this)
                        el.Parent = null;
                }
            }

            if (e.NewItems != null)
            {
                foreach (IGestureRecognizer g in e.NewItems)
                {
                    if (g is Element el)
                        el.Parent = this;
                }
            }
        }
    }
}
