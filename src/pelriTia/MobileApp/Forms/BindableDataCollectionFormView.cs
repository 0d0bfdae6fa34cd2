/*
 * Holds one data-collection form's row data: its id and title, the child it concerns, whether it
 * is filled once per family and whether it was submitted. Every setter goes through
 * RaiseAndSetIfChanged, so a bound row updates only when a value actually changes.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>A data-collection form as the list shows it.</summary>
    public class BindableDataCollectionFormView : BindableViewBase
    {
        int _formId;
        public int FormId
        {
            get => _formId;
            set => this.RaiseAndSetIfChanged(ref _formId, value);
        }

        string _formTitle;
        public string FormTitle
        {
            get => _formTitle;
            set => this.RaiseAndSetIfChanged(ref _formTitle, value);
        }

        string _studentId;
        public string StudentId
        {
            get => _studentId;
            set => this.RaiseAndSetIfChanged(ref _studentId, value);
        }

        string _studentName;
        public string StudentName
        {
            get => _studentName;
            set => this.RaiseAndSetIfChanged(ref _studentName, value);
        }

        bool _fillDataPerFamily;
        public bool FillDataPerFamily
        {
            get => _fillDataPerFamily;
            set => this.RaiseAndSetIfChanged(ref _fillDataPerFamily, value);
        }

        /// <summary>
        /// False on a new instance until a caller reports the form as submitted.
        /// </summary>
        bool _isSubmitted;
        public bool IsSubmitted
        {
            get => _isSubmitted;
            set => this.RaiseAndSetIfChanged(ref _isSubmitted, value);
        }
    }
}
