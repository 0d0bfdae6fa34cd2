/*
 * Page for the agendas-due form that broadcasts a right swipe on its list through MessagingCenter
 * and drops that message's subscription when the page leaves view.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views.UserModules.NotificationCenter
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgendasDuePage : ContentPageBase<pelriTia.MobileApp.Forms.UserModules.NotificationCenter.AgendasDueForm>
    {
		public AgendasDuePage()
		{
			InitializeComponent();
		}

		private void SwipeGestureListview_SwipeRight(object sender, EventArgs e)
		{
			MessagingCenter.Send<String>("", "ListViewRightSwipeAgendasDue");
		}

		protected override void OnDisappearing()
		{
            base.OnDisappearing();
            // Once the page is hidden, the subscription under this key no longer receives swipe
            // messages.
            MessagingCenter.Unsubscribe<string>("", "ListViewRightSwipeAgendasDue");
		}

	}
}
