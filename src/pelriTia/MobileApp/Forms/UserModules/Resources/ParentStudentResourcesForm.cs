using System;
using System.Windows.Input;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.Resources
{
    /// <summary>
    /// The resources for the selected child, searched by their text; a tap shows a resource's
    /// details and the search button opens the filter. Choosing another child loads that child's.
    /// </summary>
    public class ParentStudentResourcesForm : ResourceListForm
    {
        #region Command(s)

        public ICommand FilterClickCommand { get; set; }

        #endregion Command(s)

        #region Constructor(s)

        public ParentStudentResourcesForm(IScreen hostscreen = null) : base(hostscreen)
        {
            MenuVisible = true;
            FilterClickCommand = new Command(FilterClicked);
            GetStudentData();
        }

        #endregion Constructor(s)

        #region Public Methods

        public override async void GetStudentData()
        {
            await GetResourceList();
        }

        #endregion Public Methods

        #region Protected Methods

        protected override string ResourceListUrl => string.Format(TextResource.StudentResourceListApiUrl, AppSettings.Current.SelectedStudent?.ItemId);

        #endregion Protected Methods

        #region Command/Button Clicked(s)

        private void FilterClicked()
        {
            var screen = new ResourcesFilterForm(HostScreen) { BackVisible = true };
            HostScreen.Router.Navigate.Execute(screen).Subscribe();
        }

        #endregion Command/Button Clicked(s)
    }
}
