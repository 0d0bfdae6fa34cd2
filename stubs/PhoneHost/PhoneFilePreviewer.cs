// Stand-in for the Android project's IFilePreviewer: the phone has no viewer app, so it tells
// which file it would open, as it shows every alert.
using System.IO;
using System.Threading.Tasks;
using pelriTia.MobileApp.DependencyService;
using Xamarin.Forms;

namespace PhoneHost
{
    public class PhoneFilePreviewer : IFilePreviewer
    {
        public async Task PreviewFile(string filePath)
        {
            await Application.Current.MainPage.DisplayAlert(Path.GetFileName(filePath), "preview: " + filePath, "OK");
        }
    }
}
