/*
 * Runs the page for a data-collection form. The constructor creates the form view model and binds
 * it. It passes in a callback that stores refreshed resources in AppFluidResourceCollection under
 * their ResourceName, and one that closes the page when a transaction completes. It also hooks two
 * text-change handlers that together reformat the date label, and adds two toolbar entries that
 * share the form's resource through SystemAction.Share. The attachment list cell is built in code,
 * and its taps go to commands on the page's BindingContext. FindResource looks up converters and
 * styles in the page's resources first and then in the application's.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Portal.Data.Services;
using pelriTia.MobileApp.Shortcuts;
using pelriTia.MobileApp.Library.Common;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Models;
using Xamarin.Essentials;
using pelriTia.MobileApp.Shortcuts.LeftMenuLinks;
using pelriTia.MobileApp.CustomControls;
using FFImageLoading.Forms;
using FFImageLoading.Cache;

namespace pelriTia.MobileApp.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DataCollectionPage : ContentPageBase<DataCollectionForm>
	{
		private pelriTia.MobileApp.Library.Common.Device device;
		public DataCollectionPage()
		{
			InitializeComponent();

			ViewModel = new DataCollectionForm();
			// The check before adding means a resource arriving again under the same name replaces
			// the stored entry rather than being added a second time.
			ViewModel.FluidResourceRefreshHandler = (FluidResource _resource) =>
			{
				if (AppFluidResourceCollection.ContainsKey($"{_resource.ResourceName}"))
					AppFluidResourceCollection[$"{_resource.ResourceName}"] = _resource;
				else
					AppFluidResourceCollection.Add($"{_resource.ResourceName}", _resource);
			};
			// The template's command bindings read BindingContext.* from this page, so they
			// resolve against this view model.
			BindingContext = ViewModel;

			// Completing a transaction closes the page by popping it off the navigation stack.
			ViewModel.OnTransactionComplete = () => Navigation.PopAsync();

			// A change to the header label reformats the date label, not the header itself, so by
			// then the date label must already hold parseable text or already carry the prefix.
			DataCollectionFormHeaderLabel.TextPropertyChanged += LabelTextPropertyChange;
			DataCollectinDateLabel.TextPropertyChanged += (s, a) =>
			{
				// Trims a raw date to its first 16 characters, leaving already formatted text alone;
				// the shortened text raises TextPropertyChanged again, which stops once the length is 16 or less.
				if (DataCollectinDateLabel.Text.Length > 16 && !DataCollectinDateLabel.Text.StartsWith("Collection Date:"))
				{
					// For example, a 25-character text is cut to its first 16 characters, and the
					// new assignment fires this handler once more with no further change.
					string date = DataCollectinDateLabel.Text.Substring(0, 16);
					DataCollectinDateLabel.Text = date;
				}
			};

			// Kept in a field because the iOS check is used both for the toolbar icon and in
			// AttachContainerClickEvent.
			device = new pelriTia.MobileApp.Library.Common.Device();
			// Clearing first leaves the attachment entry as the only extended toolbar item on this
			// page.
			ExtentedToolbarItemList.Clear();

			ExtentedToolbarItemList.Add
			(
				new ExtendedToolbarItem
				{
					Text = "+ Attachment",
					Command = new Command((x) =>
					{
						pelriTia.MobileApp.Library.Common.SystemAction.Share("pelriTia3", ViewModel.DataCollectionFormFluidResource, AppFluidResourceCollection);
					})
				}
			);

			// Only iOS gets an icon; elsewhere IconImageSource is null and the entry shows its
			// text.
			ToolbarItems.Add(
				new ToolbarItem
				{
					Text = "+ Attachment",
					IconImageSource = device.IsIOS() ? ImageSource.FromFile("ic_add_button.png") : null,
					Command = new Command((x) =>
					{
						pelriTia.MobileApp.Library.Common.SystemAction.Share("pelriTia3", ViewModel.DataCollectionFormFluidResource, AppFluidResourceCollection);
					})
				});
		}

		public void OnBackButtonPressed(ContentPage formPage)
		{
			Navigation.PopAsync();
		}

		/// <summary>
		/// Clicking event for attachment container. Only run on Android
		/// Open shared link window for android.
		/// </summary>
		private void AttachContainerClickEvent()
		{
			// On iOS this does nothing, so sharing there comes from the toolbar entries.
			if(!device.IsIOS())
				pelriTia.MobileApp.Library.Common.SystemAction.Share("pelriTia3", ViewModel.DataCollectionFormFluidResource, AppFluidResourceCollection);
		}

		/// <summary>
		/// Label Change event for date label
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="@event">The event.</param>
		private void LabelTextPropertyChange(object sender, EventArgs @event)
		{
			// Parses the label's current text as a date, so that text must be a parseable date
			// string when this handler runs, or DateTime.Parse throws. Text already formatted is kept.
			if (DataCollectinDateLabel.Text.StartsWith("Collection Date:"))
				return;
			// DateTime.Parse and ToString both use the current culture. The new text starts with
			// the prefix, so both handlers leave it alone when it raises another change.
			this.DataCollectinDateLabel.Text = $"Collection Date:\n{DateTime.Parse(DataCollectinDateLabel.Text).ToString()}";
		}

		private async void OnClickHandler(object sender, EventArgs e)
		{
			// The direct cast throws for a sender that is not a MenuItem, so the null check below
			// only covers a null sender.
			MenuItem item = (MenuItem)sender;
			if (item != null)
			{
				var fileService = DependencyService.Get<FileService>();
				// The menu item's text is used as the cached file name that the existence check
				// and the read then use.
				fileService.CacheFileName = item.Text;
				var isExisting = fileService.IsFileExisting();
				if (isExisting)
				{
					var fileName = await fileService.GetFileAsync();
				}
			}
		}

		/// <summary>
		/// This method is used to retrieve the temporary stored pdf from app file system.
		/// </summary>
		/// <param name="fileName">fileName</param>
		/// <returns>string</returns>
		public string GetTempPdf(string fileName)
		{
			// For a name such as "report.pdf" this returns the cache directory followed by
			// "/report.pdf", without checking that the file exists.
			return Xamarin.Essentials.FileSystem.CacheDirectory + "/" + fileName;
		}

		/// <summary>
		/// Builds the list cell for one attachment: download status, file icon, file name and delete button.
		/// </summary>
		/// <returns>DataTemplate</returns>
		private DataTemplate CreateAttachmentItemTemplate()
		{
			// The factory runs for each cell the list creates, so every attachment row gets its
			// own controls and gesture recognizers.
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Margin = new Thickness(10, 10, 10, 0),
					VerticalOptions = LayoutOptions.CenterAndExpand
				};
				// The 0.8 and 0.2 star widths split the row 80/20: attachment details in column 0,
				// delete icon in column 1.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });

				var attachmentLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					Spacing = 0
				};
				Grid.SetRow(attachmentLayout, 0);
				Grid.SetColumn(attachmentLayout, 0);

				// With caching off and a zero cache duration, the status image is loaded from its
				// source again rather than taken from the image cache when FileStatus changes.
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
				statusImage.SetBinding(CachedImage.SourceProperty, new Binding("FileStatus", BindingMode.OneWay, (IValueConverter)FindResource("AttachmentFileStatusToSourceConverter")));
				var downloadTap = new TapGestureRecognizer();
				// The cell's own context is the attachment item, so the command comes from the
				// page's BindingContext through source: this, and "." passes the item as the
				// parameter.
				downloadTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DownloadTappedCommand", source: this));
				downloadTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				statusImage.GestureRecognizers.Add(downloadTap);
				attachmentLayout.Children.Add(statusImage);

				var fileImage = new CachedImage
				{
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					WidthRequest = 20,
					HeightRequest = 20,
					Aspect = Aspect.AspectFit,
					Margin = new Thickness(10, 0, 0, 0),
					DownsampleToViewSize = true
				};
				// The converter turns the file name into the icon shown beside it.
				fileImage.SetBinding(CachedImage.SourceProperty, new Binding("FileName", converter: (IValueConverter)FindResource("AttachmentFileToImageSourceConverter")));
				attachmentLayout.Children.Add(fileImage);

				var fileNameLabel = new Label
				{
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Margin = new Thickness(5, 0, 0, 0),
					Style = (Style)FindResource("AttachmentTextStyle")
				};
				fileNameLabel.SetBinding(Label.TextProperty, new Binding("FileName"));
				var attachmentTap = new TapGestureRecognizer();
				// Tapping the file name sends the item to the view model's attachment-tap command,
				// while the status icon's tap goes to the download command.
				attachmentTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AttachmentListTappedCommand", source: this));
				attachmentTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				fileNameLabel.GestureRecognizers.Add(attachmentTap);
				attachmentLayout.Children.Add(fileNameLabel);

				grid.Children.Add(attachmentLayout);

				var deleteImage = new CachedImage
				{
					HorizontalOptions = LayoutOptions.EndAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					WidthRequest = 24,
					HeightRequest = 24,
					Aspect = Aspect.AspectFit,
					Margin = new Thickness(0, 0, 10, 0),
					DownsampleToViewSize = true,
					Source = ImageSource.FromFile("delete_bin_icon.png")
				};
				Grid.SetRow(deleteImage, 0);
				Grid.SetColumn(deleteImage, 1);
				var deleteTap = new TapGestureRecognizer();
				// The delete icon sends the same item to the view model's delete command.
				deleteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DeleteAttachmentClickCommand", source: this));
				deleteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
				deleteImage.GestureRecognizers.Add(deleteTap);
				grid.Children.Add(deleteImage);

				return new ViewCell { View = grid };
			});
		}

		private object FindResource(string key)
		{
			// Page resources win over application resources with the same key. If neither has the
			// key, the application dictionary's indexer throws KeyNotFoundException.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			return Application.Current.Resources[key];
		}
	}
}
