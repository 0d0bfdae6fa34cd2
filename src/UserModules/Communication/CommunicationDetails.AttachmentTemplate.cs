/*
 * Builds, in code, the row template for the page's attachment list. Each row is a three-column
 * grid: a status icon that starts a download, a file-type icon, and the file name. Tapping the row
 * or the name opens a preview. Commands come from the page's view model, and the tapped item
 * itself is passed as the parameter. Converters and the style are looked up by key through
 * GetStaticResource every time the template builds a row.
 */
using FFImageLoading.Cache;
using FFImageLoading.Maui;
using pelriTia.MobileApp.Action_Controllers;
using pelriTia.MobileApp.Utitity_Classes;
using pelriTia.MobileApp.Views;
using pelriTia.MobileApp.Views.Base;
using pelriTia.MobileApp.Views.Components;
using pelriTia.Portal.ViewModels.Communications;
using pelriTia.Portal.ViewModels.GradeModule;
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Platform;
using System;
using System.Web;

namespace pelriTia.MobileApp.Views.UserModules.Communication
{
	public partial class CommunicationDetails : ContentPage
	{
		private DataTemplate CreateAttachmentItemTemplate()
		{
			return new DataTemplate(() =>
			{
				var attachmentGrid = new Grid
				{
					RowDefinitions =
					{
						new RowDefinition(GridLength.Auto)
					},
					ColumnDefinitions =
					{
						new ColumnDefinition(GridLength.Auto),
						new ColumnDefinition(GridLength.Auto),
						new ColumnDefinition(GridLength.Star)
					},
					Margin = new Thickness(0, 10, 0, 0)
				};
				// Row visibility follows the item's FilePath through the VisiblityConverter
				// resource. If that key is not found, the binding runs without a converter.
				attachmentGrid.SetBinding(VisualElement.IsVisibleProperty,
					new Binding("FilePath", converter: GetStaticResource("VisiblityConverter") as IValueConverter));

				var gridTap = new TapGestureRecognizer();
				// Setting the page as the source makes BindingContext.PreviewIconTappedCommand
				// resolve on the page's view model, not on the row's item. The "." binding then
				// hands that item to the command.
				gridTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PreviewIconTappedCommand", source: this));
				gridTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				attachmentGrid.GestureRecognizers.Add(gridTap);

				// Caching is switched off for the status icon, unlike the file-type icon, so every
				// source it receives is loaded fresh instead of from the FFImageLoading cache.
				var statusImage = new CachedImage
				{
					HorizontalOptions = LayoutOptions.EndAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					WidthRequest = 25,
					HeightRequest = 25,
					Aspect = Aspect.AspectFit,
					CacheType = CacheType.None,
					CacheDuration = TimeSpan.Zero,
					DownsampleToViewSize = true
				};
				Grid.SetColumn(statusImage, 0);
				statusImage.SetBinding(CachedImage.SourceProperty,
					new Binding("FileStatus", BindingMode.TwoWay, GetStaticResource("AttachmentFileStatusToSourceConverter") as IValueConverter));

				// The status icon sits inside the tappable grid and carries its own recognizer,
				// which sends the item to DownloadTappedCommand instead of the preview command.
				var downloadTap = new TapGestureRecognizer();
				downloadTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DownloadTappedCommand", source: this));
				downloadTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				statusImage.GestureRecognizers.Add(downloadTap);
				attachmentGrid.Children.Add(statusImage);

				var fileTypeImage = new CachedImage
				{
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					WidthRequest = 20,
					HeightRequest = 20,
					Aspect = Aspect.AspectFit,
					Margin = new Thickness(10, 0, 0, 0),
					DownsampleToViewSize = true
				};
				Grid.SetColumn(fileTypeImage, 1);
				fileTypeImage.SetBinding(CachedImage.SourceProperty,
					new Binding("FileName", converter: GetStaticResource("AttachmentFileToImageSourceConverter") as IValueConverter));
				attachmentGrid.Children.Add(fileTypeImage);

				var fileNameLabel = new Label
				{
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Margin = new Thickness(10, 0, 0, 0),
					Style = GetStaticResource("AttachmentTextStyle") as Style,
					LineBreakMode = LineBreakMode.TailTruncation,
					MaxLines = 1
				};
				Grid.SetColumn(fileNameLabel, 2);
				// TailTruncation with MaxLines 1 keeps a long name on one line in the star-sized
				// column, cut off with an ellipsis.
				fileNameLabel.SetBinding(Label.TextProperty,
					new Binding("FileName", converter: GetStaticResource("UrlDecodeConverter") as IValueConverter));

				// The label repeats the grid's preview binding, so tapping the name previews the
				// same item.
				var labelTap = new TapGestureRecognizer();
				labelTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.PreviewIconTappedCommand", source: this));
				labelTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				fileNameLabel.GestureRecognizers.Add(labelTap);
				attachmentGrid.Children.Add(fileNameLabel);

				// Wrapping the grid in a ViewCell suits cell-based lists such as ListView.
				return new ViewCell { View = attachmentGrid };
			});
		}

		/// <summary>
		/// Page resources are searched first, then those of elements inside the page, then
		/// application resources. A missing key returns null,
		/// and a null converter leaves the binding unconverted, so FileName would show undecoded.
		/// </summary>
		private object GetStaticResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			// Descendants are searched in visual-tree order, and the first match wins. The result
			// depends on what the page's tree holds when a row is built.
			foreach (var element in this.GetVisualTreeDescendants())
			{
				if (element is VisualElement visual && visual.Resources != null && visual.Resources.TryGetValue(key, out value))
					return value;
			}
			// The null-conditional covers the case where no application is current.
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			return null;
		}
	}
}
