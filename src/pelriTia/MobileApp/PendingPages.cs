// Placeholders (see ../shared/DESIGN.md): one empty class for each page or Form that
// AppBootsrapper registers and whose real class is not in the build yet, in the namespace where
// AppBootsrapper finds it. Each goes when its module's real page and Form come in.
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Forms
{
    public class SurveyForm : ViewModelBase { }
    public class DataCollectionForm : ViewModelBase { }
    public class DataCollectionMainForm : ViewModelBase { }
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
}

namespace pelriTia.MobileApp.Forms.UserModules.Registration
{
    public class RegistrationForm : ViewModelBase { }
    public class UpdateFamilyDetailsForm : ViewModelBase { }
    public class AddNewChildForm : ViewModelBase { }
    public class KGInformationForm : ViewModelBase { }
}

namespace pelriTia.MobileApp.Views
{
    public class SurveyPage { }
    public class DataCollectionPage { }
    public class DataCollectionMainPage { }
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
}

namespace pelriTia.MobileApp.Views.UserModules.Registration
{
    public class RegistrationPage { }
    public class UpdateFamilyDetailsPage { }
    public class AddNewChildPage { }
    public class KGInformationPage { }
}


// Namespaces that AppBootsrapper imports and that hold nothing in the build yet.
namespace pelriTia.MobileApp.Forms.UserModules.Attendance { }
namespace pelriTia.MobileApp.Forms.UserModules.CampusKey { }
namespace pelriTia.MobileApp.Forms.UserModules.FinancialStatus { }
namespace pelriTia.MobileApp.Views.UserModules { }
namespace pelriTia.MobileApp.Views.UserModules.CampusKey { }
