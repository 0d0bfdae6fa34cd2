/*
 * Shows one weekly plan group and, for users who are not parents, opens a new-post form prefilled
 * with that plan's agenda id, title and remarks so it can be edited.
 */
using System;
using System.Windows.Input;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.Calendar
{
    /// <summary>
    /// The weekly plan of the calendar's week; a teacher edits it as a post.
    /// </summary>
    public class WeeklyPlanDetailFrom : ViewModelBase
    {
        #region Public property

        BindableAgendaWeeklyGroupView _selectedWeeklyAgenda;
        public BindableAgendaWeeklyGroupView SelectedWeeklyAgenda
        {
            get => _selectedWeeklyAgenda;
            set => this.RaiseAndSetIfChanged(ref _selectedWeeklyAgenda, value);
        }

        public string WeeklyPlanHeaderText => TextResource.WeeklyPlanHeaderText;

        /// <summary>
        /// Only the parent flag decides this; any user who is not a parent sees the edit button.
        /// </summary>
        public bool IsEditButtonVisibleForTeacher => !AppSettings.Current.IsParent;

        public ICommand EditClickCommand { get; set; }
        #endregion

        #region Constructors

        public WeeklyPlanDetailFrom(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = TextResource.WeeklyPlanPageTitle;
            EditClickCommand = new Command(() =>
            {
                var form = new AddNewPostForm { BackVisible = true };
                // SelectedWeeklyAgenda is read when the button is pressed, not when this form is
                // built, so it must be set by then.
                form.Post.AgendaId = SelectedWeeklyAgenda.AgendaId;
                form.Post.Title = SelectedWeeklyAgenda.Title;
                form.Post.Remarks = SelectedWeeklyAgenda.Remarks;
                // Subscribe is what makes the router's Navigate command actually run.
                HostScreen.Router.Navigate.Execute(form).Subscribe();
            });
        }
        #endregion
    }
}
