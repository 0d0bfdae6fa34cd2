/*
 * Holds a test record for a row with expandable details. The status and date strings are worked
 * out from the raw fields, and toggling DetailsVisibility also flips the arrow image.
 */
using System;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>A covid test of the portal, as its row shows it: opened, its details show.</summary>
    public class BindableTestDetailsView : BindableViewBase
    {
        public int TestId { get; set; }
        public string PersonName { get; set; }
        public bool IsPositive { get; set; }
        public DateTime TestDate { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }

        /// <summary>
        /// Computed on every read from plain auto properties, which raise no change events of their
        /// own.
        /// </summary>
        public string FormattedTestStatus => IsPositive ? "Positive" : "Negative";
        /// <summary>
        /// Full month name, two-digit day and four-digit year, with the month name in the current
        /// culture.
        /// </summary>
        public string FormattedTestDate => TestDate.ToString("MMMM dd, yyyy");

        bool _detailsVisibility;
        public bool DetailsVisibility
        {
            get => _detailsVisibility;
            set
            {
                this.RaiseAndSetIfChanged(ref _detailsVisibility, value);
                // ArrowImageSource has no setter, so this raise makes bindings reread it. It fires
                // even when the visibility did not change.
                this.RaisePropertyChanged(nameof(ArrowImageSource));
            }
        }

        public string ArrowImageSource => DetailsVisibility ? "up_arrow.png" : "down_arrow.png";
    }
}
