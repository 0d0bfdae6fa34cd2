/*
 * Lists the current user's resources from a portal route built with AppSettings.Current.UserRefId,
 * and lets the teacher add, edit or delete one. Adding and editing both go through OpenResource,
 * which opens an AddNewResourcesForm with this form, the resource (null when adding) and this
 * page's title. Deleting posts to the portal, shows the portal's answer, and reloads the list only
 * when the portal reports success.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.Resources
{
    /// <summary>
    /// The resources that the teacher shared, searched by their text; the add button writes a new
    /// one, a resource's edit icon changes it and its bin deletes it at the portal.
    /// </summary>
    public class TeacherResourcesForm : ResourceListForm
    {
        #region Command(s)

        public ICommand AddNewResourceCommand { get; set; }

        public ICommand EditClickCommand { get; set; }

        public ICommand DeleteClickCommand { get; set; }

        #endregion Command(s)

        #region Constructor(s)

        public TeacherResourcesForm(IScreen hostscreen = null) : base(hostscreen)
        {
            MenuVisible = true;
            // The add button opens the same form as editing, only with no resource given.
            AddNewResourceCommand = new Command(() => OpenResource(null));
            EditClickCommand = new Command<BindableResourceView>(OpenResource);
            DeleteClickCommand = new Command<BindableResourceView>(async resource => await DeleteResource(resource));
            GetResourceList();
        }

        #endregion Constructor(s)

        #region Protected Methods

        protected override string ResourceListUrl => string.Format(TextResource.TeacherResourceListApiUrl, AppSettings.Current.UserRefId);

        #endregion Protected Methods

        #region Command/Button Clicked(s)

        private void OpenResource(BindableResourceView resource)
        {
            // The opened form is handed this list form itself along with the resource, and keeps
            // this page's title for its header.
            var screen = new AddNewResourcesForm(this, resource) { PageTitle = PageTitle, BackVisible = true };
            HostScreen.Router.Navigate.Execute(screen).Subscribe();
        }

        /// <summary>Deletes the resource at the portal, shows the portal's message and reloads.</summary>
        private async Task DeleteResource(BindableResourceView resource)
        {
            try
            {
                // The portal route carries the resource's id; a null resource throws here and is
                // caught below.
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.DeleteResourceApiUrl,
                    resource.ResourceId), AppSettings.Current.ApiUrl);
                await HelperMethods.ShowAlert(PageTitle, result.Message);
                // The portal's message is shown whatever the outcome, but the list reloads only
                // when Success is true, so a refused delete leaves it as it was.
                if (result.Success)
                    await GetResourceList();
            }
            catch (Exception ex)
            {
                // A failed request, an error status from the portal or a null resource all end
                // here and are shown under the page title.
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Command/Button Clicked(s)
    }
}
