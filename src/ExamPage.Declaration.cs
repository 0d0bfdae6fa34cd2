using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
	public partial class ExamPage : ContentPageBase<Forms.ExamForm>
	{
	}
}
