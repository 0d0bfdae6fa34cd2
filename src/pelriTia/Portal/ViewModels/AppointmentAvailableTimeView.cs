using System;
using System.Collections.Generic;

namespace pelriTia.Portal.ViewModels
{
    /// <summary>
    /// A teacher's free slot (date and time); the portal's answer for a teacher holds them all in
    /// appointmentAvailableTimesList.
    /// </summary>
    public class AppointmentAvailableTimeView
    {
        public DateTime BookingDate { get; set; }
        public string BookingDateFormatted { get; set; }
        public string TimeSlot { get; set; }
        public IEnumerable<AppointmentAvailableTimeView> appointmentAvailableTimesList { get; set; } = new List<AppointmentAvailableTimeView>();
    }
}
