/*
 * Holds the list of circulars that the page shows. On a tap it navigates the host screen's router
 * to a CircularDetailForm for that circular, passing on this page's title and turning on the back
 * button.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The view model of CircularsPage: a list of circulars; a tap opens the circular's details.
    /// </summary>
    public class CircularsForm : ViewModelBase
    {
        private ObservableCollection<CircularView> _circularList = new ObservableCollection<CircularView>();

        public ICommand ListTappedCommand { get; set; }

        public ObservableCollection<CircularView> CircularList
        {
            get { return _circularList; }
            set { this.RaiseAndSetIfChanged(ref _circularList, value); }
        }

        public CircularsForm(IScreen hostscreen = null) : base(hostscreen)
        {
            // Execute returns a ReactiveUI observable, and the navigation runs only once Subscribe
            // is called.
            ListTappedCommand = new Command<CircularView>(circular => HostScreen.Router.Navigate.Execute(new CircularDetailForm(circular) { PageTitle = PageTitle, BackVisible = true }).Subscribe());
        }
    }
}
