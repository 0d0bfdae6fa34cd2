/*
 * Wires up the app's startup: a ReactiveUI routing host, view-for-form registrations in Splat's
 * global locator, Akavache's SQLite-backed cache, and the global AutoMapper maps between bindable
 * and plain view and edit models. AppInitialization registers all feature pages, starts the cache,
 * sets App.IsInitialized and builds the maps. CheckForAutoLogin creates the Router, registers this
 * object as the IScreen, adds the login and home pages and resets navigation to a LoginForm.
 * CreateMainPage returns the RoutedViewHost that shows whatever the Router's stack holds. All of
 * this state is global: the locator, the static Mapper and the App flag.
 */
using System;
using Akavache;
using Akavache.Sqlite3;
using AutoMapper;
using pelriTia.Common.ViewModels;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules;
using pelriTia.MobileApp.Forms.UserModules.BooksReservation;
using pelriTia.MobileApp.Forms.UserModules.Calendar;
using pelriTia.MobileApp.Forms.UserModules.Certificates;
using pelriTia.MobileApp.Forms.UserModules.ChequeReplacement;
using pelriTia.MobileApp.Forms.UserModules.Conduct;
using pelriTia.MobileApp.Forms.UserModules.CovidTest;
using pelriTia.MobileApp.Forms.UserModules.DigitalPass;
using pelriTia.MobileApp.Forms.UserModules.Library;
using pelriTia.MobileApp.Forms.UserModules.Medical;
using pelriTia.MobileApp.Forms.UserModules.MessageFromSchool;
using pelriTia.MobileApp.Forms.UserModules.MiscellaneousPayment;
using pelriTia.MobileApp.Forms.UserModules.NotificationCenter;
using pelriTia.MobileApp.Forms.UserModules.OnlineLesson;
using pelriTia.MobileApp.Forms.UserModules.OnlinePayment;
using pelriTia.MobileApp.Forms.UserModules.QuickPayment;
using pelriTia.MobileApp.Forms.UserModules.Registration;
using pelriTia.MobileApp.Forms.UserModules.Resources;
using pelriTia.MobileApp.Forms.UserModules.TeacherEvaluation;
using pelriTia.MobileApp.Views;
using pelriTia.MobileApp.Views.NotificationCenter;
using pelriTia.MobileApp.Views.PopUpViews;
using pelriTia.MobileApp.Views.UserModules;
using pelriTia.MobileApp.Views.UserModules.BooksReservation;
using pelriTia.MobileApp.Views.UserModules.Calendar;
using pelriTia.MobileApp.Views.UserModules.Certificates;
using pelriTia.MobileApp.Views.UserModules.ChequeReplacement;
using pelriTia.MobileApp.Views.UserModules.Conduct;
using pelriTia.MobileApp.Views.UserModules.CovidTest;
using pelriTia.MobileApp.Views.UserModules.DigitalPass;
using pelriTia.MobileApp.Views.UserModules.Library;
using pelriTia.MobileApp.Views.UserModules.Medical;
using pelriTia.MobileApp.Views.UserModules.MessageFromSchool;
using pelriTia.MobileApp.Views.UserModules.MiscellaneousPayment;
using pelriTia.MobileApp.Views.UserModules.NotificationCenter;
using pelriTia.MobileApp.Views.UserModules.OnlineLesson;
using pelriTia.MobileApp.Views.UserModules.OnlinePayment;
using pelriTia.MobileApp.Views.UserModules.QuickPayment;
using pelriTia.MobileApp.Views.UserModules.Registration;
using pelriTia.MobileApp.Views.UserModules.Resources;
using pelriTia.MobileApp.Views.UserModules.TeacherEvaluation;
using pelriTia.Portal.EditModels;
using pelriTia.Portal.ViewModels;
using ReactiveUI;
using ReactiveUI.XamForms;
using SQLitePCL;
using Splat;
using Xamarin.Forms;

namespace pelriTia.MobileApp
{
    /// <summary>
    /// Acts as the app's single IScreen. Views and view models that resolve IScreen from the
    /// locator get this instance and push forms onto its Router.
    /// </summary>
    public class AppBootsrapper : ReactiveObject, IScreen
    {
		/// <summary>
		/// Stays null after construction and is only assigned in CheckForAutoLogin. Anything that
		/// reads Router before that call sees null.
		/// </summary>
		public RoutingState Router { get; protected set; }

