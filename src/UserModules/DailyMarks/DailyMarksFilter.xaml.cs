/*
 * Code-behind for a XAML content page whose constructor only loads its markup.
 */
using pelriTia.MobileApp.Forms;

namespace pelriTia.MobileApp.Views.UserModules.DailyMarks;

public partial class DailyMarksFilter : ContentPage
{
	public DailyMarksFilter()
	{
		InitializeComponent();
	}
}
