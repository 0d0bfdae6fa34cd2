// Stand-in for ReactiveUI.Events.XamForms (not served on NuGet): a ListView's events as
// observables, with only the member this app uses (ItemTapped).
using System;
using System.Reactive.Linq;

namespace Xamarin.Forms
{
    public static class EventExtensions
    {
        public static RxListViewEvents Events(this ListView item) => new RxListViewEvents(item);
    }

    public class RxListViewEvents
    {
        readonly ListView _data;

        public RxListViewEvents(ListView data)
        {
            _data = data;
        }

        /// <summary>Each tap on a row, as the ListView's ItemTapped event gives it.</summary>
        public IObservable<ItemTappedEventArgs> ItemTapped => Observable.FromEventPattern<EventHandler<ItemTappedEventArgs>, ItemTappedEventArgs>(
            h => _data.ItemTapped += h, h => _data.ItemTapped -= h).Select(e => e.EventArgs);
    }
}