        /// <summary>
        /// Does nothing, so constructing the bootstrapper registers nothing and creates no Router;
        /// the public methods must be called explicitly.
        /// </summary>
        public AppBootsrapper()
        {
		}

        /// <summary>
        /// Always navigates to a LoginForm built with a null argument; no stored credentials are
        /// checked here. It must run before CreateMainPage's host is built, because that host needs
        /// the IScreen this method registers.
        /// </summary>
        public void CheckForAutoLogin()
        {
            // Each call replaces the RoutingState, so any earlier navigation stack and its
            // observers are dropped, not reused.
            Router = new RoutingState();
            // RegisterConstant hands back this same instance for every IScreen request, which ties
            // every resolver of IScreen to the Router created just above.
            Locator.CurrentMutable.RegisterConstant(this, typeof(IScreen));


            // Register stores a factory, so each resolve of IViewFor<LoginForm> builds a new
            // LoginPage rather than reusing one.
            Locator.CurrentMutable.Register(() => new LoginPage(), typeof(IViewFor<LoginForm>));
            Locator.CurrentMutable.Register(() => new HomePage(), typeof(IViewFor<HomeForm>));

            // NavigateAndReset clears the stack before pushing the LoginForm, so back navigation
            // can't leave the login screen. Execute returns a cold observable, and the command
            // only runs once it is subscribed; without Subscribe nothing would navigate.
            Router.NavigateAndReset.Execute(new LoginForm(null)).Subscribe();
        }

