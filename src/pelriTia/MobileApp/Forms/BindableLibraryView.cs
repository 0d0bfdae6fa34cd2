/*
 * Holds one library loan's details as plain text and flags for a list row. Only the open state and
 * the arrow image notify, as two separate properties that a caller sets together; a row starts
 * closed with the down arrow.
 */
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>A library loan of a child (current or past); a tap on its title shows its details.</summary>
    public class BindableLibraryView : BindableViewBase
    {
        public string Title { get; set; }
        public string Classification { get; set; }
        public string Media { get; set; }
        public string CopyBarcode { get; set; }
        public string DueDate { get; set; }
        public string ReturnDate { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// Set by the caller; nothing here computes it from DueDate, which is kept as text.
        /// </summary>
        public bool IsOverDue { get; set; }

        bool _detailsVisibility;
        public bool DetailsVisibility
        {
            get => _detailsVisibility;
            set => this.RaiseAndSetIfChanged(ref _detailsVisibility, value);
        }

        string _arrowImageSource = "down_arrow.png";
        public string ArrowImageSource
        {
            get => _arrowImageSource;
            set => this.RaiseAndSetIfChanged(ref _arrowImageSource, value);
        }
    }
}
