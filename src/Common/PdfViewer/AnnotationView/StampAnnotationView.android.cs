using Microsoft.Maui.Graphics.Platform;

using Syncfusion.Maui.Core.Annotations;
using Syncfusion.Maui.Graphics.Internals;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Represents the view for displaying and interacting with a stamp annotation.
    /// </summary>
    internal class StampAnnotationView : StampView, IAnnotationView
    {
        #region Fields

        /// <summary>
        /// Holds annotation settings used for customization and configuration.
        /// </summary>
        private AnnotationSettings? annotationSettings;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the annotation object associated with this view.
        /// </summary>
        public Annotation? Annotation { get; set; }

        /// <summary>
        /// Provides the color of the selector border.
        /// </summary>
        internal override Microsoft.Maui.Graphics.Color SelectorColor
        {
            get
            {
                if (this.annotationSettings != null)
                {
                    if (this.annotationSettings.CanEdit(this.Annotation!))
                        return this.annotationSettings.Selector.Color;
                    else
                        return this.annotationSettings.Selector.LockedColor;
                }
                else
                {
                    return Microsoft.Maui.Graphics.Colors.Transparent;
                }
            }
        }

        /// <summary>
        /// Gets the original scale of the annotation view.
        /// This scale remains constant throughout the annotation's lifecycle and is used to maintain consistency in rendering and coordinate transformations.
        /// </summary>
        internal override float OriginalScale
        {
            get => (float)AnnotationConstants.ZoomFactor;
        }

        /// <summary>
        /// Provides the opacity level for an Annotation.
        /// </summary>
        internal override float Opacity
        {
            get
            {
                return this.Annotation!.Opacity;
            }
        }

        /// <summary>
        /// Provides the original z-index of the annotation.
        /// </summary>
        internal override int OriginalZIndex
        {
            get
            {
                return this.Annotation!.ZOrder;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="StampAnnotationView"/> class.
        /// </summary>
        /// <param name="annotation">The annotation object that contains information about the stamp annotation.</param>
        /// <param name="annotationSetting">The settings used for the annotation.</param>
        internal StampAnnotationView(StampAnnotation annotation, AnnotationSettings annotationSetting) : base(annotation.Opacity)
        {
            if (annotation.View != null)
                annotation.View.Opacity = (double)annotation.Opacity;
            this.Annotation = annotation;
            this.annotationSettings = annotationSetting;
            this.SetAutomationId();
            var child = new Microsoft.Maui.Controls.Grid();
            var grid = new Microsoft.Maui.Controls.Grid() { Padding = ((AnnotationConstants.SelectionBorderMargin + AnnotationConstants.SelectionBorderThickness)) };
            if (annotation.View != null)
            {
                this.RemoveParent(annotation);
                grid.Children.Add(annotation.View);
            }
            child.Background = Microsoft.Maui.Graphics.Colors.Transparent;
            grid.Background = Microsoft.Maui.Graphics.Colors.Transparent;
            child.Children.Add(grid);
            this.Children.Add(child);
        }

        #endregion

        #region Methods

        /// <inheritdoc/>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            this.CaptureImage();
            if (this.Annotation is StampAnnotation stamp && stamp.CustomStampView != null)
            {
                this.Dispatcher.Dispatch(() =>
                {
                    this.CaptureImages();
                });
            }
        }

        /// <summary>
        /// Sets the automation identifier used to locate and interact with elements in the user interface (UI).
        /// Automation identifiers are essential for automated testing frameworks.
        /// </summary>
        public void SetAutomationId()
        {
            if (string.IsNullOrEmpty(this.AutomationId))
                this.AutomationId = this.Annotation!.GetType().ToString().Replace("Syncfusion.Maui.PdfViewer.", string.Empty);
        }

        /// <summary>
        /// Removes the parent of the custom stamp view from the visual tree.
        /// </summary>
        /// <param name="annotation">The stamp annotation containing the custom stamp view and its parent.</param>
        private void RemoveParent(StampAnnotation annotation)
        {

            if (annotation.View != null && annotation.View.Parent != null)
            {
                ((annotation.View.Parent as Microsoft.Maui.Controls.Grid) as Microsoft.Maui.Controls.Layout)?.Children.Remove(annotation.View);
            }
        }

        /// <summary>
        /// Removes the child elements from the current view.
        /// </summary>
        /// <remarks>
        /// This method is used to remove child elements from the current view.
        /// </remarks>
        internal void RemoveChildren()
        {
            for (var i = this.Children.Count - 1; i >= 0; i--)
            {
                if (this.Children[i] is Microsoft.Maui.Controls.Grid grid)
                {
                    for (var j = grid.Children.Count - 1; j >= 0; j--)
                    {
                        if (grid.Children[j] is Microsoft.Maui.Controls.Grid child)
                        {
                            child.Children.Clear();
                            grid.Children.Remove(child);
                        }
                    }

                    this.Children.Remove(grid);
                }
            }
        }

        /// <summary>
        /// This method captures the label of the stamp annotation view to create native image.
        /// </summary>
        internal async void CaptureImage()
        {
            await Task.Delay((int)(0.1 * 1000));
#if ANDROID
            if ((this.Annotation as StampAnnotation) is StampAnnotation stamp && stamp.View is Microsoft.Maui.Controls.Border frame && frame.Content is Microsoft.Maui.Controls.Label label && label.Handler?.PlatformView is Android.Views.View view)
            {
                if (view.Width > 0 && view.Height > 0 && Android.Graphics.Bitmap.Config.Argb8888 != null)
                {
                    // Create a bitmap representation of the view
                    Android.Graphics.Bitmap bitmap = Android.Graphics.Bitmap.CreateBitmap(view.Width, view.Height, Android.Graphics.Bitmap.Config.Argb8888);

                    if (bitmap != null)
                    {
                        // Draw the native view onto the canvas associated with the bitmap
                        Android.Graphics.Canvas canvas = new Android.Graphics.Canvas(bitmap);
                        view.Draw(canvas);

                        if (Android.Graphics.Bitmap.CompressFormat.Png != null)
                        {
                            // Convert the bitmap to a stream
                            stamp.Stream = new MemoryStream();
                            bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, stamp.Stream);
                            if (stamp.Stream.CanSeek)
                                stamp.Stream.Position = 0;
                        }
                    }
                }
            }
#endif
        }

        /// <summary>
        /// This method captures the native image for custom stamp.
        /// </summary>
        internal async void CaptureImages()
        {
            await Task.Delay((int)(0.1 * 1000));
#if ANDROID
            if (this.Annotation is StampAnnotation stamp && stamp.View?.Handler?.PlatformView is Android.Views.View view)
            {
                if (view.Width > 0 && view.Height > 0 && Android.Graphics.Bitmap.Config.Argb8888 != null && Android.Graphics.Bitmap.CompressFormat.Png != null)
                {
                    // Create a bitmap representation of the view
                    using Android.Graphics.Bitmap bitmap = Android.Graphics.Bitmap.CreateBitmap(view.Width, view.Height, Android.Graphics.Bitmap.Config.Argb8888);

                    // Draw the native view onto the canvas associated with the bitmap
                    using Android.Graphics.Canvas canvas = new Android.Graphics.Canvas(bitmap);
                    view.Draw(canvas);

                    // Convert the bitmap to a stream
                    MemoryStream stream = new MemoryStream();
                    bool compressed = bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
                    if (compressed)
                    {
                        if (stream.CanSeek)
                            stream.Position = 0;
                        stamp.Stream = stream;
                    }
                }
            }
#endif
        }

        #endregion
    }
}
