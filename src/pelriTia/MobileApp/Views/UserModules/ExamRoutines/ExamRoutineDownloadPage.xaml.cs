using System;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Views.UserModules.ExamRoutines
{
    /// <summary>
    /// The exam routine that the exam form holds: its file, whose link opens as the app opens
    /// links.
    /// </summary>
    public partial class ExamRoutineDownloadPage : ContentPage
    {
        readonly ExamForm _form;

        public ExamRoutineDownloadPage(ExamForm form)
        {
            InitializeComponent();
            _form = form;
            BindingContext = form;
        }

        void OnRoutineTapped(object sender, EventArgs e)
        {
            HelperMethods.OpenWebsiteLinks(_form.QuestionPaper.FileUrl, _form.PageTitle, _form.HostScreen);
        }
    }
}
