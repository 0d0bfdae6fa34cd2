using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ReactiveUI;
using ReactiveUI.XamForms;
using System.Reactive.Subjects;
using System.Linq.Expressions;
using pelriTia.MobileApp.Forms;
using Akavache;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FFImageLoading;

namespace pelriTia.MobileApp.Views
{
    public partial class TeacherAppointment : ContentPageBase<TeacherAppointmentForm>
    {
    }
}
