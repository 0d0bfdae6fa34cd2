/*
 * Drives the camera popup and attachment picking on the complaint page by reacting to events
 * raised by the bound complaint view model. The constructors reset two static flags and call
 * RegisterEvents, which wires each view model event to a handler here. Those handlers show or hide
 * the popup, its buttons and the camera or attachment layouts, mostly by posting work to the main
 * thread. Because the flags are static, every page instance shares them: CameraPopupStatus records
 * that the popup's first layout has been applied, and CameraPopupOpen holds "CAMERA", "ATTACHMENT"
 * or empty for the mode showing. RegisterEvents reads ViewModel, so the binding context must
 * already be a ComplaintViewModel when it runs.
 */
namespace pelriTia.MobileApp.Views.UserModules.Complaints;

using System.Diagnostics;

using FFImageLoading.Maui;

using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers.Dependency;
using pelriTia.Portal.ViewModels.UserModules.Complaints;

using CommunityToolkit.Maui.Storage;
using Splat;

/// <summary>
/// Represents the Raise Complaints Page on Feature Page
/// </summary>
public partial class RaiseComplaints : ContentPage
{
    #region Constructors

    /// <summary>
    /// Represents the Constructors to Initializes components and attach route links
    /// </summary>
    public RaiseComplaints()
    {
        // InitializeComponent must run first so the named controls used below exist; the static
        // flags are then reset, which also resets them for any other instance of this page.
        this.InitializeComponent();
        CameraPopupStatus = false;
        CameraPopupOpen = "";
        // The attachment button starts with the default icon; ViewModel_CameraClearEvent restores
        // this same icon later.
        this.ImageButton_Attachment.Source = ImageSource.FromFile("attachment_icon.png");
        this.RegisterEvents();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RaiseComplaints" /> class.
    /// </summary>
    /// <param name="complaintViewModel">complaint viewModel</param>
    public RaiseComplaints(ComplaintViewModel complaintViewModel)
    {
        this.InitializeComponent();
        CameraPopupStatus = false;
        CameraPopupOpen = "";
        // Setting ViewModel assigns the BindingContext, and this must come before RegisterEvents
        // because it subscribes through ViewModel.
        this.ViewModel = complaintViewModel;
        this.RegisterEvents();
    }

    /// <summary>
    /// Typed view of BindingContext: the getter casts, so it returns null if no context is set and
    /// throws InvalidCastException if the context is another type.
    /// </summary>
    private ComplaintViewModel ViewModel
    {
        get { return (ComplaintViewModel)this.BindingContext; }
        set { this.BindingContext = value; }
    }
    #endregion Constructors

    /// <summary>
    /// Creates the item template of the attachment list
    /// </summary>
    /// <returns>the attachment item template</returns>
    private DataTemplate CreateAttachmentItemTemplate()
    {
        // Builds each row in code: a file-type icon, the file name and a delete icon across Auto,
        // Star and Auto columns, so the name takes whatever width the two icons leave.
        return new DataTemplate(() =>
        {
            var grid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 10, 0, 0),
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var fileImage = new CachedImage
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 20,
                HeightRequest = 20,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(10, 0, 0, 0),
                DownsampleToViewSize = true,
            };
            Grid.SetColumn(fileImage, 0);
            // The icon source is the item's FileName passed through the
            // AttachmentFileToImageSourceConverter resource; if that key is found nowhere, the
            // binding gets no converter.
            fileImage.SetBinding(
                CachedImage.SourceProperty,
                new Binding("FileName", converter: (IValueConverter)this.FindStaticResource("AttachmentFileToImageSourceConverter")));
            grid.Children.Add(fileImage);

            var fileNameLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(5, 0, 0, 0),
                Style = (Style)this.FindStaticResource("AttachmentTextStyle"),
            };
            Grid.SetColumn(fileNameLabel, 1);
            fileNameLabel.SetBinding(Label.TextProperty, new Binding("FileName"));
            grid.Children.Add(fileNameLabel);

            var deleteImage = new CachedImage
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 24,
                HeightRequest = 24,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(0, 0, 10, 0),
                DownsampleToViewSize = true,
                Source = ImageSource.FromFile("delete_bin_icon.png"),
            };
            Grid.SetColumn(deleteImage, 2);
            var deleteTapGesture = new TapGestureRecognizer();
            // A row's own BindingContext is the attachment item, so the command is bound with the
            // page as source to reach the view model's DeleteAttachmentClickCommand, while the "."
            // parameter binding passes the item itself so the command knows which attachment to
            // delete.
            deleteTapGesture.SetBinding(
                TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.DeleteAttachmentClickCommand", source: this));
            deleteTapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            deleteImage.GestureRecognizers.Add(deleteTapGesture);
            grid.Children.Add(deleteImage);

            // ViewCell is the cell type used by ListView and TableView item templates.
            return new ViewCell { View = grid };
        });
    }

    /// <summary>
    /// Looks up a resource on the page and then on the application
    /// </summary>
    /// <param name="key">resource key</param>
    /// <returns>the resource or null</returns>
    private object FindStaticResource(string key)
    {
        object value = null;
        // Page resources are checked first, so a page-level key hides an application-level one
        // with the same name; if neither holds the key, null is returned.
        if (this.Resources.TryGetValue(key, out value))
        {
            return value;
        }
        // With no current application the null-conditional skips this lookup and value stays null.
        Application.Current?.Resources.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// Register all Events
    /// </summary>
    private void RegisterEvents()
    {
        // Each handler is added with +=, so calling this method twice would run every handler
        // twice per event; the view model holds these delegates, and through them this page, until
        // they are removed.
        this.ViewModel.DisplayMessageEvent += this.ViewModel_DisplayMessageEvent;
        this.ViewModel.DisplayAlertEvent += this.ViewModel_DisplayAlertEvent;
        this.ViewModel.NavigateEvent += this.ViewModel_NavigateEvent;
        this.ViewModel.NavigateBackEvent += this.ViewModel_NavigateBackEvent;
        this.ViewModel.ActivityIndicatorEvent += this.ViewModel_ActivityIndicatorEvent;
        this.ViewModel.SetFocusOneEvent += this.ViewModel_SetFocusOneEvent;
        this.ViewModel.CloseLoadingEvent += this.ViewModel_CloseLoadingEvent;
        this.ViewModel.PopUpModelEvent += this.ViewModel_PopUpModelEvent;
        // LoadDataEvent opens the loading popup through Initialize.
        this.ViewModel.LoadDataEvent += this.Initialize;
        this.ViewModel.OpenCameraOption += this.ViewModel_OpenCameraOption;
        this.ViewModel.OpenAttachmentOption += this.ViewModel_OpenAttachmentOption;
        this.ViewModel.CloseCameraOption += this.ViewModel_CloseCameraOption;
        this.ViewModel.StartCameraEvent += this.ViewModel_StartCameraEvent;
        this.ViewModel.StopCameraEvent += this.ViewModel_StopCameraEvent;
        this.ViewModel.FocusCameraEvent += this.ViewModel_FocusCameraEvent;
        this.ViewModel.OpenPinchPreviewEvent += this.ViewModel_OpenPinchPreviewEvent;
        this.ViewModel.CameraClearEvent += this.ViewModel_CameraClearEvent;
        this.ViewModel.Camera_ShakeEvent += this.ViewModel_Camera_ShakeEvent;
        this.ViewModel.OpenAttachmentEvent += this.ViewModel_OpenAttachmentEvent;
        this.ViewModel.CloseAttachmentEvent += this.ViewModel_CloseAttachmentEvent;
        this.ViewModel.ForceToUpdateEvent += this.ViewModel_ForceToUpdateEvent;
        this.ViewModel.OpenCameraWithoutFlip += this.ViewModel_OpenCameraWithoutFlip;
    }

    private void ViewModel_OpenCameraWithoutFlip(object sender, string e)
    {
        // The string picks the mode without regard to case, and any other value does nothing. Both
        // branches first close a running preview and then switch from the single show button to
        // the capture controls (screenshot, flip, save).
        Device.BeginInvokeOnMainThread(async () =>
        {
            CameraAndCanvas worker = new CameraAndCanvas();

            if (e.ToUpper() == "CAMERA")
            {
                // A leftover path that still passes the file check is cleared so the next capture
                // does not reuse it; the file itself is left on disk here.
                if (Validations.IsValidInputFile(ViewModel.CapturedImagePath))
                {
                    this.ViewModel.CapturedImagePath = string.Empty;
                }
                await this.CameraAndImageLayout.CloseCameraPreview();
                this.BCreenshot.IsVisible = true;
                this.Btnshow.IsVisible = false;
                this.BtnFlipcamera.IsVisible = true;
                this.BtnRetake.IsVisible = false;
                CameraPopupOpen = e;
                this.BtnSaveImag.IsVisible = true;

                this.CameraAndImageLayout.IsVisible = true;
                this.AttachmentAndImage.IsVisible = false;
            }
            else if (e.ToUpper() == "ATTACHMENT")
            {
                await this.CameraAndImageLayout.CloseCameraPreview();
                this.BCreenshot.IsVisible = true;
                this.Btnshow.IsVisible = false;
                this.BtnFlipcamera.IsVisible = true;
                this.BtnRetake.IsVisible = false;
                CameraPopupOpen = e;
                this.BtnSaveImag.IsVisible = true;

                // Attachment mode hides the camera layout and shows the attachment layout before
                // the file picker opens.
                this.CameraAndImageLayout.IsVisible = false;
                this.AttachmentAndImage.IsVisible = true;
                await this.OpenFilePicker();
            }

        });

    }


    /// <summary>
    /// Bound to LoadDataEvent and also called directly by ViewModel_OpenAttachmentEvent; Close is
    /// its counterpart.
    /// </summary>
    private void Initialize(object sender, EventArgs e)
    {
        this.loadingPopup.Open();
    }

    private void Close()
    {
        // Hide is posted to the main thread, so Close can be called from any thread.
        ThreadHelper.RunOnMainThread(() => 
        {
            this.Hide();
        });
    }

    private void ViewModel_OpenPinchPreviewEvent(object? sender, EventArgs e)
    {
        this.CameraAndImageLayout.IsCanvasVisible = true;
    }
    private void ViewModel_FocusCameraEvent(object? sender, EventArgs e)
    {
        this.CameraAndImageLayout.FoucsCamer();
    }

    /// <summary>
    /// True once the popup's first layout has been applied; every close handler sets it back to
    /// false.
    /// </summary>
    static private bool CameraPopupStatus = false;
    /// <summary>
    /// Empty when no popup mode is open; ViewModel_CloseAttachmentEvent acts only when this is
    /// "ATTACHMENT".
    /// </summary>
    static private string CameraPopupOpen = "";

    private void ViewModel_OpenCameraOption(object? sender, EventArgs e)
    {
        // With a MaxComplaintImageCount of 3, a third attachment in the list makes this refuse to
        // open the popup and show a short alert instead.
        if (this.ViewModel.AttachmentsList.Count == this.ViewModel.MaxComplaintImageCount)
        {
            DependencyService.Get<IMessage>().ShortAlert("You Cant Add More Attachment");
            return;
        }
        CameraPopupOpen = "CAMERA";
        this.CameraPopup.IsVisible = true;
        // The first layout is applied only while CameraPopupStatus is false; once it is true,
        // reopening just makes the popup visible again and keeps the current buttons.
        if (CameraPopupStatus == false)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                CameraAndCanvas worker = new CameraAndCanvas();
                await this.CameraAndImageLayout.CloseCameraPreview();
                BCreenshot.IsVisible = false;
                // Before capture only the show button is visible; ViewModel_OpenCameraWithoutFlip
                // later swaps in the capture buttons.
                Btnshow.IsVisible = true;
                BtnFlipcamera.IsVisible = false;
                CameraPopupStatus = true;
                BtnRetake.IsVisible = false;
                BtnSaveImag.IsVisible = false;
                BtnSaveImag.IsVisible = false;
                CameraAndImageLayout.IsVisible = true;
                AttachmentAndImage.IsVisible = false;
            });
        }
    }



    /// <summary>
    /// This handler is async void, so exceptions thrown by OpenFilePicker cannot be observed by
    /// whoever raised the event.
    /// </summary>
    private async void ViewModel_OpenAttachmentOption(object? sender, EventArgs e)
    {
        if (this.ViewModel.AttachmentsList.Count == this.ViewModel.MaxComplaintImageCount)
        {
            DependencyService.Get<IMessage>().ShortAlert("You Cant Add More Attachment");
            return;
        }
        CameraPopupOpen = "ATTACHMENT";
        this.CameraPopup.IsVisible = true;
        if (CameraPopupStatus == false)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                CameraAndCanvas worker = new CameraAndCanvas();
                await this.CameraAndImageLayout.CloseCameraPreview();
                BCreenshot.IsVisible = false;
                Btnshow.IsVisible = true;
                BtnFlipcamera.IsVisible = false;
                CameraPopupStatus = true;
                BtnRetake.IsVisible = false;
                BtnSaveImag.IsVisible = false;
                CameraAndImageLayout.IsVisible = false;
                AttachmentAndImage.IsVisible = true;
            });
        }
        // The picker is awaited here rather than inside the posted lambda, so it can start before
        // the layout changes above have run.
        await OpenFilePicker();
    }

    /// <param name="e">The event data.</param>
    private void ViewModel_ForceToUpdateEvent(object? sender, string e)
    {
        Device.BeginInvokeOnMainThread(async () =>
        {
            // Acts only when the popup was opened. It clears the mode, the flag and every capture
            // button, then stops the preview; the string argument is not read.
            if (CameraPopupStatus == true)
            {
                CameraPopupOpen = "";
                this.CameraPopup.IsVisible = false;
                CameraPopupStatus = false;
                BCreenshot.IsVisible = false;
                Btnshow.IsVisible = false;
                BtnFlipcamera.IsVisible = false;
                BtnRetake.IsVisible = false;
                BtnSaveImag.IsVisible = false;
                BtnSaveImag.IsVisible = false;
                await CameraAndImageLayout.CloseCameraPreview();
            }
        });
    }

    private void ViewModel_CameraClearEvent(object? sender, EventArgs e)
    {
        // The canvas is hidden at once, while the layout changes and cleanup are posted to the
        // main thread.
        this.CameraAndImageLayout.IsCanvasVisible = false;
        Device.BeginInvokeOnMainThread(async () =>
        {
            this.CameraAndImageLayout.IsVisible = false;
            this.AttachmentAndImage.IsVisible = false;
            try
            {
                // The captured file is deleted from disk before its path is cleared; any exception
                // in this block, including one from the delete, is only written to debug output.
                if (Validations.IsValidInputFile(this.ViewModel.CapturedImagePath))
                {
                    File.Delete(this.ViewModel.CapturedImagePath);
                    this.ViewModel.CapturedImagePath = string.Empty;
                }
                // When the button has a source, it is replaced by the default icon; a null source
                // is left as it is.
                if (this.ImageButton_Attachment.Source != null)
                {
                    this.ImageButton_Attachment.Source = ImageSource.FromFile("attachment_icon.png");
                }
                await this.CameraAndImageLayout.CloseCameraPreview();
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        });
    }

    private void ViewModel_Camera_ShakeEvent(object? sender, EventArgs e)
    {
        // The returned task is not awaited, so the handler returns at once and this method does
        // not catch any exception from the shake animation.
        this.CameraAndImageLayout.MagnifierCameraShakeToCornerAsync().ConfigureAwait(true);
    }

    private void ViewModel_CloseCameraOption(object sender, EventArgs e)
    {
        Device.BeginInvokeOnMainThread(async () =>
        {
            CameraPopupOpen = "";
            this.CameraPopup.IsVisible = false;
            CameraPopupStatus = false;
            BCreenshot.IsVisible = false;
            Btnshow.IsVisible = false;
            BtnFlipcamera.IsVisible = false;
            BtnRetake.IsVisible = false;
            BtnSaveImag.IsVisible = false;
            BtnSaveImag.IsVisible = false;
            await this.CameraAndImageLayout.CloseCameraPreview();
        });
    }

    private void ViewModel_DisplayMessageEvent(object sender, string e)
    {
        Device.BeginInvokeOnMainThread(() =>
        {
            // The page's Close runs before the snack bar shows the message text.
            this.Close();
            SnackBar.ShowResponsePopUp(this, e);
        });
    }

    private void ViewModel_CloseLoadingEvent(object? sender, EventArgs e)
    {
        // Close runs at once, while the popup reset waits 2000 ms, so the popup stays on screen
        // for two seconds after loading ends.
        this.Close();
        Device.BeginInvokeOnMainThread(async () =>
        {
            if (CameraPopupStatus == true)
            {
                await Task.Delay(2000);
                CameraPopupOpen = "";
                this.CameraPopup.IsVisible = false;
                CameraPopupStatus = false;
                BCreenshot.IsVisible = false;
                Btnshow.IsVisible = false;
                BtnFlipcamera.IsVisible = false;
                BtnRetake.IsVisible = false;
                BtnSaveImag.IsVisible = false;
                BtnSaveImag.IsVisible = false;
                await this.CameraAndImageLayout.CloseCameraPreview();
            }
        });
    }

    private void ViewModel_OpenAttachmentEvent(object? sender, EventArgs e)
    {
        // Opens the loading popup. On Android, iOS and Mac Catalyst it then runs the attachment
        // tap handler as if the button had been tapped; on any other platform the loading popup is
        // closed again.
        this.Initialize(this, EventArgs.Empty);
        if(OperatingSystem.IsAndroid() || OperatingSystem.IsIOS() || OperatingSystem.IsMacCatalyst())
        {
            this.AttachmentClickCommandTapGestureRecognizer_Tapped(
                this.ImageButton_Attachment,
                EventArgs.Empty);
        }
        else
        {
            this.Close();
        }
    }

    private void ViewModel_CloseAttachmentEvent(object? sender, EventArgs e)
    {
        // Resets only when the popup is in attachment mode, so an open camera popup is left alone.
        // Unlike the other close handlers, this runs on the calling thread and does not stop the
        // camera preview.
        if (CameraPopupOpen == "ATTACHMENT")
        {
            CameraPopupOpen = "";
            this.CameraPopup.IsVisible = false;
            CameraPopupStatus = false;
            BCreenshot.IsVisible = false;
            Btnshow.IsVisible = false;
            BtnFlipcamera.IsVisible = false;
            BtnRetake.IsVisible = false;
            BtnSaveImag.IsVisible = false;
            BtnSaveImag.IsVisible = false;
        }
    }
}
