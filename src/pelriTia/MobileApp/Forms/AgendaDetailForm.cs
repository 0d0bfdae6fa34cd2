/*
 * Shows one agenda item, which is set into SelectedAgenda from outside. A tap on an attachment and
 * a tap on its download both open the same file, its path resolved against the portal address.
 * Teachers, unlike parents, get a command that opens the submissions page for this agenda.
 */
using System;
using System.Windows.Input;
using pelriTia.MobileApp.Forms.UserModules.Calendar;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// One agenda of the calendar: its text and attachments; a teacher also reaches the
    /// students' submissions from here.
    /// </summary>
    public class AgendaDetailForm : ViewModelBase
    {
        #region Public property

        BindableAgendaView _selectedAgenda;
        public BindableAgendaView SelectedAgenda
        {
            get => _selectedAgenda;
            set => this.RaiseAndSetIfChanged(ref _selectedAgenda, value);
        }

        public bool IsViewSubmissionsVisible => !AppSettings.Current.IsParent;

        public ICommand AttachmentListTappedCommand { get; set; }
        public ICommand DownloadTappedCommand { get; set; }
        public ICommand ViewSubmissionsClickCommand { get; set; }
        #endregion

        #region Constructors

        public AgendaDetailForm(IScreen hostscreen = null) : base(hostscreen)
        {
            AttachmentListTappedCommand = new Command<BindableAttachmentFileView>(OpenAttachment);
            // Does exactly what a tap on the list entry does.
            DownloadTappedCommand = new Command<BindableAttachmentFileView>(OpenAttachment);
            // The submissions page gets whichever agenda is selected at the moment of the tap.
            ViewSubmissionsClickCommand = new Command(() =>
                HostScreen.Router.Navigate.Execute(new ViewSubmissionsForm(SelectedAgenda) { BackVisible = true }).Subscribe());
        }
        #endregion

        #region Private methods

        void OpenAttachment(BindableAttachmentFileView file)
        {
            // A relative FilePath is joined to the portal address. One starting with a slash
            // replaces the address's whole path, and an absolute one is used as it is.
            HelperMethods.OpenWebsiteLinks(new Uri(new Uri(AppSettings.Current.ApiUrl), file.FilePath).ToString(), file.DisplayName, HostScreen);
        }
        #endregion
    }
}
