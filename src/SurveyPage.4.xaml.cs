using pelriTia.Portal.ViewModels.UserModules;
using pelriTia.MobileApp.Utils;
using pelriTia.MobileApp.Forms;
using pelriTia.Framework.DataModels.QuestionnaireModels;
using pelriTia.Framework.DataModels;
using pelriTia.Framework.DataModels.CourseModels;
using Xamarin.Forms;
using QuateVo.Common.Services.Threading;
using FFImageLoading.Transformations;
using FFImageLoading.Forms;
using pelriTia.MobileApp.Services;
using DLToolkit.Forms.Controls;
using pelriTia.Framework.DataModels.CourseModels.Grading;
using QuateVo.Common.Services.Messaging;
using Xamarin.Forms.Xaml;
using pelriTia.MobileApp.Models;

namespace pelriTia.MobileApp.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SurveyPage 
		: ContentPageBase<SurveyForm>
	{
	}
}
