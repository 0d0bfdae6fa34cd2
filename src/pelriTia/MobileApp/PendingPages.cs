// Placeholders (see ../shared/DESIGN.md): one empty class for each page or Form that
// AppBootsrapper registers and whose real class is not in the build yet, in the namespace where
// AppBootsrapper finds it. Each goes when its module's real page and Form come in.
using pelriTia.MobileApp.Forms;


// Namespaces that AppBootsrapper imports and that hold nothing in the build yet.
namespace pelriTia.MobileApp.Forms.UserModules.Attendance { }
namespace pelriTia.MobileApp.Forms.UserModules.CampusKey { }
namespace pelriTia.MobileApp.Forms.UserModules.FinancialStatus { }
namespace pelriTia.MobileApp.Views.UserModules { }
namespace pelriTia.MobileApp.Views.UserModules.CampusKey { }
