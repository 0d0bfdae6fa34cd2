/*
 * Loads the selected child's exam schedule from the portal into ExamScheduleList and gives the
 * page commands for expanding an exam, opening or downloading its files, downloading the routine's
 * question paper and handing the form over to open the routine. GetStudentData is the loader; it
 * runs from the constructor and replaces the whole collection each time, which is what
 * ExamDetailForm watches to reset its position. Errors in loading and downloading are shown to the
 * user under PageTitle rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Windows.Input;
using AutoMapper;
using pelriTia.MobileApp.Helpers;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>
    /// The selected child's exam schedule from the portal: a tap on an exam shows its details and
    /// files, a tap on the exam's title opens the exam routine; choosing another child loads
    /// that child's.
    /// </summary>
    public class ExamForm : ViewModelBase
    {
        #region Variable(s)

        /// <summary>
        /// Starts empty rather than null, so readers such as ExamDetailForm's SelectedPosition can
        /// use Count before the first load finishes.
        /// </summary>
        ObservableCollection<BindableExamScheduleView> _examScheduleList = new ObservableCollection<BindableExamScheduleView>();
        BindableExamScheduleView _defaultExamSchedule;
        BindableExamScheduleView _selectedExamSchedule;
        bool _isNoRecordMsg;
        int? _examRoutineId;
        ExamFiles _questionPaper;

        #endregion Variable(s)

        #region Command(s)

        public ICommand ArrowClickedCommand { get; set; }

        public ICommand AttachmentListTappedCommand { get; set; }

        public ICommand DonwloadTappedCommand { get; set; }

        /// <summary>Downloads the exam routine's file (QuestionPaper) to the given path.</summary>
        public ICommand DownloadCommand { get; set; }

        /// <summary>Hands this form to the page, which opens the exam routine.</summary>
        public ReactiveCommand<Unit, ExamForm> ShowExamRoutine { get; }

        /// <summary>Asks the page to confirm the removal of the selected exam.</summary>
        public ReactiveCommand<Unit, Unit> AddExam { get; }

        /// <summary>Removes the selected exam from the schedule shown.</summary>
        public ReactiveCommand<Unit, Unit> DeleteExam { get; }

        #endregion Command(s)

        #region Public Properties

        public ObservableCollection<BindableExamScheduleView> ExamScheduleList
        {
            get => _examScheduleList;
            set => this.RaiseAndSetIfChanged(ref _examScheduleList, value);
        }

        public BindableExamScheduleView DefaultExamSchedule
        {
            get => _defaultExamSchedule;
            set => this.RaiseAndSetIfChanged(ref _defaultExamSchedule, value);
        }

        public BindableExamScheduleView SelectedExamSchedule
        {
            get => _selectedExamSchedule;
            set => this.RaiseAndSetIfChanged(ref _selectedExamSchedule, value);
        }

        public bool IsNoRecordMsg
        {
            get => _isNoRecordMsg;
            set => this.RaiseAndSetIfChanged(ref _isNoRecordMsg, value);
        }

        public int? ExamRoutineId
        {
            get => _examRoutineId;
            set => this.RaiseAndSetIfChanged(ref _examRoutineId, value);
        }

        public ExamFiles QuestionPaper
        {
            get => _questionPaper;
            set => this.RaiseAndSetIfChanged(ref _questionPaper, value);
        }

        #endregion Public Properties

        #region Constructor(s)

        public ExamForm(IScreen hostscreen = null) : base(hostscreen)
        {
            ArrowClickedCommand = new Command<BindableExamScheduleView>(ArrowClicked);
            AttachmentListTappedCommand = new Command<BindableAttachmentFileView>(AttachmentListClicked);
            DonwloadTappedCommand = new Command<BindableAttachmentFileView>(async attachment => await HelperMethods.DownloadAttachment(attachment, PageTitle));
            DownloadCommand = new Command<string>(DownloadQuestionPaper);
            ShowExamRoutine = ReactiveCommand.Create(() => this);
            // AddExam can run only while an exam is selected. Its body is empty, so its effect
            // lies with whatever subscribes to it.
            AddExam = ReactiveCommand.Create(() => { }, this.WhenAnyValue(x => x.SelectedExamSchedule).Select(x => x != null));
            // Remove returns false and changes nothing when SelectedExamSchedule is null or not in
            // the list.
            DeleteExam = ReactiveCommand.Create(() => { ExamScheduleList.Remove(SelectedExamSchedule); });
            // GetStudentData is async void: the constructor returns at its first await and the
            // list fills in later.
            GetStudentData();
        }

        #endregion Constructor(s)

        #region Public Methods

        /// <summary>Loads the exams of AppSettings.Current.SelectedStudent.</summary>
        public override async void GetStudentData()
        {
            try
            {
                // A missing SelectedStudent passes null to string.Format, which writes it as an
                // empty string.
                var exams = await ApiHelper.GetObject<StudentExamScheduleView>(string.Format(TextResource.ExamScheduleApiUrl,
                    AppSettings.Current.SelectedStudent?.ItemId), false, true, true, ApiHelper.CacheTypeParam.CachingDisabled);
                // A null answer or a null list becomes an empty schedule. A new collection is
                // assigned rather than the old one refilled, so the property change fires.
                ExamScheduleList = new ObservableCollection<BindableExamScheduleView>(
                    Mapper.Map<List<BindableExamScheduleView>>(exams?.ExamScheduleList ?? new List<ExamScheduleView>()));
                DefaultExamSchedule = ExamScheduleList.FirstOrDefault();
                IsNoRecordMsg = ExamScheduleList.Count == 0;
                // Both stay null when the portal returned nothing.
                ExamRoutineId = exams?.ExamRoutineId;
                QuestionPaper = exams?.QuestionPaper;
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Public Methods

        #region Command / Button Clicked(s)

        /// <summary>Shows or hides the exam's details; the page then measures its rows again.</summary>
        void ArrowClicked(BindableExamScheduleView exam)
        {
            if (exam == null)
                return;
            exam.DetailsVisibility = !exam.DetailsVisibility;
            // The message is sent with an empty string as sender, so only subscribers registered
            // for string senders and "ExpandCollapse" receive it.
            MessagingCenter.Send(string.Empty, "ExpandCollapse");
        }

        /// <summary>Opens the file as the app opens links.</summary>
        void AttachmentListClicked(BindableAttachmentFileView attachment)
        {
            // A null attachment or an empty path does nothing.
            if (!string.IsNullOrEmpty(attachment?.FilePath))
            {
                HelperMethods.OpenWebsiteLinks(attachment.FilePath, PageTitle, HostScreen);
            }
        }

        async void DownloadQuestionPaper(string path)
        {
            try
            {
                // With no QuestionPaper or a malformed FileUrl, this throws before any download
                // starts, and the catch shows the error.
                await Downloader.CaiCache.Download(new Uri(QuestionPaper.FileUrl), path);
            }
            catch (Exception ex)
            {
                HelperMethods.DisplayException(ex, PageTitle);
            }
        }

        #endregion Command / Button Clicked(s)
    }
}
