/*
 * Holds the registration page's state. That state is busy and visibility flags, fee and deposit
 * switches, instructions, terms text, and three child lists loaded for the logged-in user. Nothing
 * in this class assigns the command properties; each setter raises a change, so bindings made
 * earlier pick up a handler once it is set. GetRegistration runs in the constructor and can be
 * called again to reload. It maps the portal's lists into bindable ones, and if a second list was
 * already showing, shows the same choice again from the fresh data. ShowNewList decides which of
 * the next-year or new-children lists is bound to ShownNewList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using AutoMapper;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms.UserModules.Registration
{
    /// <summary>
    /// The registration page's view model (the page's code calls it RegistrationPageViewModel):
    /// the family's children this year, their next-year registrations and the new children, with
    /// fees and transport. The page sets the commands to its handlers.
    /// </summary>
    public class RegistrationForm : ViewModelBase
    {
        #region Variable(s)

        bool _isBusy;
        /// <summary>
        /// Set true only after a successful load and never set false in this class.
        /// </summary>
        bool _registrationContainerVisible;
        /// <summary>
        /// Like the container flag, set true only when a load completes and never cleared here.
        /// </summary>
        bool _verifiedSuccessfuly;
        bool _showRegistrationFees;
        bool _showTransportationDeposit;
        string _registrationInstructions;
        string _termsConditionMessage;
        bool _isChangeButtonVisible;
        IList<BindableRegistrationExistingStudentView> _existingStudents;
        IList<BindableRegistrationNewStudentView> _nextYearStudents;
        IList<BindableRegistrationNewStudentView> _newStudents;
        /// <summary>
        /// Refers to the same list object as either _nextYearStudents or _newStudents, not a copy
        /// of it.
        /// </summary>
        IList<BindableRegistrationNewStudentView> _shownNewList;
        bool _newListVisible;
        /// <summary>
        /// Remembers which list ShowNewList last chose, so a reload can show the same one. It
        /// defaults to false, meaning the new children.
        /// </summary>
        bool _nextYearShown;

        #endregion Variable(s)

        #region Command(s)

        // The page sets these to its handlers once it is given the form, so each tells the bindings.

        ICommand _refreshRegistrationCommand;
        public ICommand RefreshRegistrationCommand
        {
            get => _refreshRegistrationCommand;
            set => this.RaiseAndSetIfChanged(ref _refreshRegistrationCommand, value);
        }

        ICommand _sendMessageClickCommand;
        public ICommand SendMessageClickCommand
        {
            get => _sendMessageClickCommand;
            set => this.RaiseAndSetIfChanged(ref _sendMessageClickCommand, value);
        }

        ICommand _viewReceiptClickCommand;
        public ICommand ViewReceiptClickCommand
        {
            get => _viewReceiptClickCommand;
            set => this.RaiseAndSetIfChanged(ref _viewReceiptClickCommand, value);
        }

        ICommand _payNowCommand;
        public ICommand PayNowCommand
        {
            get => _payNowCommand;
            set => this.RaiseAndSetIfChanged(ref _payNowCommand, value);
        }

        ICommand _payNowCommandCurrentYear;
        public ICommand PayNowCommandCurrentYear
        {
            get => _payNowCommandCurrentYear;
            set => this.RaiseAndSetIfChanged(ref _payNowCommandCurrentYear, value);
        }

        ICommand _payNowCommandNextYear;
        public ICommand PayNowCommandNextYear
        {
            get => _payNowCommandNextYear;
            set => this.RaiseAndSetIfChanged(ref _payNowCommandNextYear, value);
        }

        ICommand _nextYearShowListClickCommand;
        public ICommand NextYearShowListClickCommand
        {
            get => _nextYearShowListClickCommand;
            set => this.RaiseAndSetIfChanged(ref _nextYearShowListClickCommand, value);
        }

        ICommand _newShowListClickCommand;
        public ICommand NewShowListClickCommand
        {
            get => _newShowListClickCommand;
            set => this.RaiseAndSetIfChanged(ref _newShowListClickCommand, value);
        }

        ICommand _expandCollapseClickCommand;
        public ICommand ExpandCollapseClickCommand
        {
            get => _expandCollapseClickCommand;
            set => this.RaiseAndSetIfChanged(ref _expandCollapseClickCommand, value);
        }

        ICommand _newExpandCollapseClickCommand;
        public ICommand NewExpandCollapseClickCommand
        {
            get => _newExpandCollapseClickCommand;
            set => this.RaiseAndSetIfChanged(ref _newExpandCollapseClickCommand, value);
        }

        ICommand _nextYearExpandCollapseClickCommand;
        public ICommand NextYearExpandCollapseClickCommand
        {
            get => _nextYearExpandCollapseClickCommand;
            set => this.RaiseAndSetIfChanged(ref _nextYearExpandCollapseClickCommand, value);
        }

        ICommand _updatePhotoClickCommand;
        public ICommand UpdatePhotoClickCommand
        {
            get => _updatePhotoClickCommand;
            set => this.RaiseAndSetIfChanged(ref _updatePhotoClickCommand, value);
        }

        ICommand _nextYearYesNoButtonClickCommand;
        public ICommand NextYearYesNoButtonClickCommand
        {
            get => _nextYearYesNoButtonClickCommand;
            set => this.RaiseAndSetIfChanged(ref _nextYearYesNoButtonClickCommand, value);
        }

        ICommand _nextYearReregYesNoButtonClickCommand;
        public ICommand NextYearReregYesNoButtonClickCommand
        {
            get => _nextYearReregYesNoButtonClickCommand;
            set => this.RaiseAndSetIfChanged(ref _nextYearReregYesNoButtonClickCommand, value);
        }

        ICommand _currentYearCheckboxClickCommand;
        public ICommand CurrentYearCheckboxClickCommand
        {
            get => _currentYearCheckboxClickCommand;
            set => this.RaiseAndSetIfChanged(ref _currentYearCheckboxClickCommand, value);
        }

        ICommand _currentYearReregCheckboxClickCommand;
        public ICommand CurrentYearReregCheckboxClickCommand
        {
            get => _currentYearReregCheckboxClickCommand;
            set => this.RaiseAndSetIfChanged(ref _currentYearReregCheckboxClickCommand, value);
        }

        ICommand _nextYearCheckboxClickCommand;
        public ICommand NextYearCheckboxClickCommand
        {
            get => _nextYearCheckboxClickCommand;
            set => this.RaiseAndSetIfChanged(ref _nextYearCheckboxClickCommand, value);
        }

        ICommand _nextYearReregCheckboxClickCommand;
        public ICommand NextYearReregCheckboxClickCommand
        {
            get => _nextYearReregCheckboxClickCommand;
            set => this.RaiseAndSetIfChanged(ref _nextYearReregCheckboxClickCommand, value);
        }

        ICommand _nextYearReregRevokeConsentClickCommand;
        public ICommand NextYearReregRevokeConsentClickCommand
        {
            get => _nextYearReregRevokeConsentClickCommand;
            set => this.RaiseAndSetIfChanged(ref _nextYearReregRevokeConsentClickCommand, value);
        }

        ICommand _newYesButtonClickCommand;
        public ICommand NewYesButtonClickCommand
        {
            get => _newYesButtonClickCommand;
            set => this.RaiseAndSetIfChanged(ref _newYesButtonClickCommand, value);
        }

        ICommand _newNoButtonClickCommand;
        public ICommand NewNoButtonClickCommand
        {
            get => _newNoButtonClickCommand;
            set => this.RaiseAndSetIfChanged(ref _newNoButtonClickCommand, value);
        }

        ICommand _newCheckboxClickCommand;
        public ICommand NewCheckboxClickCommand
        {
            get => _newCheckboxClickCommand;
            set => this.RaiseAndSetIfChanged(ref _newCheckboxClickCommand, value);
        }

        ICommand _newRevokeConsentClickCommand;
        public ICommand NewRevokeConsentClickCommand
        {
            get => _newRevokeConsentClickCommand;
            set => this.RaiseAndSetIfChanged(ref _newRevokeConsentClickCommand, value);
        }

        ICommand _subscribeToAllegroEventsClickCommand;
        public ICommand SubscribeToAllegroEventsClickCommand
        {
            get => _subscribeToAllegroEventsClickCommand;
            set => this.RaiseAndSetIfChanged(ref _subscribeToAllegroEventsClickCommand, value);
        }

        ICommand _subscribeToAllegroEventsSignedConsentCommand;
        public ICommand SubscribeToAllegroEventsSignedConsentCommand
        {
            get => _subscribeToAllegroEventsSignedConsentCommand;
            set => this.RaiseAndSetIfChanged(ref _subscribeToAllegroEventsSignedConsentCommand, value);
        }

        /// <summary>Accept on the terms popup; the page sets it with the terms it shows.</summary>
        ICommand _acceptCommand;
        public ICommand AcceptCommand
        {
            get => _acceptCommand;
            set => this.RaiseAndSetIfChanged(ref _acceptCommand, value);
        }

        #endregion Command(s)

        #region Public Properties

        /// <summary>
        /// True for the span of a GetRegistration call; the finally block clears it whether the
        /// call succeeds or fails.
        /// </summary>
        public bool IsBusy
        {
            get => _isBusy;
            set => this.RaiseAndSetIfChanged(ref _isBusy, value);
        }

        /// <summary>
        /// Once set by a successful load, a later failed reload leaves it true and the last loaded
        /// data showing.
        /// </summary>
        public bool RegistrationContainerVisible
        {
            get => _registrationContainerVisible;
            set => this.RaiseAndSetIfChanged(ref _registrationContainerVisible, value);
        }

        public bool VerifiedSuccessfuly
        {
            get => _verifiedSuccessfuly;
            set => this.RaiseAndSetIfChanged(ref _verifiedSuccessfuly, value);
        }

        /// <summary>
        /// Copied from the portal answer on each successful load, as is ShowTransportationDeposit.
        /// </summary>
        public bool ShowRegistrationFees
        {
            get => _showRegistrationFees;
            set => this.RaiseAndSetIfChanged(ref _showRegistrationFees, value);
        }

        public bool ShowTransportationDeposit
        {
            get => _showTransportationDeposit;
            set => this.RaiseAndSetIfChanged(ref _showTransportationDeposit, value);
        }


        public string RegistrationInstructions
        {
            get => _registrationInstructions;
            set => this.RaiseAndSetIfChanged(ref _registrationInstructions, value);
        }

        public string TermsConditionMessage
        {
            get => _termsConditionMessage;
            set => this.RaiseAndSetIfChanged(ref _termsConditionMessage, value);
        }

        public bool IsChangeButtonVisible
        {
            get => _isChangeButtonVisible;
            set => this.RaiseAndSetIfChanged(ref _isChangeButtonVisible, value);
        }

        /// <summary>
        /// Replaced by a new list on each load and never changed in place. A plain IList raises no
        /// item notices, so this setter's change notice is what refreshes bindings.
        /// </summary>
        public IList<BindableRegistrationExistingStudentView> ExistingStudents
        {
            get => _existingStudents;
            set => this.RaiseAndSetIfChanged(ref _existingStudents, value);
        }

        public IList<BindableRegistrationNewStudentView> NextYearStudents
        {
            get => _nextYearStudents;
            set => this.RaiseAndSetIfChanged(ref _nextYearStudents, value);
        }

        public IList<BindableRegistrationNewStudentView> NewStudents
        {
            get => _newStudents;
            set => this.RaiseAndSetIfChanged(ref _newStudents, value);
        }

        /// <summary>
        /// After a reload this must be reassigned, or it would still point at the list object from
        /// the previous load.
        /// </summary>
        public IList<BindableRegistrationNewStudentView> ShownNewList
        {
            get => _shownNewList;
            set => this.RaiseAndSetIfChanged(ref _shownNewList, value);
        }

        /// <summary>
        /// Stays false until ShowNewList first runs; GetRegistration uses it to tell whether a
        /// shown list needs rebinding.
        /// </summary>
        public bool NewListVisible
        {
            get => _newListVisible;
            set => this.RaiseAndSetIfChanged(ref _newListVisible, value);
        }

        #endregion Public Properties

        #region Constructor(s)

        public RegistrationForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = TextResource.RegistrationPageTitle;
            BackVisible = true;
            // GetRegistration is async void, so the constructor returns before data arrives, and
            // errors are shown inside it.
            GetRegistration();
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>Loads the family's registration: the children this year, next year and the new ones.</summary>
        public async void GetRegistration()
        {
            try
            {
                // Set inside the try so the finally always clears it, even if the request throws.
                IsBusy = true;
                // Keyed by the logged-in user's reference id, not a selected student; caching is
                // disabled so each call asks the portal again.
                var registration = await ApiHelper.GetObject<RegistrationPageView>(string.Format(TextResource.RegistrationApiUrl,
                    AppSettings.Current.UserRefId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // If the answer is null this read throws, the catch shows the error, and none of
                // the properties below change.
                ShowRegistrationFees = registration.ShowRegistrationFees;
                ShowTransportationDeposit = registration.ShowTransportationDeposit;
                RegistrationInstructions = registration.RegistrationInstructions;
                // A null list from the portal becomes an empty one, so bindings get an empty list
                // rather than null.
                ExistingStudents = Mapper.Map<List<BindableRegistrationExistingStudentView>>(registration.ExistingStudents ?? new List<RegistrationExistingStudentView>());
                NextYearStudents = Mapper.Map<List<BindableRegistrationNewStudentView>>(registration.NextYearStudents ?? new List<RegistrationNewStudentView>());
                NewStudents = Mapper.Map<List<BindableRegistrationNewStudentView>>(registration.NewStudents ?? new List<RegistrationNewStudentView>());
                // Rebinds ShownNewList to the fresh list. For example, after ShowNewList(true), a
                // reload binds it to the new NextYearStudents object instead of the old one.
                if (NewListVisible)
                    ShowNewList(_nextYearShown);
                // Reached only when every step above succeeded; both flags only ever turn on here.
                VerifiedSuccessfuly = true;
                RegistrationContainerVisible = true;
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>Shows the next-year registrations, or with false the new children, under the children.</summary>
        public void ShowNewList(bool nextYear)
        {
            // Stored first so GetRegistration can repeat the same choice on a reload.
            _nextYearShown = nextYear;
            // No copy is made: ShownNewList and the chosen list are the same object until the next
            // load replaces it.
            ShownNewList = nextYear ? NextYearStudents : NewStudents;
            // Once true it stays true, which makes later reloads refresh ShownNewList.
            NewListVisible = true;
        }

        #endregion Public Methods
    }
}
