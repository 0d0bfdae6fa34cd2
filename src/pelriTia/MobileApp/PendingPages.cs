// Placeholders (see ../shared/DESIGN.md): one empty class for each page or Form that
// AppBootsrapper registers and whose real class is not in the build yet, in the namespace where
// AppBootsrapper finds it. Each goes when its module's real page and Form come in.
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Forms
{
    public class AttendanceForm : ViewModelBase
    {
        public void GetAttendanceType() { }
        public void GetAttendanceGroup() { }
    }
    public class AttendancePageFilterForm : ViewModelBase { }
    public class TeacherAppointmentForm : ViewModelBase { }
    public class FamilyAppointmentForm : ViewModelBase { }
    public class AppointmentCommentForm : ViewModelBase { }
    public class FamilyAppointmentDetailForm : ViewModelBase { }
    public class StudentAttendanceForm : ViewModelBase { }
    public class StudentAttendanceFilterForm : ViewModelBase
    {
        public void InitializePage() { }
    }
    public class AddNewResourcesForm : ViewModelBase { }
    public class CollectionDateSelectionForm : ViewModelBase { }
    public class OnlineLessonForm : ViewModelBase { }
    public class TopupHistoryForm : ViewModelBase { }
    public class CertificatesForm : ViewModelBase { }
    public class TeacherEvaluationForm : ViewModelBase { }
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
    public class KGFamilySummaryForm : ViewModelBase { }
    public class KGGeneralInformationForm : ViewModelBase { }
    public class KGInformationforKGForm : ViewModelBase { }
    public class DigitalPassForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Forms.UserModules.BooksReservation
{
    public class BooksReservationForm : ViewModelBase { }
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

namespace pelriTia.MobileApp.Forms.UserModules.MiscellaneousPayment
{
    public class MiscellaneousPaymentForm : ViewModelBase { }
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
    public class AttendancePage { }
    public class AttendancePageFilter { }
    public class TeacherAppointment { }
    public class FamilyAppointment { }
    public class AppointmentComment { }
    public class FamilyAppointmentDetail { }
    public class StudentAttendance { }
    public class StudentAttendanceFilterPage { }
    public class AddNewResourcePage { }
    public class SelectCollectionDatePage { }
    public class OnlineLessonPage { }
    public class PortalTopupHistoryPage { }
    public class CertificatesPage { }
    public class TeacherEvaluationPage { }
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
    public class KGFamilySummaryPage { }
    public class KGGeneralInformationPage { }
    public class KGInformationforKGPage { }
    public class DigitalPassPage { }
}

namespace pelriTia.MobileApp.Views.UserModules.BooksReservation
{
    public class BooksReservationPage { }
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

namespace pelriTia.MobileApp.Views.UserModules.MiscellaneousPayment
{
    public class MiscellaneousPaymentPage { }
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
namespace pelriTia.MobileApp.Forms.UserModules.DigitalPass { }
namespace pelriTia.MobileApp.Forms.UserModules.FinancialStatus { }
namespace pelriTia.MobileApp.Forms.UserModules.OnlineLesson { }
namespace pelriTia.MobileApp.Forms.UserModules.TeacherEvaluation { }
namespace pelriTia.MobileApp.Views.UserModules { }
namespace pelriTia.MobileApp.Views.UserModules.CampusKey { }
namespace pelriTia.MobileApp.Views.UserModules.Certificates { }
namespace pelriTia.MobileApp.Views.UserModules.DigitalPass { }
namespace pelriTia.MobileApp.Views.UserModules.OnlineLesson { }
namespace pelriTia.MobileApp.Views.UserModules.TeacherEvaluation { }
