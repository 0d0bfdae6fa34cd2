/*
 * Carries the tapped day's date for InkCalendarView's DayClicked event.
 */
using System;

namespace pelriTia.MobileApp.Controls
{
    public class DayClickedEventArgs : EventArgs
    {
        public DayClickedEventArgs(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; }
    }
}
