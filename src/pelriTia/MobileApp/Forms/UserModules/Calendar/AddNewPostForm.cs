/*
 * Holds a teacher's agenda post while it is edited: its title and remarks in Post, plus the date,
 * agenda type and class chosen from pickers. The constructor only wires the save command, so
 * InitAsync must run to fill the type and class lists from the portal. SaveClicked checks the
 * required fields and posts everything under the user's UserRefId. On success it returns to the
 * latest CalendarForm and has it reload its agenda list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using System.Windows.Input;
using AutoMapper;
using pelriTia.Common.Helpers;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.Calendar
{
    /// <summary>
    /// A teacher's post (an agenda for a class on a day), new or edited; saved to the portal,
    /// after which the calendar shows it.
    /// </summary>
    public class AddNewPostForm : ViewModelBase
    {
        #region Public property

        /// <summary>
        /// One instance lasts for the form's life, so the page binds to it once and edits it in
        /// place.
        /// </summary>
        public BindableAgendaWeeklyGroupEdit Post { get; } = new BindableAgendaWeeklyGroupEdit();

        /// <summary>
        /// Starts at today's date; only the date part is sent, as yyyy-MM-dd.
        /// </summary>
        DateTime _agendaDate = DateTime.Today;
        public DateTime AgendaDate
        {
            get => _agendaDate;
            set => this.RaiseAndSetIfChanged(ref _agendaDate, value);
        }

        ObservableCollection<PickListItem> _agendaTypeList = new ObservableCollection<PickListItem>();
        public ObservableCollection<PickListItem> AgendaTypeList
        {
            get => _agendaTypeList;
            set => this.RaiseAndSetIfChanged(ref _agendaTypeList, value);
        }

        PickListItem _selectedAgendaType;
        public PickListItem SelectedAgendaType
        {
            get => _selectedAgendaType;
            set => this.RaiseAndSetIfChanged(ref _selectedAgendaType, value);
        }

        ObservableCollection<BindableAgendaClassView> _classList = new ObservableCollection<BindableAgendaClassView>();
        public ObservableCollection<BindableAgendaClassView> ClassList
        {
            get => _classList;
            set => this.RaiseAndSetIfChanged(ref _classList, value);
        }

        BindableAgendaClassView _selectedClass;
        public BindableAgendaClassView SelectedClass
        {
            get => _selectedClass;
            set => this.RaiseAndSetIfChanged(ref _selectedClass, value);
        }

        public ICommand SaveClickCommand { get; set; }
        #endregion

        #region Constructors

        public AddNewPostForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = TextResource.AddNewPostPageTitle;
            SaveClickCommand = new Command(SaveClicked);
        }
        #endregion

        #region Public methods

        /// <summary>Reads the agenda types and the teacher's classes for the pickers.</summary>
        public async Task InitAsync()
        {
            try
            {
                // The two lists are read one after the other. If the first read fails, the class
                // list is not read, and both pickers keep their earlier lists.
                var types = await ApiHelper.GetObject<List<PickListItem>>(string.Format(TextResource.AgendaTypeListApiUrl, AppSettings.Current.UserRefId),
                    false, true, false, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null reply gives an empty list rather than null.
                AgendaTypeList = new ObservableCollection<PickListItem>(types ?? new List<PickListItem>());
                var classes = await ApiHelper.GetObject<List<AgendaClassView>>(string.Format(TextResource.AgendaClassListApiUrl, AppSettings.Current.UserRefId),
                    false, false, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // The classes are mapped to bindable rows for the picker.
                ClassList = Mapper.Map<ObservableCollection<BindableAgendaClassView>>(classes ?? new List<AgendaClassView>());
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }
        #endregion

        #region Private methods

        async void SaveClicked()
        {
            try
            {
                // The title must have non-blank text and both pickers must have a choice; remarks
                // may be empty and are sent as empty text when null.
                if (string.IsNullOrWhiteSpace(Post.Title) || SelectedAgendaType == null || SelectedClass == null)
                {
                    await HelperMethods.ShowAlert(PageTitle, TextResource.AgendaPostFieldsRequiredMessage);
                    return;
                }
                // The type id, title and remarks are escaped into the address; the date is sent as
                // a four-digit year, then month and day.
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.SaveAgendaApiUrl,
                    AppSettings.Current.UserRefId, Post.AgendaId, Uri.EscapeDataString(SelectedAgendaType.ItemId), SelectedClass.ClassId,
                    AgendaDate.ToString("yyyy-MM-dd"), Uri.EscapeDataString(Post.Title), Uri.EscapeDataString(Post.Remarks ?? string.Empty)),
                    AppSettings.Current.ApiUrl);
                await HelperMethods.ShowAlert(PageTitle, result.Message);
                if (result.Success)
                {
                    // Back to the calendar, which reads its list again to show the post.
                    var calendar = HostScreen.Router.NavigationStack.OfType<CalendarForm>().LastOrDefault();
                    // The calendar is looked up before going back; if several are on the stack,
                    // the last one, nearest the top, is taken.
                    HostScreen.Router.NavigateBack.Execute(Unit.Default).Subscribe();
                    // Without a calendar on the stack, the form just goes back.
                    if (calendar != null)
                        await calendar.GetAgendaList();
                }
            }
            catch (Exception ex)
            {
                // A failed save keeps the entered values, so the user can try again.
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }
        #endregion
    }
}
