/*
 * Runs the complaint page in two modes. It either starts a new complaint, or shows an existing one
 * passed from ComplaintsForm with its text and attachments filled in. For an existing complaint
 * IsEdit stays true until the Edit command clears it. Categories load from the portal after
 * construction and preselect the complaint's category. The child defaults to the complaint's child
 * or to the app's selected child. Sending validates the input, posts it, and shows the portal's
 * reply; on success it goes back and makes ComplaintsForm reload. ComplaintsForm also performs
 * deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using Plugin.Media;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// Raises a complaint (category, child and message), or shows a raised one with its date and
    /// state to change or delete it. A saved complaint returns to the list, which reloads.
    /// </summary>
    public class RaiseComplaintsForm : ViewModelBase
    {
        #region Private property
        /// <summary>
        /// The list page that opened this one. It supplies the title, performs the delete, and is
        /// reloaded after a successful save.
        /// </summary>
        readonly ComplaintsForm _complaintsForm;
        #endregion

        #region Public property

        public ICommand SendComplaintClickCommand { get; set; }
        public ICommand EditClickCommand { get; set; }
        public ICommand DeleteComplaintClickCommand { get; set; }
        public ICommand AddAttachmentClickCommand { get; set; }
        public ICommand RemoveAttachmentOnClickCommand { get; set; }

        /// <summary>
        /// Empty until GetCategoryList returns, so the picker offers nothing before then.
        /// </summary>
        IList<PickListItem> _categoryList = new List<PickListItem>();
        public IList<PickListItem> CategoryList
        {
            get => _categoryList;
            set => this.RaiseAndSetIfChanged(ref _categoryList, value);
        }

        PickListItem _selectedCategory;
        public PickListItem SelectedCategory
        {
            get => _selectedCategory;
            set => this.RaiseAndSetIfChanged(ref _selectedCategory, value);
        }

        IList<BindableStudentPickListItem> _studentList;
        public IList<BindableStudentPickListItem> StudentList
        {
            get => _studentList;
            set => this.RaiseAndSetIfChanged(ref _studentList, value);
        }

        BindableStudentPickListItem _selectedStudent;
        public BindableStudentPickListItem SelectedStudent
        {
            get => _selectedStudent;
            set => this.RaiseAndSetIfChanged(ref _selectedStudent, value);
        }

        bool _isStudentListVisible;
        public bool IsStudentListVisible
        {
            get => _isStudentListVisible;
            set => this.RaiseAndSetIfChanged(ref _isStudentListVisible, value);
        }

        string _complaintDescription;
        public string ComplaintDescription
        {
            get => _complaintDescription;
            set => this.RaiseAndSetIfChanged(ref _complaintDescription, value);
        }

        bool _isCategoryErrVisible;
        public bool IsCategoryErrVisible
        {
            get => _isCategoryErrVisible;
            set => this.RaiseAndSetIfChanged(ref _isCategoryErrVisible, value);
        }

        bool _isDescriptionErrVisible;
        public bool IsDescriptionErrVisible
        {
            get => _isDescriptionErrVisible;
            set => this.RaiseAndSetIfChanged(ref _isDescriptionErrVisible, value);
        }

        /// <summary>
        /// True when an existing complaint was passed in. The Edit command sets it to false, and
        /// nothing in this class sets it back.
        /// </summary>
        bool _isEdit;
        public bool IsEdit
        {
            get => _isEdit;
            set => this.RaiseAndSetIfChanged(ref _isEdit, value);
        }

        bool _isNavigationBarVisible;
        public bool IsNavigationBarVisible
        {
            get => _isNavigationBarVisible;
            set => this.RaiseAndSetIfChanged(ref _isNavigationBarVisible, value);
        }

        bool _isResolved = true;
        public bool IsResolved
        {
            get => _isResolved;
            set => this.RaiseAndSetIfChanged(ref _isResolved, value);
        }

        BindableComplaintView _selectedComplaint;
        public BindableComplaintView SelectedComplaint
        {
            get => _selectedComplaint;
            set => this.RaiseAndSetIfChanged(ref _selectedComplaint, value);
        }

        /// <summary>
        /// Each add or remove replaces this list with a new one instead of changing it in place, so
        /// the setter raises a change the page sees.
        /// </summary>
        IList<BindableAttachmentFileView> _attachmentFiles = new List<BindableAttachmentFileView>();
        public IList<BindableAttachmentFileView> AttachmentFiles
        {
            get => _attachmentFiles;
            set => this.RaiseAndSetIfChanged(ref _attachmentFiles, value);
        }
        #endregion

        #region Constructors

        /// <summary>With a complaint, the page shows that complaint; without, a new one.</summary>
        public RaiseComplaintsForm(ComplaintsForm complaintsForm, BindableComplaintView complaint = null, IScreen hostscreen = null) : base(hostscreen)
        {
            _complaintsForm = complaintsForm;
            PageTitle = complaintsForm.PageTitle;
            BackVisible = true;
            SendComplaintClickCommand = new Command(SendComplaint);
            EditClickCommand = new Command(() => IsEdit = false);
            DeleteComplaintClickCommand = new Command(DeleteComplaint);
            AddAttachmentClickCommand = new Command(AddAttachment);
            // Keeps every file whose FileGuid differs from the given one, so all entries with that
            // guid are removed together.
            RemoveAttachmentOnClickCommand = new Command<string>(fileGuid => AttachmentFiles = AttachmentFiles.Where(a => a.FileGuid != fileGuid).ToList());
            StudentList = AppSettings.Current.StudentList;
            // Only parents see the child picker. SelectedStudent is still set below for every
            // user.
            IsStudentListVisible = AppSettings.Current.IsParent;
            SelectedComplaint = complaint;
            IsEdit = complaint != null;
            if (complaint != null)
            {
                ComplaintDescription = complaint.DescriptionMessage;
                // The complaint's own list object is shown until the first add or remove swaps in
                // a new list.
                AttachmentFiles = complaint.Attachments;
            }
            // An existing complaint keeps its own child, and a new one starts with the app's
            // selected child. If StudentList is null or no item matches, SelectedStudent stays
            // null and an empty child id is sent.
            var studentId = complaint != null ? complaint.StudentId : AppSettings.Current.SelectedStudent?.ItemId;
            SelectedStudent = StudentList?.FirstOrDefault(s => s.ItemId == studentId);
            // Not awaited, so the constructor returns before the categories arrive.
            GetCategoryList();
        }
        #endregion

        #region Private methods

        async void GetCategoryList()
        {
            try
            {
                CategoryList = await ApiHelper.GetObject<List<PickListItem>>(TextResource.ComplaintCategoryListApiUrl, false, true, true,
                    ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<PickListItem>();
                // Matches by ItemId. For a new complaint the compared id is null, so only an item
                // with a null ItemId could be preselected.
                SelectedCategory = CategoryList.FirstOrDefault(c => c.ItemId == SelectedComplaint?.CategoryId);
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        /// <summary>
        /// A category and a message are needed before anything is sent; the portal's message is
        /// shown, and on success the list reloads and comes back.
        /// </summary>
        async void SendComplaint()
        {
            // Both flags are set before returning, so a missing category and a missing message are
            // reported together.
            IsCategoryErrVisible = SelectedCategory == null;
            IsDescriptionErrVisible = string.IsNullOrWhiteSpace(ComplaintDescription);
            if (IsCategoryErrVisible || IsDescriptionErrVisible)
                return;
            try
            {
                // All values travel in the URL, escaped. ComplaintId 0 is sent when there is no
                // complaint. Attachments are sent as file names joined by commas: a.jpg and b.png
                // become a.jpg,b.png, escaped to a.jpg%2Cb.png.
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.SaveComplaintApiUrl,
                    SelectedComplaint?.ComplaintId ?? 0,
                    Uri.EscapeDataString(SelectedCategory.ItemId ?? string.Empty),
                    Uri.EscapeDataString(SelectedStudent?.ItemId ?? string.Empty),
                    Uri.EscapeDataString(ComplaintDescription),
                    Uri.EscapeDataString(string.Join(",", AttachmentFiles.Select(a => a.FileName)))), AppSettings.Current.ApiUrl);
                // The portal's message is shown whether or not the save succeeded.
                await HelperMethods.ShowAlert(PageTitle, result.Message);
                if (result.Success)
                {
                    // Navigation back starts first, then the list page is told to reload.
                    HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe();
                    _complaintsForm.GetComplaintList();
                }
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        /// <summary>The file the user picks joins the complaint's attachments.</summary>
        async void AddAttachment()
        {
            // Picks a photo from the device gallery. A cancelled pick gives null and leaves the
            // attachments unchanged; otherwise the file name is cut from the device path.
            var file = await CrossMedia.Current.PickPhotoAsync();
            if (file != null)
                AttachmentFiles = AttachmentFiles.Append(new BindableAttachmentFileView { FileName = Path.GetFileName(file.Path), FileDevicePath = file.Path }).ToList();
        }

        async void DeleteComplaint()
        {
            // ComplaintsForm decides on and performs the delete. This page closes only when it
            // reports true.
            if (await _complaintsForm.DeleteComplaint(SelectedComplaint))
                HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe();
        }
        #endregion
    }
}
