/*
 * Hub page for KG registration information with three commands. Each command opens a new step
 * form, for the family summary, general information or KG-specific information, on the same host
 * screen. It holds no data of its own.
 */
using System;
using System.Windows.Input;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.Registration
{
    /// <summary>
    /// The KG registration information in its three parts; each Update opens that part's step page.
    /// </summary>
    public class KGInformationForm : ViewModelBase
    {
        #region Command(s)

        public ICommand FamilySummaryCommand { get; set; }

        public ICommand GeneralInformationCommand { get; set; }

        public ICommand InformationforKGCommand { get; set; }

        #endregion Command(s)

        #region Constructor(s)

        /// <summary>
        /// The steps receive HostScreen as resolved by the base class, not the raw argument, which
        /// may be null.
        /// </summary>
        public KGInformationForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = "KG Information";
            BackVisible = true;
            // A new step form is built on every tap, and Subscribe is needed for Execute to run.
            FamilySummaryCommand = new Command(() => HostScreen.Router.Navigate.Execute(new KGFamilySummaryForm(HostScreen)).Subscribe());
            GeneralInformationCommand = new Command(() => HostScreen.Router.Navigate.Execute(new KGGeneralInformationForm(HostScreen)).Subscribe());
            InformationforKGCommand = new Command(() => HostScreen.Router.Navigate.Execute(new KGInformationforKGForm(HostScreen)).Subscribe());
        }

        #endregion Constructor(s)
    }
}
