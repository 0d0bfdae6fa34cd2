using CommunityToolkit.Mvvm.ComponentModel;

namespace pelriTia.MobileApp.ViewModels.Common;
/// <summary>An item of CalendarDateViewModel's lists; nothing reads a member of it.</summary>
public partial class CalendarLegendListViewModel : ObservableObject
{
}
