// Placeholders (see ../shared/DESIGN.md): one empty class for each page or Form that
// AppBootsrapper registers and whose real class is not in the build yet, in the namespace where
// AppBootsrapper finds it. Each goes when its module's real page and Form come in.
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Forms
{
    public class NewsDetailForm : ViewModelBase { }
    public class CalendarForm : ViewModelBase
    {
        public System.DateTime FromDate { get; set; }
        public System.DateTime ToDate { get; set; }
        public int? AgendaTypeId { get; set; }
        public bool ShowReminderData { get; set; }
    }
    public class AgendaDetailForm : ViewModelBase { }
    public class CampusKeyForm : ViewModelBase { }
    public class CampusKeyDetailsForm : ViewModelBase { }
    public class BusTrackingForm : ViewModelBase { }
    public class BusTrackingDetailForm : ViewModelBase { }
    public class FinancialStatusForm : ViewModelBase { }
    public class ReportCardForm : ViewModelBase { }
    public class MessageFromSchoolForm : ViewModelBase { }
    public class StatementHistoryDetailsForm : ViewModelBase { }
    public class TeacherAppointmentForm : ViewModelBase { }
    public class ConductForm : ViewModelBase { }
    public class CircularDetailForm : ViewModelBase { }
    public class ConductDetailForm : ViewModelBase { }
    public class FamilyAppointmentForm : ViewModelBase { }
    public class AppointmentCommentForm : ViewModelBase { }
    public class FamilyAppointmentDetailForm : ViewModelBase { }
    public class DailyMarksFilterForm : ViewModelBase { }
    public class DailyMarksForm : ViewModelBase { }
    public class MessageFromSchoolFilterForm : ViewModelBase { }
    public class SurveyForm : ViewModelBase { }
    public class DataCollectionForm : ViewModelBase { }
    public class DataCollectionMainForm : ViewModelBase { }
    public class CardDetailsForm : ViewModelBase { }
    public class PaymentWebViewForm : ViewModelBase { }
    public class AddNewResourcesForm : ViewModelBase { }
    public class CollectionDateSelectionForm : ViewModelBase { }
    public class OnlineLessonForm : ViewModelBase { }
    public class TopupHistoryForm : ViewModelBase { }
    public class CertificatesForm : ViewModelBase { }
    public class TeacherEvaluationForm : ViewModelBase { }
    public class ConductSearchForm : ViewModelBase { }
    public class FatherDetailsForm : ViewModelBase { }
    public class MotherDetailsForm : ViewModelBase { }
    public class GeneralDetailsForm : ViewModelBase { }
    public class FatherAttachmentsForm : ViewModelBase { }
    public class MotherAttachmentsForm : ViewModelBase { }
    public class AddNewChildGeneralForm : ViewModelBase { }
    public class AddNewChildAcademicsForm : ViewModelBase { }
    public class AddNewChildTransportForm : ViewModelBase { }
    public class AddNewChildMedicalForm : ViewModelBase { }
    public class AddNewChildOtherForm : ViewModelBase { }
    public class AddNewChildAttachmentsForm : ViewModelBase { }
    public class RequestForReregisterForm : ViewModelBase { }
    public class QuickPostForm : ViewModelBase { }
    public class KGFamilySummaryForm : ViewModelBase { }
    public class KGGeneralInformationForm : ViewModelBase { }
    public class KGInformationforKGForm : ViewModelBase { }
    public class DigitalPassForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules
{
    public class NewsForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules.BooksReservation
{
    public class BooksReservationForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules.Calendar
{
    public class AddNewPostForm : ViewModelBase { }
    public class ViewSubmissionsForm : ViewModelBase { }
    public class WeeklyPlanDetailFrom : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules.ChequeReplacement
{
    public class ChequeReplacementForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules.CovidTest
{
    public class TestDetailsForm : ViewModelBase { }
    public class AddTestDetailsForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules.Library
{
    public class LibraryForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules.Medical
{
    public class MedicalForm : ViewModelBase { }
    public class MedicalSearchForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules.MessageFromSchool
{
    public class HistoryDetailForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules.MiscellaneousPayment
{
    public class MiscellaneousPaymentForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules.OnlinePayment
{
    public class OnlinePaymentForm : ViewModelBase { }
    public class TaxReceiptForm : ViewModelBase { }
    public class ConfirmPaymentForm : ViewModelBase { }
    public class BillingDetailsForm : ViewModelBase { }
    public class TransactionFailedForm : ViewModelBase { }
    public class PaymentCancelForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules.QuickPayment
{
    public class QuickPaymentForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules.Registration
{
    public class RegistrationForm : ViewModelBase { }
    public class UpdateFamilyDetailsForm : ViewModelBase { }
    public class AddNewChildForm : ViewModelBase { }
    public class KGInformationForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules.Resources
{
    public class TeacherResourcesForm : ViewModelBase { }
    public class ResourcesFilterForm : ViewModelBase { }
    public class ParentStudentResourcesForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Views
{
    public class NewsDetail { }
    public class AgendaDetail { }
    public class CampusKey { }
    public class CampusKeyDetails { }
    public class BusTracking { }
    public class BusTrackingDetailPage { }
    public class FinancialStatusPage { }
    public class ReportCardPage { }
    public class MessageFromSchool { }
    public class StatementHistoryDetails { }
    public class TeacherAppointment { }
    public class ConductPage { }
    public class CircularDetail { }
    public class ConductDetailPage { }
    public class FamilyAppointment { }
    public class AppointmentComment { }
    public class FamilyAppointmentDetail { }
    public class DailyMarksFilter { }
    public class DailyMarksPage { }
    public class MessageFromSchoolFilterPage { }
    public class SurveyPage { }
    public class DataCollectionPage { }
    public class DataCollectionMainPage { }
    public class CardDetails { }
    public class PaymentWebView { }
    public class AddNewResourcePage { }
    public class SelectCollectionDatePage { }
    public class OnlineLessonPage { }
    public class PortalTopupHistoryPage { }
    public class CertificatesPage { }
    public class TeacherEvaluationPage { }
    public class ConductSearchPage { }
    public class FatherDetailsPage { }
    public class MotherDetailsPage { }
    public class GeneralDetailsPage { }
    public class FatherAttachmentsPage { }
    public class MotherAttachmentsPage { }
    public class AddNewChildGeneralPage { }
    public class AddNewChildAcademicsPage { }
    public class AddNewChildTransportPage { }
    public class AddNewChildMedicalPage { }
    public class AddNewChildOtherPage { }
    public class AddNewChildAttachmentsPage { }
    public class RequestForReregisterPage { }
    public class QuickPostPage { }
    public class KGFamilySummaryPage { }
    public class KGGeneralInformationPage { }
    public class KGInformationforKGPage { }
    public class DigitalPassPage { }
}

namespace pelriTia.MobileApp.Views.PopUpViews
{
    public class NewsPage { }
}

namespace pelriTia.MobileApp.Views.UserModules.BooksReservation
{
    public class BooksReservationPage { }
}

namespace pelriTia.MobileApp.Views.UserModules.Calendar
{
    public class Calendar { }
    public class AddNewPostPage { }
    public class ViewSubmissionsPage { }
    public class WeeklyPlanAgendaDetailPage { }
}

namespace pelriTia.MobileApp.Views.UserModules.ChequeReplacement
{
    public class ChequeReplacementPage { }
}

namespace pelriTia.MobileApp.Views.UserModules.CovidTest
{
    public class TestDetails { }
    public class AddTestDetails { }
}

namespace pelriTia.MobileApp.Views.UserModules.Library
{
    public class LibraryPage { }
}

namespace pelriTia.MobileApp.Views.UserModules.Medical
{
    public class MedicalPage { }
    public class MedicalSearchPage { }
}

namespace pelriTia.MobileApp.Views.UserModules.MessageFromSchool
{
    public class HistoryDetailsPage { }
}

namespace pelriTia.MobileApp.Views.UserModules.MiscellaneousPayment
{
    public class MiscellaneousPaymentPage { }
}

namespace pelriTia.MobileApp.Views.UserModules.OnlinePayment
{
    public class OnlinePaymentPage { }
    public class TaxReceiptView { }
    public class ConfirmPaymentPage { }
    public class BillingDetailsPage { }
    public class TransactionFailedPage { }
    public class PaymentCancelPage { }
}

namespace pelriTia.MobileApp.Views.UserModules.QuickPayment
{
    public class QuickPaymentPage { }
}

namespace pelriTia.MobileApp.Views.UserModules.Registration
{
    public class RegistrationPage { }
    public class UpdateFamilyDetailsPage { }
    public class AddNewChildPage { }
    public class KGInformationPage { }
}

namespace pelriTia.MobileApp.Views.UserModules.Resources
{
    public class TeacherResourcesPage { }
    public class FilterResources { }
    public class ParentStudentResourcesPage { }
}

// Namespaces that AppBootsrapper imports and that hold nothing in the build yet.
namespace pelriTia.MobileApp.Forms.UserModules.Attendance { }
namespace pelriTia.MobileApp.Forms.UserModules.CampusKey { }
namespace pelriTia.MobileApp.Forms.UserModules.Certificates { }
namespace pelriTia.MobileApp.Forms.UserModules.Conduct { }
namespace pelriTia.MobileApp.Forms.UserModules.DigitalPass { }
namespace pelriTia.MobileApp.Forms.UserModules.FinancialStatus { }
namespace pelriTia.MobileApp.Forms.UserModules.OnlineLesson { }
namespace pelriTia.MobileApp.Forms.UserModules.TeacherEvaluation { }
namespace pelriTia.MobileApp.Views.UserModules { }
namespace pelriTia.MobileApp.Views.UserModules.CampusKey { }
namespace pelriTia.MobileApp.Views.UserModules.Certificates { }
namespace pelriTia.MobileApp.Views.UserModules.Conduct { }
namespace pelriTia.MobileApp.Views.UserModules.DigitalPass { }
namespace pelriTia.MobileApp.Views.UserModules.OnlineLesson { }
namespace pelriTia.MobileApp.Views.UserModules.TeacherEvaluation { }
