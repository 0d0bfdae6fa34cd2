/*
 * Edits one data-collection form chosen on the list page, whose fields the constructor loads. File
 * fields keep a list of attachments, and the comma-joined file names become the field's value.
 * Submit colours every required blank field and stops with a message if it finds any. Otherwise it
 * serialises all fields to JSON and posts them with the form and student ids. It then shows the
 * portal's message and calls HandleMenuSelectionOnBack only when the post succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using AutoMapper;
using Newtonsoft.Json;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using Plugin.Media;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// One data-collection form: its fields with their values from the portal; Submit refuses an
    /// empty required field before any request, then posts the values and shows the portal's
    /// message.
    /// </summary>
    public class DataCollectionForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// Null when the page opens without a form; then no fields load, the no-record message
        /// shows, and Submit sends nothing.
        /// </summary>
        private BindableDataCollectionFormView _activeCollectionForm;
        private List<BindableDataCollectionFieldsView> _dataCollectionFieldList = new List<BindableDataCollectionFieldsView>();
        private bool _noRecordVisibility;
        private bool _isError;
        private string _validationMessage;

        #endregion Variable(s)

        #region Command(s)

        public ICommand SubmitCommand { get; set; }

        public ICommand AddAttachmentClickCommand { get; set; }

        public ICommand DeleteAttachmentClickCommand { get; set; }

        public ICommand AttachmentListTappedCommand { get; set; }

        public ICommand DownloadTappedCommand { get; set; }

        public ICommand PickerChangedEventCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public BindableDataCollectionFormView ActiveCollectionForm
        {
            get { return _activeCollectionForm; }
            set { this.RaiseAndSetIfChanged(ref _activeCollectionForm, value); }
        }

        public List<BindableDataCollectionFieldsView> DataCollectionFieldList
        {
            get { return _dataCollectionFieldList; }
            set { this.RaiseAndSetIfChanged(ref _dataCollectionFieldList, value); }
        }

        public bool NoRecordVisibility
        {
            get { return _noRecordVisibility; }
            set { this.RaiseAndSetIfChanged(ref _noRecordVisibility, value); }
        }

        public string NoDataFound => TextResource.NoDataCollectionFieldText;

        public bool IsError
        {
            get { return _isError; }
            set { this.RaiseAndSetIfChanged(ref _isError, value); }
        }

        public string ValidationMessage
        {
            get { return _validationMessage; }
            set { this.RaiseAndSetIfChanged(ref _validationMessage, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public DataCollectionForm(BindableDataCollectionFormView form = null, IScreen hostscreen = null) : base(hostscreen)
        {
            ActiveCollectionForm = form;
            SubmitCommand = new Command(Submit);
            AddAttachmentClickCommand = new Command<BindableDataCollectionFieldsView>(AddAttachment);
            // Finds the field that owns the attachment by ParentFieldId and keeps every attachment
            // except the tapped one. If no field has that id, SetAttachments gets null and
            // returns.
            DeleteAttachmentClickCommand = new Command<BindableAttachmentFileView>(attachment =>
                SetAttachments(DataCollectionFieldList.FirstOrDefault(f => f.FieldId == attachment?.ParentFieldId), f => f.AttachmentList.Where(a => a != attachment)));
            AttachmentListTappedCommand = new Command<BindableAttachmentFileView>(async attachment => await HelperMethods.OpenAttachment(attachment, PageTitle));
            DownloadTappedCommand = new Command<BindableAttachmentFileView>(async attachment => await HelperMethods.DownloadAttachment(attachment, PageTitle));
            // Choosing a picker value clears the MistyRose required mark that Submit may have set
            // on that field.
            PickerChangedEventCommand = new Command<BindableDataCollectionFieldsView>(field => { if (field != null) field.MessageBackgroundColor = Color.White; });
            GetFieldList();
        }

        #endregion Constructor(s)

        #region Private Methods

        private async void GetFieldList()
        {
            // Set before the check, so a missing form shows the message at once.
            NoRecordVisibility = ActiveCollectionForm == null;
            if (ActiveCollectionForm == null)
                return;
            try
            {
                // StudentId is escaped for the address, with null becoming empty text. A null
                // answer becomes an empty list before mapping, so Count below works.
                DataCollectionFieldList = Mapper.Map<List<BindableDataCollectionFieldsView>>(await ApiHelper.GetObject<List<DataCollectionFieldsView>>(
                    string.Format(TextResource.DataCollectionFieldListApiUrl, ActiveCollectionForm.FormId, Uri.EscapeDataString(ActiveCollectionForm.StudentId ?? string.Empty)),
                    false, true, true, ApiHelper.CacheTypeParam.CachingDisabled) ?? new List<DataCollectionFieldsView>());
                NoRecordVisibility = DataCollectionFieldList.Count == 0;
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        /// <summary>The file the user picks joins the field's files.</summary>
        private async void AddAttachment(BindableDataCollectionFieldsView field)
        {
            var file = await CrossMedia.Current.PickPhotoAsync();
            if (file != null)
                SetAttachments(field, f => f.AttachmentList.Append(new BindableAttachmentFileView { ParentFieldId = f.FieldId, FileName = Path.GetFileName(file.Path), FileDevicePath = file.Path }));
        }

        /// <summary>A file field's value is the names of its files, which go with the form.</summary>
        private void SetAttachments(BindableDataCollectionFieldsView field, Func<BindableDataCollectionFieldsView, IEnumerable<BindableAttachmentFileView>> attachments)
        {
            if (field == null)
                return;
            // The new list replaces the old one, and the height and value below are derived from
            // it.
            field.AttachmentList = attachments(field).ToList();
            // Each row is 45 tall, so three files give a list 135 tall.
            field.AttachmentListHeight = field.AttachmentList.Count * 45;
            // Files a.jpg and b.png give the value "a.jpg,b.png". With no files the value is
            // empty, so a required file field fails Submit.
            field.FieldValue = string.Join(",", field.AttachmentList.Select(a => a.FileName));
        }

        private async void Submit()
        {
            // Every field is reset on each submit, so a field that has since been filled loses its
            // red mark.
            foreach (var field in DataCollectionFieldList)
                field.MessageBackgroundColor = field.IsRequired && string.IsNullOrWhiteSpace(field.FieldValue) ? Color.MistyRose : Color.White;
            // The error flag is read back from the colours just set, so MistyRose is the one
            // record of which fields failed.
            IsError = DataCollectionFieldList.Any(f => f.MessageBackgroundColor == Color.MistyRose);
            ValidationMessage = IsError ? TextResource.DataCollectionRequiredFieldText : null;
            // Returns before any request when a field failed or there is no form.
            if (IsError || ActiveCollectionForm == null)
                return;
            try
            {
                // The fields are mapped back to the portal's view type and serialised. The escaped
                // JSON then goes into the address next to the form and student ids.
                var fields = JsonConvert.SerializeObject(Mapper.Map<List<DataCollectionFieldsView>>(DataCollectionFieldList));
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.SaveDataCollectionApiUrl, ActiveCollectionForm.FormId,
                    Uri.EscapeDataString(ActiveCollectionForm.StudentId ?? string.Empty), Uri.EscapeDataString(fields)), AppSettings.Current.ApiUrl);
                // The portal's message is shown whether or not the post succeeded.
                await HelperMethods.ShowAlert(PageTitle, result.Message);
                if (result.Success)
                    HandleMenuSelectionOnBack();
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Methods
    }
}