        /// <summary>
        /// Registers a factory per form type for every page except login and home. ReactiveUI's
        /// default view locator resolves IViewFor&lt;T&gt; for the form being navigated to, so a
        /// form with no entry here or in CheckForAutoLogin has no page to show. Entries are keyed
        /// only by the generic argument, so their order doesn't matter; a second registration for
        /// the same key would be the one GetService returns.
        /// </summary>
        public void InitializeMapping()
        {
            Locator.CurrentMutable.Register(() => new NewsDetail(), typeof(IViewFor<NewsDetailForm>));

            // A calendar form and its detail form each get their own page, so moving from the list
            // to a detail is an ordinary push on the Router.
            Locator.CurrentMutable.Register(() => new Calendar(), typeof(IViewFor<CalendarForm>));
            Locator.CurrentMutable.Register(() => new AgendaDetail(), typeof(IViewFor<AgendaDetailForm>));

            Locator.CurrentMutable.Register(() => new CampusKey(), typeof(IViewFor<CampusKeyForm>));
            Locator.CurrentMutable.Register(() => new CampusKeyDetails(), typeof(IViewFor<CampusKeyDetailsForm>));

            Locator.CurrentMutable.Register(() => new BusTracking(), typeof(IViewFor<BusTrackingForm>));
            Locator.CurrentMutable.Register(() => new CommunicationPage(), typeof(IViewFor<CommunicationForm>));

            Locator.CurrentMutable.Register(() => new Complaints(), typeof(IViewFor<ComplaintsForm>));
            Locator.CurrentMutable.Register(() => new TimeTablePage(), typeof(IViewFor<TimeTableForm>));

            Locator.CurrentMutable.Register(() => new ExamPage(), typeof(IViewFor<ExamForm>));
            Locator.CurrentMutable.Register(() => new ExamDetailPage(), typeof(IViewFor<ExamDetailForm>));

            Locator.CurrentMutable.Register(() => new BusTrackingDetailPage(), typeof(IViewFor<BusTrackingDetailForm>));
            Locator.CurrentMutable.Register(() => new CommunicationDetails(), typeof(IViewFor<CommunicationDetailsForm>));


            Locator.CurrentMutable.Register(() => new Settings(), typeof(IViewFor<SettingsForm>));


            // Each navigation to a WebViewForm builds a fresh WebViewPage, because the factory
            // runs on every resolve.
            Locator.CurrentMutable.Register(() => new WebViewPage(), typeof(IViewFor<WebViewForm>));
            Locator.CurrentMutable.Register(() => new Events(), typeof(IViewFor<EventForm>));
            Locator.CurrentMutable.Register(() => new EventDetails(), typeof(IViewFor<EventDetailForm>));

            //Financial Status/////////////
            Locator.CurrentMutable.Register(() => new FinancialStatusPage(), typeof(IViewFor<FinancialStatusForm>));
            Locator.CurrentMutable.Register(() => new ReportCardPage(), typeof(IViewFor<ReportCardForm>));

            Locator.CurrentMutable.Register(() => new MessageFromSchool(), typeof(IViewFor<MessageFromSchoolForm>));
            Locator.CurrentMutable.Register(() => new StatementHistoryDetails(), typeof(IViewFor<StatementHistoryDetailsForm>));

            Locator.CurrentMutable.Register(() => new ContactUsPage(), typeof(IViewFor<ContactUsForm>));


            //Attendance///////////
            Locator.CurrentMutable.Register(() => new AttendancePage(), typeof(IViewFor<AttendanceForm>));
            // A filter screen is a separate form type with its own page, so it is pushed and
            // popped like any other route.
            Locator.CurrentMutable.Register(() => new AttendancePageFilter(), typeof(IViewFor<AttendancePageFilterForm>));

            Locator.CurrentMutable.Register(() => new SendMessagePage(), typeof(IViewFor<SendMessageForm>));

            //Appointment/////////
            Locator.CurrentMutable.Register(() => new TeacherAppointment(), typeof(IViewFor<TeacherAppointmentForm>));

            //Complaints//////////
            Locator.CurrentMutable.Register(() => new ComplaintsDetail(), typeof(IViewFor<ComplaintsDetailForm>));

            //Conduct/Achievements
            Locator.CurrentMutable.Register(() => new ConductPage(), typeof(IViewFor<ConductForm>));
            Locator.CurrentMutable.Register(() => new CircularDetail(), typeof(IViewFor<CircularDetailForm>));


            Locator.CurrentMutable.Register(() => new RaiseComplaints(), typeof(IViewFor<RaiseComplaintsForm>));

            Locator.CurrentMutable.Register(() => new ConductDetailPage(), typeof(IViewFor<ConductDetailForm>));

            Locator.CurrentMutable.Register(() => new FamilyAppointment(), typeof(IViewFor<FamilyAppointmentForm>));

            Locator.CurrentMutable.Register(() => new AppointmentComment(), typeof(IViewFor<AppointmentCommentForm>));
            Locator.CurrentMutable.Register(() => new FamilyAppointmentDetail(), typeof(IViewFor<FamilyAppointmentDetailForm>));

            // The key is the form type, not the page's name: PushNotificationListForm resolves to
            // PushNotificationsPanel even though the two names differ.
            Locator.CurrentMutable.Register(() => new PushNotificationsPanel(), typeof(IViewFor<PushNotificationListForm>));

            Locator.CurrentMutable.Register(() => new StudentAttendance(), typeof(IViewFor<StudentAttendanceForm>));
            Locator.CurrentMutable.Register(() => new StudentAttendanceFilterPage(), typeof(IViewFor<StudentAttendanceFilterForm>));

            //Daily Marks 
            Locator.CurrentMutable.Register(() => new DailyMarksFilter(), typeof(IViewFor<DailyMarksFilterForm>));
            Locator.CurrentMutable.Register(() => new DailyMarksPage(), typeof(IViewFor<DailyMarksForm>));


            Locator.CurrentMutable.Register(() => new MessageFromSchoolFilterPage(), typeof(IViewFor<MessageFromSchoolFilterForm>));

            Locator.CurrentMutable.Register(() => new SurveyPage(), typeof(IViewFor<SurveyForm>));


            //Data Collection//////
            Locator.CurrentMutable.Register(() => new DataCollectionPage(), typeof(IViewFor<DataCollectionForm>));
            Locator.CurrentMutable.Register(() => new DataCollectionMainPage(), typeof(IViewFor<DataCollectionMainForm>));

             // Starts the payment screens. Each step from tax receipt to card entry, failure,
             // cancel and payment web view has its own form type, so the flow moves between them
             // through the Router.
             Locator.CurrentMutable.Register(() => new OnlinePaymentPage(), typeof(IViewFor<OnlinePaymentForm>));

            Locator.CurrentMutable.Register(() => new TaxReceiptView(), typeof(IViewFor<TaxReceiptForm>));
            Locator.CurrentMutable.Register(() => new ConfirmPaymentPage(), typeof(IViewFor<ConfirmPaymentForm>));
            Locator.CurrentMutable.Register(() => new BillingDetailsPage(), typeof(IViewFor<BillingDetailsForm>));
            Locator.CurrentMutable.Register(() => new CardDetails(), typeof(IViewFor<CardDetailsForm>));
            Locator.CurrentMutable.Register(() => new TransactionFailedPage(), typeof(IViewFor<TransactionFailedForm>));
            Locator.CurrentMutable.Register(() => new PaymentCancelPage(), typeof(IViewFor<PaymentCancelForm>));
            Locator.CurrentMutable.Register(() => new PaymentWebView(), typeof(IViewFor<PaymentWebViewForm>));

            //User Modules///////
            Locator.CurrentMutable.Register(() => new TestDetails(), typeof(IViewFor<TestDetailsForm>));
            Locator.CurrentMutable.Register(() => new AddTestDetails(), typeof(IViewFor<AddTestDetailsForm>));

            Locator.CurrentMutable.Register(() => new MedicalPage(), typeof(IViewFor<MedicalForm>));

            Locator.CurrentMutable.Register(() => new NotificationCenterPage(), typeof(IViewFor<NotificationCenterForm>));
            Locator.CurrentMutable.Register(() => new AgendasDuePage(), typeof(IViewFor<AgendasDueForm>));
            Locator.CurrentMutable.Register(() => new NotificationCenterDetails(), typeof(IViewFor<NotificationCenterDetailsForm>));

            Locator.CurrentMutable.Register(() => new TeacherResourcesPage(), typeof(IViewFor<TeacherResourcesForm>));
            // Another pairing whose names differ, FilterResources for ResourcesFilterForm; lookup
            // succeeds only through this explicit key.
            Locator.CurrentMutable.Register(() => new FilterResources(), typeof(IViewFor<ResourcesFilterForm>));
            Locator.CurrentMutable.Register(() => new AddNewResourcePage(), typeof(IViewFor<AddNewResourcesForm>));
            Locator.CurrentMutable.Register(() => new ParentStudentResourcesPage(), typeof(IViewFor<ParentStudentResourcesForm>));

            Locator.CurrentMutable.Register(() => new BooksReservationPage(), typeof(IViewFor<BooksReservationForm>));
            Locator.CurrentMutable.Register(() => new SelectCollectionDatePage(), typeof(IViewFor<CollectionDateSelectionForm>));

            Locator.CurrentMutable.Register(() => new AddNewPostPage(), typeof(IViewFor<AddNewPostForm>));
            Locator.CurrentMutable.Register(() => new OnlineLessonPage(), typeof(IViewFor<OnlineLessonForm>));
            Locator.CurrentMutable.Register(() => new ViewSubmissionsPage(), typeof(IViewFor<ViewSubmissionsForm>));

            Locator.CurrentMutable.Register(() => new NewsPage(), typeof(IViewFor<NewsForm>));
            // PortalTopupHistoryPage answers navigations to TopupHistoryForm.
            Locator.CurrentMutable.Register(() => new PortalTopupHistoryPage(), typeof(IViewFor<TopupHistoryForm>));

            Locator.CurrentMutable.Register(() => new QuickPaymentPage(), typeof(IViewFor<QuickPaymentForm>));

            Locator.CurrentMutable.Register(() => new ChequeReplacementPage(), typeof(IViewFor<ChequeReplacementForm>));

            Locator.CurrentMutable.Register(() => new CertificatesPage(), typeof(IViewFor<CertificatesForm>));
            Locator.CurrentMutable.Register(() => new MiscellaneousPaymentPage(), typeof(IViewFor<MiscellaneousPaymentForm>));

            Locator.CurrentMutable.Register(() => new HistoryDetailsPage(), typeof(IViewFor<HistoryDetailForm>));
            Locator.CurrentMutable.Register(() => new LibraryPage(), typeof(IViewFor<LibraryForm>));
            Locator.CurrentMutable.Register(() => new TeacherEvaluationPage(), typeof(IViewFor<TeacherEvaluationForm>));
            Locator.CurrentMutable.Register(() => new ConductSearchPage(), typeof(IViewFor<ConductSearchForm>));
            Locator.CurrentMutable.Register(() => new MedicalSearchPage(), typeof(IViewFor<MedicalSearchForm>));

            Locator.CurrentMutable.Register(() => new RegistrationPage(), typeof(IViewFor<RegistrationForm>));

            Locator.CurrentMutable.Register(() => new UpdateFamilyDetailsPage(), typeof(IViewFor<UpdateFamilyDetailsForm>));

            // The family-update screens are split into one form type per parent and per attachment
            // set, and each needs its own entry to be reachable.
            Locator.CurrentMutable.Register(() => new FatherDetailsPage(), typeof(IViewFor<FatherDetailsForm>));
            Locator.CurrentMutable.Register(() => new MotherDetailsPage(), typeof(IViewFor<MotherDetailsForm>));
            Locator.CurrentMutable.Register(() => new GeneralDetailsPage(), typeof(IViewFor<GeneralDetailsForm>));
            Locator.CurrentMutable.Register(() => new FatherAttachmentsPage(), typeof(IViewFor<FatherAttachmentsForm>));
            Locator.CurrentMutable.Register(() => new MotherAttachmentsPage(), typeof(IViewFor<MotherAttachmentsForm>));

            Locator.CurrentMutable.Register(() => new AddNewChildGeneralPage(), typeof(IViewFor<AddNewChildGeneralForm>));

            Locator.CurrentMutable.Register(() => new AddNewChildAcademicsPage(), typeof(IViewFor<AddNewChildAcademicsForm>));

            Locator.CurrentMutable.Register(() => new AddNewChildTransportPage(), typeof(IViewFor<AddNewChildTransportForm>));

            Locator.CurrentMutable.Register(() => new AddNewChildMedicalPage(), typeof(IViewFor<AddNewChildMedicalForm>));
            Locator.CurrentMutable.Register(() => new AddNewChildOtherPage(), typeof(IViewFor<AddNewChildOtherForm>));
            Locator.CurrentMutable.Register(() => new AddNewChildAttachmentsPage(), typeof(IViewFor<AddNewChildAttachmentsForm>));

            // The parent add-new-child page is registered after its section pages. That is
            // harmless because lookup is by type and not by order.
            Locator.CurrentMutable.Register(() => new AddNewChildPage(), typeof(IViewFor<AddNewChildForm>));

            Locator.CurrentMutable.Register(() => new RequestForReregisterPage(), typeof(IViewFor<RequestForReregisterForm>));

            Locator.CurrentMutable.Register(() => new QuickPostPage(), typeof(IViewFor<QuickPostForm>));
            // The key is the form type exactly as it is declared, so only navigations that use
            // WeeklyPlanDetailFrom reach this page.
            Locator.CurrentMutable.Register(() => new WeeklyPlanAgendaDetailPage(), typeof(IViewFor<WeeklyPlanDetailFrom>));
            Locator.CurrentMutable.Register(() => new ChangePasswordPage(), typeof(IViewFor<ChangePasswordForm>));

            Locator.CurrentMutable.Register(() => new KGInformationPage(), typeof(IViewFor<KGInformationForm>));
            Locator.CurrentMutable.Register(() => new KGFamilySummaryPage(), typeof(IViewFor<KGFamilySummaryForm>));
            Locator.CurrentMutable.Register(() => new KGGeneralInformationPage(), typeof(IViewFor<KGGeneralInformationForm>));
            Locator.CurrentMutable.Register(() => new KGInformationforKGPage(), typeof(IViewFor<KGInformationforKGForm>));

            // The last view registration; a form added to the app needs a line like this one here
            // to be navigable.
            Locator.CurrentMutable.Register(() => new DigitalPassPage(), typeof(IViewFor<DigitalPassForm>));
        }

