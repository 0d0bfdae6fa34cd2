/*
 * Each command pushes a newly built step view model onto the host screen's router, so every tap
 * opens its page in that page's starting state. All the step pages get this form's HostScreen and
 * navigate on the same stack.
 */
using System;
using System.Windows.Input;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.Registration
{
    /// <summary>
    /// The family's registration record in its parts; each Update opens that part's step page.
    /// </summary>
    public class UpdateFamilyDetailsForm : ViewModelBase
    {
        #region Command(s)

        public ICommand FatherCommand { get; set; }

        public ICommand MotherCommand { get; set; }

        public ICommand GeneralCommand { get; set; }

        public ICommand FatherAttachmentsCommand { get; set; }

        public ICommand MotherAttachmentsCommand { get; set; }

        #endregion Command(s)

        #region Constructor(s)

        /// <summary>
        /// When hostscreen is null, the base constructor takes the IScreen registered with Splat's
        /// Locator, and every command below navigates on that screen's router.
        /// </summary>
        public UpdateFamilyDetailsForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = "Update Family Details";
            BackVisible = true;
            // Router.Navigate is a ReactiveCommand whose Execute returns a cold observable, so the
            // page is only pushed once Subscribe is called.
            FatherCommand = new Command(() => HostScreen.Router.Navigate.Execute(new FatherDetailsForm(HostScreen)).Subscribe());
            MotherCommand = new Command(() => HostScreen.Router.Navigate.Execute(new MotherDetailsForm(HostScreen)).Subscribe());
            GeneralCommand = new Command(() => HostScreen.Router.Navigate.Execute(new GeneralDetailsForm(HostScreen)).Subscribe());
            FatherAttachmentsCommand = new Command(() => HostScreen.Router.Navigate.Execute(new FatherAttachmentsForm(HostScreen)).Subscribe());
            MotherAttachmentsCommand = new Command(() => HostScreen.Router.Navigate.Execute(new MotherAttachmentsForm(HostScreen)).Subscribe());
        }

        #endregion Constructor(s)
    }
}
