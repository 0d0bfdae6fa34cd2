/*
 * Holds one calendar day's number plus observable flags for selection and for appointment-count
 * buckets from none to more than two.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace pelriTia.MobileApp.ViewModels.Common;
public partial class CalendarListViewModel : ObservableObject
{
    public int Day { get; set; }
    [ObservableProperty]
    public bool isSelectedDay;
    [ObservableProperty]
    public bool hasNoAppointments;
    [ObservableProperty]
    public bool hasAnAppointment;
    [ObservableProperty]
    public bool hasTwoAppointments;
    [ObservableProperty]
    public bool hasMoreThanTwoAppointments;
}