        /// <summary>
        /// Runs the page registrations first, then the storage setup, then the object maps. The
        /// flag is set before the maps are built, so App.IsInitialized is true even when map
        /// configuration throws.
        /// </summary>
        public void AppInitialization()
        {
            InitializeMapping();
            // Sets the application name the Akavache caches use and passes the SQLitePCL bundle
            // initialiser, which must run before any SQLite-backed cache is opened.
            Akavache.Sqlite3.Registrations.Start("pelriTia.MobileApp", () => Batteries_V2.Init());

            App.IsInitialized = true;

            // Any exception raised while building the map configuration is caught and dropped, so
            // startup carries on; maps not configured by then are not available to later
            // Mapper.Map calls.
            try
            {
                // The static Mapper holds one global configuration, which every Mapper.Map call
                // anywhere in the app uses.
                Mapper.Initialize(map =>
                {
                    // ReverseMap adds the opposite direction too; members with matching names are
                    // copied automatically in both directions.
                    map.CreateMap<BindableAttachmentFileView, AttachmentFileView>().ReverseMap();
                    map.CreateMap<BindableCommunicationMessageView, CommunicationMessageView>().ReverseMap();
                    map.CreateMap<BindableAttachmentFileView, ExamFiles>().ReverseMap();
                    map.CreateMap<AttendanceEntryView, BindableAttendanceEntryView>().ReverseMap();

                    // One-way map with three custom members. A comment id of 0 or null becomes a
                    // null CommentId, and any other id passes through, so 0 gives null and 7 gives
                    // 7. Convert.ToDateTime turns a null time into DateTime.MinValue, and throws
                    // when the value is text that doesn't parse under the current culture.
                    map.CreateMap<BindableAttendanceEntryView, AttendanceDetailsEdit>()
                    .ForMember(dest => dest.CommentId, src => src.MapFrom(x => x.AttendanceCommentId == 0 ? null : x.AttendanceCommentId))
                    .ForMember(dest => dest.LateTime, src => src.MapFrom(x => Convert.ToDateTime(x.LateTime)))
                    .ForMember(dest => dest.LeaveEarlyTime, src => src.MapFrom(x => Convert.ToDateTime(x.LeaveEarlyTime)));

                    // A second target for the same bindable source. This one is a plain
                    // name-matched map in both directions.
                    map.CreateMap<BindableAttendanceEntryView, AttendanceEdit>().ReverseMap();
                    map.CreateMap<StudentPickListItem, BindableStudentPickListItem>().ReverseMap();
                    map.CreateMap<ModuleStructureView, BindableModuleStructureView>().ReverseMap();
                    // One-way map. The four ignored destination members are not written by the
                    // mapper, so they keep whatever the destination object already holds after
                    // construction.
                    map.CreateMap<StudentGradingBookDataView, BindableStudentGradingBookDataView>()
                    .ForMember(dest => dest.EffortsResultModel, src => src.Ignore())
                    .ForMember(dest => dest.ResultModel, src => src.Ignore())
                    .ForMember(dest => dest.MarksEntryModel, src => src.Ignore())
                    .ForMember(dest => dest.ElementPropertiesModel, src => src.Ignore());
                    // Provides the element conversion for answer lists when survey questions are
                    // mapped to their bindable form.
                    map.CreateMap<SurveyAnswerView, BindableSurveyAnswerView>().ReverseMap();
                    // The Ignore comes after ReverseMap, so it applies only in the
                    // bindable-to-plain direction: mapping back leaves SurveyAnswerList untouched,
                    // while the forward direction still fills it.
                    map.CreateMap<SurveyQuestionAnswerView, BindableSurveyQuestionAnswerView>()
                        .ReverseMap()
                        .ForMember(dest => dest.SurveyAnswerList, src => src.Ignore());

                    map.CreateMap<DataCollectionFieldsView, BindableDataCollectionFieldsView>().ReverseMap();
                    map.CreateMap<DataCollectionFormView, BindableDataCollectionFormView>().ReverseMap();

                    // The list members have different names, so MapFrom links them explicitly.
                    // Each element is converted with the sub-details map on the next line, and
                    // that map must exist for this one to work.
                    map.CreateMap<BindableInvoiceDetails, InvoiceDetails>().ForMember(d => d.InvoiceSubDetailsList, o => o.MapFrom(s => s.BindableInvoiceSubDetailsList)).ReverseMap();
                    map.CreateMap<BindableOnlinePaymentInvoiceSubDetails, OnlinePaymentInvoiceSubDetails>().ReverseMap();
                    // Same pattern as the invoice map: the receipt's bindable sub-detail list
                    // feeds InvoiceSubDetailList, with each element converted by the sub-details
                    // map.
                    map.CreateMap<BindableReceiptDetailView, ReceiptDetailView>().ForMember(d => d.InvoiceSubDetailList, o => o.MapFrom(s => s.BindableInvoiceSubDetailList)).ReverseMap();

                    map.CreateMap<BindableAgendaView, AgendaView>().ReverseMap();
                    map.CreateMap<BindableCalendarView, CalendarView>().ReverseMap();
                    map.CreateMap<BindableFinancialStatementHistoryView, FinancialStatementHistoryView>().ReverseMap();
                    // The Ignore precedes ReverseMap, so AttachmentsArray is skipped only when
                    // mapping to ExamScheduleView; the reverse direction maps by name as usual.
                    map.CreateMap<BindableExamScheduleView, ExamScheduleView>()
                        .ForMember(dest => dest.AttachmentsArray, src => src.Ignore())
                        .ReverseMap();
                    // StatementList is never filled when mapping to FinancialStatementView; the
                    // reverse direction still maps it by name.
                    map.CreateMap<BindableFinancialStatementView, FinancialStatementView>()
                        .ForMember(dest => dest.StatementList, src => src.Ignore()).ReverseMap();
                    map.CreateMap<BindableSeries, Series>().ReverseMap();

                    // Bindable resource pick-list items convert to and from the shared
                    // PickListItem type by matching member names.
                    map.CreateMap<BindableResourcesPickListItem, PickListItem>().ReverseMap();
                    map.CreateMap<BindableResourceView, ResourceView>().ReverseMap();
                    map.CreateMap<BindableResourceClassView, ResourceClassView>().ReverseMap();
                    map.CreateMap<BindableResourceAttachmentView, ResourceAttachmentView>().ReverseMap();

                    map.CreateMap<BindableStudentBookMasterView, StudentBookMasterView>().ReverseMap();
                    map.CreateMap<BindableAppointmentAvailableTimeView, AppointmentAvailableTimeView>().ReverseMap();
                    map.CreateMap<BindableAgendaClassView, AgendaClassView>().ReverseMap();
                    map.CreateMap<BindableAgendaWeeklyGroupEdit, AgendaWeeklyGroupEdit>().ReverseMap();
                    map.CreateMap<BindableAgendaClassStudentView, AgendaClassStudentView>().ReverseMap();
                    map.CreateMap<BindableRegistrationExistingStudentView, RegistrationExistingStudentView>().ReverseMap();
                    map.CreateMap<BindableFormFieldsView, FormFieldsView>().ReverseMap();
                    map.CreateMap<BindableRegistrationNewStudentView, RegistrationNewStudentView>().ReverseMap();

                    // Copies FilePath into both FilePath and FileDevicePath, so an attachment
                    // whose FilePath is "docs/a.pdf" gets that same value in both bindable fields.
                    map.CreateMap<AttachmentFileView, BindableAttachmentFileView>()
                    .ForMember(dest => dest.DisplayName, src => src.MapFrom(x => x.DisplayName))
                    .ForMember(dest => dest.FileName, src => src.MapFrom(x => x.FileName))
                    .ForMember(dest => dest.FileDevicePath, src => src.MapFrom(x => x.FilePath))
                    .ForMember(dest => dest.FilePath, src => src.MapFrom(x => x.FilePath));

                    
                    // Turns a bindable attachment into a submission attachment: ParentFieldId
                    // becomes StudentSubmissionId, FileName becomes AttachmentFile, and FilePath
                    // becomes AttachmentUrl. DisplayName has no target here.
                    map.CreateMap<BindableAttachmentFileView, StudentSubmissionAttachmentView>()
                    .ForMember(dest => dest.StudentSubmissionId, src => src.MapFrom(x => x.ParentFieldId))
                    .ForMember(dest => dest.AttachmentFile, src => src.MapFrom(x => x.FileName))
                    .ForMember(dest => dest.AttachmentUrl, src => src.MapFrom(x => x.FilePath));

                    // The inverse fills both DisplayName and FileName from AttachmentFile, so a
                    // round trip loses a distinct display name: DisplayName "Essay" with FileName
                    // "a.pdf" comes back with both set to "a.pdf".
                    map.CreateMap<StudentSubmissionAttachmentView, BindableAttachmentFileView>()
                    .ForMember(dest => dest.ParentFieldId, src => src.MapFrom(x => x.StudentSubmissionId))
                    .ForMember(dest => dest.DisplayName, src => src.MapFrom(x => x.AttachmentFile))
                    .ForMember(dest => dest.FileName, src => src.MapFrom(x => x.AttachmentFile))
                    .ForMember(dest => dest.FilePath, src => src.MapFrom(x => x.AttachmentUrl));

                });
            }
            catch (Exception)
            { }

        }

        /// <summary>
        /// RoutedViewHost looks up IScreen in the locator when it is constructed and takes that
        /// screen's Router, so CheckForAutoLogin has to run before this page is created.
        /// </summary>
        public Page CreateMainPage()
        {
            return new RoutedViewHost();
        }
    }
}
