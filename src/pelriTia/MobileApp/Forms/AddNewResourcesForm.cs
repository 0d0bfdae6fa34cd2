/*
 * Creates a teacher resource or changes an existing one, and posts it to the portal. The
 * constructor fills the fields from the given resource, if any, and starts loading the course
 * list, which then selects that resource's course. Saving checks the title, sends every field
 * escaped inside the request address, shows the portal's reply, and on success goes back and has
 * the owning list reload. Picking a photo replaces the attachment list with that one file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Windows.Input;
using AutoMapper;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Forms.UserModules.Resources;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using Plugin.Media;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// A new resource of the teacher (or a listed one, to change): its title, description, course
    /// and attachment, saved to the portal. A saved resource returns to the list, which reloads.
    /// </summary>
    public class AddNewResourcesForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// The list page that opened this one; its GetResourceList is awaited after a successful
        /// save.
        /// </summary>
        private readonly TeacherResourcesForm _resourcesForm;
        /// <summary>
        /// Null for a new resource, which then sends 0 as its ResourceId and preselects no stored
        /// course.
        /// </summary>
        private readonly BindableResourceView _resource;
        private string _title;
        private string _description;
        /// <summary>
        /// Starts empty so bindings have a list before the courses arrive.
        /// </summary>
        private IList<BindableResourceClassView> _courseList = new List<BindableResourceClassView>();
        private BindableResourceClassView _selectedCourse;
        private IList<BindableResourceAttachmentView> _attachmentFileList = new List<BindableResourceAttachmentView>();
        private bool _isTitleErrVisible;

        #endregion Variable(s)

        #region Command(s)

        public ICommand SaveClickCommand { get; set; }

        public ICommand AddAttachmentClickCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public string Title
        {
            get { return _title; }
            set { this.RaiseAndSetIfChanged(ref _title, value); }
        }

        public string Description
        {
            get { return _description; }
            set { this.RaiseAndSetIfChanged(ref _description, value); }
        }

        public IList<BindableResourceClassView> CourseList
        {
            get { return _courseList; }
            set { this.RaiseAndSetIfChanged(ref _courseList, value); }
        }

        public BindableResourceClassView SelectedCourse
        {
            get { return _selectedCourse; }
            set { this.RaiseAndSetIfChanged(ref _selectedCourse, value); }
        }

        public IList<BindableResourceAttachmentView> AttachmentFileList
        {
            get { return _attachmentFileList; }
            set { this.RaiseAndSetIfChanged(ref _attachmentFileList, value); }
        }

        public bool IsTitleErrVisible
        {
            get { return _isTitleErrVisible; }
            set { this.RaiseAndSetIfChanged(ref _isTitleErrVisible, value); }
        }

        public string TitleErrorMessage => TextResource.ResourceTitleRequiredMessage;

        #endregion Public Properties

        #region Constructor(s)

        /// <summary>With a resource, the page shows that resource to change; without, a new one.</summary>
        public AddNewResourcesForm(TeacherResourcesForm resourcesForm, BindableResourceView resource = null, IScreen hostscreen = null) : base(hostscreen)
        {
            _resourcesForm = resourcesForm;
            _resource = resource;
            SaveClickCommand = new Command(SaveClicked);
            AddAttachmentClickCommand = new Command(AddAttachment);
            if (resource != null)
            {
                Title = resource.Title;
                Description = resource.Data;
                // Takes the resource's own list object, so any change to this list is a change to
                // that resource's list.
                AttachmentFileList = resource.AttachmentFileList;
            }
            // Starts the course request without waiting for it: the constructor returns first.
            // _resource must already be assigned, because the course selection reads it when the
            // answer comes.
            GetCourseList();
        }

        #endregion Constructor(s)

        #region Command/Button Clicked(s)

        /// <summary>
        /// A title is needed before anything is sent; the portal's message is shown, and on
        /// success the list reloads and comes back.
        /// </summary>
        private async void SaveClicked()
        {
            // Whitespace-only titles count as missing. The same flag both shows the error and
            // stops the save.
            IsTitleErrVisible = string.IsNullOrWhiteSpace(Title);
            if (IsTitleErrVisible)
                return;
            try
            {
                // The arguments go in order: resource id (0 when new), user id, trimmed title,
                // description, course id, and the comma-joined file names. Each text is escaped
                // because it travels in the address. For example, the names a.jpg and b.pdf become
                // a.jpg,b.pdf and then a.jpg%2Cb.pdf. Only the names are sent in this request.
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.SaveResourceApiUrl,
                    _resource?.ResourceId ?? 0,
                    AppSettings.Current.UserRefId,
                    Uri.EscapeDataString(Title.Trim()),
                    Uri.EscapeDataString(Description ?? string.Empty),
                    Uri.EscapeDataString(SelectedCourse?.CurriculumId ?? string.Empty),
                    Uri.EscapeDataString(string.Join(",", AttachmentFileList.Select(file => file.FileName)))), AppSettings.Current.ApiUrl);
                // Shown on failure too, so the user sees the portal's reason.
                await HelperMethods.ShowAlert(PageTitle, result.Message);
                if (result.Success)
                {
                    // Goes back first, then reloads the list page's data.
                    HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe();
                    await _resourcesForm.GetResourceList();
                }
            }
            catch (Exception ex)
            {
                // Any failure, the request included, ends here as an alert and does not leave this
                // async void method.
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        /// <summary>The file the user picks becomes the resource's attachment.</summary>
        private async void AddAttachment()
        {
            // A null result, as when the user cancels the pick, leaves the current attachments
            // unchanged. A picked file replaces them instead of being added.
            var file = await CrossMedia.Current.PickPhotoAsync();
            if (file != null)
                AttachmentFileList = new List<BindableResourceAttachmentView> { new BindableResourceAttachmentView { FileName = Path.GetFileName(file.Path), FilePath = file.Path } };
        }

        #endregion Command/Button Clicked(s)

        #region Private Method(s)

        /// <summary>Loads the teacher's courses; a resource being changed keeps its own.</summary>
        private async void GetCourseList()
        {
            try
            {
                // Caching is disabled, so each opening of the page asks the portal again.
                var courses = await ApiHelper.GetObject<List<ResourceClassView>>(string.Format(TextResource.ResourceClassListApiUrl, AppSettings.Current.UserRefId),
                    false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null answer becomes an empty list.
                CourseList = Mapper.Map<List<BindableResourceClassView>>(courses ?? new List<ResourceClassView>());
                // Matches on CurriculumId. With no resource the target is null, so only a course
                // without a CurriculumId could be selected.
                SelectedCourse = CourseList.FirstOrDefault(course => course.CurriculumId == _resource?.CurriculumId);
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Method(s)
    }
}
