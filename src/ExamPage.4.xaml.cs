using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ExamPage : ContentPageBase<Forms.ExamForm>
	{
	}
}
