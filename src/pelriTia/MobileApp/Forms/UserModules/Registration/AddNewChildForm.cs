/*
 * Hub page for adding a child, with six commands. Each command opens a separate step form for one
 * part of the registration. A new step form is built on every tap and given this form's
 * HostScreen, so all steps push onto the same router. This form holds no entered data itself.
 */
using System;
using System.Windows.Input;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.Registration
{
    /// <summary>
    /// A new child's registration in its parts; each Update opens that part's step page.
    /// </summary>
    public class AddNewChildForm : ViewModelBase
    {
        #region Command(s)

        public ICommand GeneralDetailsCommand { get; set; }

        public ICommand AcademicsDetailsCommand { get; set; }

        public ICommand TransportDetailsCommand { get; set; }

        public ICommand MedicalDetailsCommand { get; set; }

        public ICommand OtherDetailsCommand { get; set; }

        public ICommand AttachmentsCommand { get; set; }

        #endregion Command(s)

        #region Constructor(s)

        /// <summary>
        /// The steps receive HostScreen as resolved by the base class, not the raw argument, which
        /// may be null.
        /// </summary>
        public AddNewChildForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = "Add New Child";
            BackVisible = true;
            // A new form per tap means each visit starts from that step's constructor; Subscribe
            // is needed for Execute to run.
            GeneralDetailsCommand = new Command(() => HostScreen.Router.Navigate.Execute(new AddNewChildGeneralForm(HostScreen)).Subscribe());
            AcademicsDetailsCommand = new Command(() => HostScreen.Router.Navigate.Execute(new AddNewChildAcademicsForm(HostScreen)).Subscribe());
            TransportDetailsCommand = new Command(() => HostScreen.Router.Navigate.Execute(new AddNewChildTransportForm(HostScreen)).Subscribe());
            MedicalDetailsCommand = new Command(() => HostScreen.Router.Navigate.Execute(new AddNewChildMedicalForm(HostScreen)).Subscribe());
            OtherDetailsCommand = new Command(() => HostScreen.Router.Navigate.Execute(new AddNewChildOtherForm(HostScreen)).Subscribe());
            AttachmentsCommand = new Command(() => HostScreen.Router.Navigate.Execute(new AddNewChildAttachmentsForm(HostScreen)).Subscribe());
        }

        #endregion Constructor(s)
    }
}
