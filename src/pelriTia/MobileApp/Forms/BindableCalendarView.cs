using System;
using System.Collections.ObjectModel;
using ReactiveUI;

namespace pelriTia.MobileApp.Forms
{
    public class BindableCalendarView : BindableViewBase
    {
        DateTime _date;
        public DateTime Date
        {
            get => _date;
            set => this.RaiseAndSetIfChanged(ref _date, value);
        }

        string _displayDate;
        public string DisplayDate
        {
            get => _displayDate;
            set => this.RaiseAndSetIfChanged(ref _displayDate, value);
        }

        ObservableCollection<BindableAgendaView> _eventsInAday;
        public ObservableCollection<BindableAgendaView> EventsInAday
        {
            get => _eventsInAday;
            set => this.RaiseAndSetIfChanged(ref _eventsInAday, value);
        }
    }
}
