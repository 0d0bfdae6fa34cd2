using pelriTia.MobileApp.Forms;
using Xamarin.Forms;
using FFImageLoading.Transformations;
using FFImageLoading.Forms;
using Xamarin.Forms.Xaml;

namespace pelriTia.MobileApp.Views
{
	public partial class SurveyPage 
		: ContentPageBase<SurveyForm>
	{
	}
}
