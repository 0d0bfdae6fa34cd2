using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ReactiveUI;
using ReactiveUI.XamForms;
using System.Reactive.Subjects;
using Plugin.InputKit.Shared.Controls;
using System.Linq.Expressions;
using pelriTia.Common.Framework.Constants;
using pelriTia.MobileApp.ViewModels;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Models;
using Akavache;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FFImageLoading;

namespace pelriTia.MobileApp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeacherAppointment : ContentPageBase<TeacherAppointmentForm>
    {
    }
}
