using Android.OS;
using System.Linq;
using Android.Views;
using Microsoft.Maui.Platform;
using Syncfusion.Maui.Toolbar;

namespace Syncfusion.Maui.PdfViewer
{
    /// <summary>
    /// Provides stamp editing options for existing annotations
    /// </summary>
    internal class StampSecondaryAnnotationToolbarView : SecondaryAnnotationToolbarView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StampSecondaryAnnotationToolbarView"/> class.
        /// </summary>
        /// <param name="e">An instance of <see cref="SfPdfViewer"/>.</param>
        public StampSecondaryAnnotationToolbarView(SfPdfViewer e) : base(e)
        {
            // Update right spacing to be equal to left or top spacing in the annotation edit toolbar.

            var toolbarItemView = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "Thickness")?.View;
            // Each lookup yields null when the toolbar, its items or a matching name is absent;
            // that item is then skipped.
            if (toolbarItemView != null)
            {
                // The base toolbar's Thickness item is hidden for stamps.
                toolbarItemView.SetValue(VisualElement.IsVisibleProperty, false);
            }

            toolbarItemView = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "Opacity")?.View;
            if (toolbarItemView != null)
            {
                toolbarItemView.SetValue(VisualElement.IsVisibleProperty, true);
                // Zero left spacing, with 16 on the top, right and bottom, so the right spacing
                // equals the top spacing.
                toolbarItemView.Margin = new Thickness(0f, 16, 16, 16);
            }

            toolbarItemView = ScrollableToolbar?.Items?.OfType<SfToolbarItem>().FirstOrDefault(i => i.Name == "AnnotationType")?.View;
            if (toolbarItemView != null)
            {
                toolbarItemView.SetValue(VisualElement.IsVisibleProperty, true);
            }

            Name = "StampAnnotationEditToolbar";
        }
    }
}
