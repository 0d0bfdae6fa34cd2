/*
 * Walks the user through the children in AppSettings.Current.StudentList, loading for each the
 * books the portal offers, their total and whether they are already reserved. OnAppearingCommand
 * loads the first child once. StudentChangeCommand moves to the next child, wrapping around, and
 * SkipStudent locks the current child's choice. CollectionDateSelectionForm is handed this very
 * form, so the chosen books and total stay here while that page is shown. SaveAndConfirm then
 * posts the checked book ids with SelectedDateTime. _studentIndex is the shared state that tells a
 * first appearance from a return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using pelriTia.Common.Helpers;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms.UserModules.BooksReservation
{
    /// <summary>
    /// The books that each child can reserve, one child at a time ("Next Student", "Skip
    /// Student"); the chosen books are reserved for the collection date chosen on
    /// SelectCollectionDatePage.
    /// </summary>
    public class BooksReservationForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// Stays -1 until a child has been shown; after that it is the index into StudentList of
        /// the child on screen.
        /// </summary>
        int _studentIndex = -1;
        StudentBookMasterView _selectedStudentForBooksReservation;
        /// <summary>
        /// Starts empty, so UpdateTotalAmount and IsNothingChosen work before any child is loaded.
        /// </summary>
        IList<StudentBookView> _booksList = new List<StudentBookView>();
        string _headerMessage;
        string _currency;
        decimal _totalAmount;
        string _selectedDateTime;
        string _noDataFound;
        string _studentChangeButtontext;
        bool _isReserved;
        bool _isNoRecordMsg;
        bool _isListviewEnabled;
        bool _skipButtonVisibility;
        bool _studentChangeButtonVisibility;
        bool _selectCollectionDateButtonVisibility;
        bool _saveAndConfirmVisibility;

        #endregion Variable(s)

        #region Command(s)

        public ICommand OnAppearingCommand { get; set; }
        public ICommand StudentChangeCommand { get; set; }
        public ICommand SkipStudentCommand { get; set; }
        public ICommand CheckBoxCheckedCommand { get; set; }
        public ICommand SelectCollectionDateCommand { get; set; }
        public ICommand SaveAndConfirmClickedCommand { get; set; }

        #endregion Command(s)

        #region Public Properties

        public StudentBookMasterView SelectedStudentForBooksReservation
        {
            get => _selectedStudentForBooksReservation;
            set => this.RaiseAndSetIfChanged(ref _selectedStudentForBooksReservation, value);
        }

        public IList<StudentBookView> BooksList
        {
            get => _booksList;
            set => this.RaiseAndSetIfChanged(ref _booksList, value);
        }

        public string HeaderMessage
        {
            get => _headerMessage;
            set => this.RaiseAndSetIfChanged(ref _headerMessage, value);
        }

        public string Currency
        {
            get => _currency;
            set => this.RaiseAndSetIfChanged(ref _currency, value);
        }

        public decimal TotalAmount
        {
            get => _totalAmount;
            set => this.RaiseAndSetIfChanged(ref _totalAmount, value);
        }

        /// <summary>The collection date, as the portal offers it.</summary>
        public string SelectedDateTime
        {
            get => _selectedDateTime;
            set => this.RaiseAndSetIfChanged(ref _selectedDateTime, value);
        }

        public string NoDataFound
        {
            get => _noDataFound;
            set => this.RaiseAndSetIfChanged(ref _noDataFound, value);
        }

        public string StudentChangeButtontext
        {
            get => _studentChangeButtontext;
            set => this.RaiseAndSetIfChanged(ref _studentChangeButtontext, value);
        }

        public bool IsReserved
        {
            get => _isReserved;
            set => this.RaiseAndSetIfChanged(ref _isReserved, value);
        }

        public bool IsNoRecordMsg
        {
            get => _isNoRecordMsg;
            set => this.RaiseAndSetIfChanged(ref _isNoRecordMsg, value);
        }

        public bool IsListviewEnabled
        {
            get => _isListviewEnabled;
            set => this.RaiseAndSetIfChanged(ref _isListviewEnabled, value);
        }

        public bool SkipButtonVisibility
        {
            get => _skipButtonVisibility;
            set => this.RaiseAndSetIfChanged(ref _skipButtonVisibility, value);
        }

        public bool StudentChangeButtonVisibility
        {
            get => _studentChangeButtonVisibility;
            set => this.RaiseAndSetIfChanged(ref _studentChangeButtonVisibility, value);
        }

        public bool SelectCollectionDateButtonVisibility
        {
            get => _selectCollectionDateButtonVisibility;
            set => this.RaiseAndSetIfChanged(ref _selectCollectionDateButtonVisibility, value);
        }

        public bool SaveAndConfirmVisibility
        {
            get => _saveAndConfirmVisibility;
            set => this.RaiseAndSetIfChanged(ref _saveAndConfirmVisibility, value);
        }

        #endregion Public Properties

        #region Constructor(s)

        public BooksReservationForm(IScreen hostscreen = null) : base(hostscreen)
        {
            PageTitle = TextResource.Action_BooksReservation_Header;
            // The selected child is shown first. IndexOf gives -1 when that child is not in
            // StudentList, and Math.Max turns this into the first child.
            OnAppearingCommand = new Command(() =>
            {
                // Coming back from the collection date keeps the child and the chosen books.
                if (_studentIndex < 0)
                    ChangeStudent(Math.Max(0, AppSettings.Current.StudentList.IndexOf(AppSettings.Current.SelectedStudent)));
            });
            // Moves to the next child. ChangeStudent wraps the index, so with three children the
            // one at index 2 is followed by index 0.
            StudentChangeCommand = new Command(() => ChangeStudent(_studentIndex + 1));
            SkipStudentCommand = new Command(SkipStudent);
            CheckBoxCheckedCommand = new Command(UpdateTotalAmount);
            SelectCollectionDateCommand = new Command(async () =>
            {
                // When no book is checked, the user sees an alert and stays on this page.
                if (await IsNothingChosen())
                    return;
                // The collection date page gets this form itself and the same title. _studentIndex
                // stays set, so OnAppearing on return does not reload the child.
                HostScreen.Router.Navigate.Execute(new CollectionDateSelectionForm(this) { PageTitle = PageTitle }).Subscribe();
            });
            SaveAndConfirmClickedCommand = new Command(SaveAndConfirm);
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>The total of the chosen books, each at its price times its quantity.</summary>
        public void UpdateTotalAmount()
        {
            // For example, two copies at 12.50 and one at 5 give 30. Unchecked books count for
            // nothing, and an empty list gives 0.
            TotalAmount = BooksList.Where(book => book.IsChecked).Sum(book => book.Price * book.Quantity);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>Shows the books of the child at index (after the last child, the first).</summary>
        async void ChangeStudent(int index)
        {
            var students = AppSettings.Current.StudentList;
            // With no children nothing changes and _studentIndex stays as it was.
            if (students.Count == 0)
                return;
            // The modulo wraps the index: with 3 children, 3 becomes 0.
            _studentIndex = index % students.Count;
            // The next-child button appears only when there is more than one child.
            StudentChangeButtonVisibility = students.Count > 1;
            StudentChangeButtontext = TextResource.NextStudentText;
            HeaderMessage = TextResource.BooksReservationHeaderMessage;
            try
            {
                // The request uses the child at the wrapped index, not
                // AppSettings.Current.SelectedStudent.
                SelectedStudentForBooksReservation = await ApiHelper.GetObject<StudentBookMasterView>(string.Format(TextResource.BooksReservationApiUrl,
                    students[_studentIndex].ItemId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
            }
            catch (Exception ex)
            {
                // A failed read leaves no child data, so the steps below show the no-books
                // message.
                SelectedStudentForBooksReservation = null;
                await HelperMethods.DisplayException(ex, PageTitle);
            }
            // From here every flag is reset for the new child, whatever the previous child had
            // chosen or skipped.
            BooksList = SelectedStudentForBooksReservation?.BooksList ?? new List<StudentBookView>();
            Currency = SelectedStudentForBooksReservation?.Currency;
            IsReserved = SelectedStudentForBooksReservation?.IsReserved == true;
            SelectedDateTime = SelectedStudentForBooksReservation?.CollectionDate;
            IsNoRecordMsg = BooksList.Count == 0;
            NoDataFound = IsNoRecordMsg ? TextResource.NoBooksFoundText : string.Empty;
            // A reserved child's list is read-only and has no collection date step.
            IsListviewEnabled = !IsReserved;
            SkipButtonVisibility = true;
            SelectCollectionDateButtonVisibility = !IsReserved && !IsNoRecordMsg;
            SaveAndConfirmVisibility = false;
            // The total follows the IsChecked values that the portal returned with the new list.
            UpdateTotalAmount();
        }

        /// <summary>This child reserves nothing: the choice and the buttons go, the page says so.</summary>
        void SkipStudent()
        {
            // Only the skip and choice controls go; the next-child button stays, so the user can
            // move on.
            SkipButtonVisibility = false;
            IsListviewEnabled = false;
            SelectCollectionDateButtonVisibility = false;
            SaveAndConfirmVisibility = false;
        }

        async System.Threading.Tasks.Task<bool> IsNothingChosen()
        {
            // Returns true, after an alert, when no book is checked. Both the collection date step
            // and SaveAndConfirm use it to stop before any request.
            if (BooksList.Any(book => book.IsChecked))
                return false;
            await HelperMethods.ShowAlert(PageTitle, TextResource.NoBookSelectedMessage);
            return true;
        }

        /// <summary>
        /// Posts the chosen books with the collection date; nothing chosen is refused with no
        /// request. The portal's message is shown; a reservation made shows its date.
        /// </summary>
        async void SaveAndConfirm()
        {
            if (await IsNothingChosen())
                return;
            try
            {
                // The checked BookIds are joined with commas and escaped; the collection date is
                // escaped too, and a null date is sent as empty text.
                var result = await ApiHelper.PostRequest<OperationDetails>(string.Format(TextResource.SaveBooksReservationApiUrl,
                    SelectedStudentForBooksReservation.StudentId,
                    Uri.EscapeDataString(string.Join(",", BooksList.Where(book => book.IsChecked).Select(book => book.BookId))),
                    Uri.EscapeDataString(SelectedDateTime ?? string.Empty)), AppSettings.Current.ApiUrl);
                // A success locks the page as for a reserved child: the list is disabled and both
                // buttons are hidden.
                if (result.Success)
                {
                    IsReserved = true;
                    IsListviewEnabled = false;
                    SelectCollectionDateButtonVisibility = false;
                    SaveAndConfirmVisibility = false;
                }
                // The portal's message is shown whether or not the reservation succeeded.
                await HelperMethods.ShowAlert(PageTitle, result.Message);
            }
            catch (Exception ex)
            {
                await HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Private Methods
    }
}
