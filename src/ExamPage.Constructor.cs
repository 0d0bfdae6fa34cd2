/*
 * Wires the exam page's reactive commands to dialogs and navigation while the page is active, and
 * refreshes its list when expand or collapse messages arrive. On activation, each view model that
 * appears gets two subscriptions tied to the activation's disposables. One asks for confirmation
 * before deleting. The other checks that the routine is published, caches the form, starts its
 * download and opens the download page. The message subscription is added on appearing and removed
 * on disappearing.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DynamicData.Binding;

using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;
using pelriTia.MobileApp.Views.UserModules.ExamRoutines;
using ReactiveUI;
using ReactiveUI.XamForms;

namespace pelriTia.MobileApp.Views
{
    public partial class ExamPage : ContentPageBase<ExamForm>
    {
        public ExamPage()
        {
            InitializeComponent();

            this.WhenActivated(disposables =>
            {
                this.WhenAnyValue(x => x.ViewModel).Subscribe(viewModel =>
                {
                    // Each AddExam emission shows a confirmation dialog. Only an OK answer (true)
                    // passes the filter and runs DeleteExam; Cancel drops the emission.
                    viewModel.AddExam
                        .SelectMany(x => this.DisplayAlert("", this.Translate("Remove Exam"), "OK", "Cancel"))
                        .Where(b => b)
                        .SelectMany(_ => viewModel.DeleteExam.Execute())
                        .Subscribe()
                        .DisposeWith(disposables);

                    viewModel.ShowExamRoutine
                        .InvokeCommand(ReactiveCommand.CreateFromTask
                        (async (ExamForm form) =>
                            {
                                // A missing routine id ends the command here after the alert, so
                                // there is no cache save, download or navigation.
                                if (form.ExamRoutineId == null)
                                {
                                    await DisplayAlert("", this.Translate
                                        ("Exam routine has not been published."),
                                        "OK");
                                    return;
                                }
                                (form as IMobileForm)?.SaveFormCache();
                                // The download path is built from the view model's question paper
                                // URL, so a null or malformed FileUrl makes the Uri constructor
                                // throw.
                                form.DownloadCommand
                                    .Execute(Downloader.CaiCache.GetDownloadPath(
                                        new Uri(viewModel.QuestionPaper.FileUrl)));
                                await Navigation.PushAsync(new ExamRoutineDownloadPage(form));
                            }
                        ))
                        .DisposeWith(disposables);
                }).DisposeWith(disposables);
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            MessagingCenter.Subscribe<string>(this, "ExpandCollapse", (arg) => {
                listView.ForceNativeTableUpdate();

            }, null);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Removing the handler here keeps the list from being refreshed by messages while the
            // page is hidden.
            MessagingCenter.Unsubscribe<string>(this, "ExpandCollapse");
        }
    }
}
