/*
 * Holds one conduct record for its page to show. ConductForm sets SelectedConduct, the title and
 * the back button in an object initializer right after construction, so the constructor loads
 * nothing itself.
 */
using pelriTia.Portal.ViewModels;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>One conduct record of the child, with the action the school took.</summary>
    public class ConductDetailForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// Starts as an empty record, so bindings have an object to read before SelectedConduct is
        /// set.
        /// </summary>
        private StudentConductView _selectedConduct = new StudentConductView();

        #endregion Variable(s)

        #region Public Properties

        public StudentConductView SelectedConduct
        {
            get { return _selectedConduct; }
            set { this.RaiseAndSetIfChanged(ref _selectedConduct, value); }
        }

        #endregion Public Properties

        #region Constructor(s)

        public ConductDetailForm(IScreen hostscreen = null) : base(hostscreen)
        {
        }

        #endregion Constructor(s)
    }
}
