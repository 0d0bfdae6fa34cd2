/*
 * Decides whether an appointment booking's approve or complete action is visible, with the
 * converter parameter choosing which of the two is asked about.
 */
using System;
using System.Globalization;
using pelriTia.Portal.ViewModels;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Behaviours.Individual
{
    public class ApproveCompleteVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null binding value falls back to a newly constructed view, so the flags of a fresh
            // instance decide the result instead of a null dereference.
            var model = new AppointmentBookingView();
            if (value != null)
            {
                model = (AppointmentBookingView)value;
            }
            // Parameter 1 shows the approve action while the booking is unapproved. Parameter 2
            // shows the complete action once it is approved and not yet completed. A missing
            // parameter or any other number returns false.
            if (parameter != null && System.Convert.ToInt32(parameter) == 1)
            {
                return model.IsActionButtonVisible && !model.IsApproved;
            }
            else if (parameter != null && System.Convert.ToInt32(parameter) == 2)
            {
                return model.IsActionButtonVisible && model.IsApproved && !model.IsCompleted;
            }
            return false;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }
    }

}
