/*
 * Hosts the PDF viewer's page-layout toolbar inside a rounded, shadowed Border whose background
 * color comes from a theme-backed bindable property. Each time its visibility changes, it finds
 * the viewer three parents above the hosted toolbar. It then highlights the toolbar item for the
 * current page layout mode and clears the other item.
 */
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Themes;
using System.ComponentModel;
using Syncfusion.Maui.Toolbar;

namespace Syncfusion.Maui.PdfViewer
{
	internal class PageSettingsLayoutView : Border, IThemeElement
	{
		internal PageSettingsLayoutView()
		{
			ApplyDynamicStyles();
			Background = PageSettingsLayoutViewBackgroundColor;
			Stroke = Brush.Transparent;
			StrokeShape = new RoundRectangle { CornerRadius = 4 };
			Shadow = new Shadow { Brush = Colors.Black, Offset = new Point(2, 2), Radius = 12, Opacity = 0.3f };
			Padding = new Thickness(0, 8, 0, 8);
			this.PropertyChanged += PageSettingsLayoutView_PropertyChanged;
		}

		private void PageSettingsLayoutView_PropertyChanged(object? sender, PropertyChangedEventArgs e)
		{
			// Only visibility changes are handled, and only when the content is an SfToolbar;
			// other content is ignored.
			if (e.PropertyName == "IsVisible" && Content is SfToolbar toolbar)
			{
				// The toolbar must sit exactly three levels below an SfPdfViewer; with any other
				// nesting, this returns without touching the highlights.
				var pdfViewer = toolbar.Parent?.Parent?.Parent as SfPdfViewer;
				if (pdfViewer == null)
				{
					return;
				}
				// For example, in Continuous mode ContinuousPage gets the pressed color and
				// PageByPage turns transparent; any other mode highlights PageByPage instead.
				var activeItemName = pdfViewer.PageLayoutMode == PageLayoutMode.Continuous ? "ContinuousPage" : "PageByPage";
				var inactiveItemName = pdfViewer.PageLayoutMode == PageLayoutMode.Continuous ? "PageByPage" : "ContinuousPage";
				var activeItem = toolbar.Items?.OfType<SfToolbarItem>()
							  .FirstOrDefault(i => i.Name == activeItemName)?.View;
				if (activeItem != null)
				{
					activeItem.BackgroundColor = pdfViewer.MobileToolbarIconIsPressedColor;
				}
				var inactiveItem = toolbar.Items?.OfType<SfToolbarItem>()
								.FirstOrDefault(i => i.Name == inactiveItemName)?.View;
				if (inactiveItem != null)
				{
					inactiveItem.BackgroundColor = Colors.Transparent;
				}
			}
		}

		internal Color PageSettingsLayoutViewBackgroundColor
		{
			get => (Color)GetValue(PageSettingsLayoutViewBackgroundColorProperty);
		}

		private void ApplyDynamicStyles()
		{
			ThemeElement.InitializeThemeResources(this, "SfPdfViewerTheme");
		}

		public void OnControlThemeChanged(string oldTheme, string newTheme)
		{
			// Binds the property to the theme key so that later theme changes update its value.
			this.SetDynamicResource(PageSettingsLayoutViewBackgroundColorProperty,
				"SfPdfViewerPageLayoutViewBackgroundColor");
		}

		public void OnCommonThemeChanged(string oldTheme, string newTheme)
		{

		}

		/// <summary>
		/// The default color applies when no theme resource supplies a value.
		/// </summary>
		private static readonly BindableProperty PageSettingsLayoutViewBackgroundColorProperty =
			BindableProperty.Create("PageSettingsLayoutViewBackgroundColor", typeof(Color), typeof(StampViewDialog),
				Color.FromArgb("#F7F2FB"), BindingMode.OneWay);
	}
}
