/*
 * View model for one calendar date, holding its appointment and legend collections; both counts
 * are recomputed from the appointment list on every read.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace pelriTia.MobileApp.ViewModels.Common;
public partial class CalendarDateViewModel : ObservableObject
{
    public DateTime Date { get; set; }
    public int DateIndex { get; set; }
    public int NumberOfItems
    {
        get => AppointmentsInfoList.Count;

    }
    /// <summary>
    /// Capped at four, so 6 appointments gives 4 and 2 gives 2; throws if AppointmentsInfoList is
    /// null.
    /// </summary>
    public int NumberOfAppointmentsToDisplay
    {
        get => Math.Min(4, AppointmentsInfoList.Count);
    }
    public ObservableCollection<CalendarEventListViewModel> AppointmentsInfoList { get; set; }
    public ObservableCollection<CalendarLegendListViewModel> ApointmentLegendList { get; set; }
}
