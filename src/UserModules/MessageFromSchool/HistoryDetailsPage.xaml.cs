/*
 * Page whose base type is parameterized by HistoryDetailForm; it adds nothing beyond building its
 * XAML markup.
 */
using pelriTia.MobileApp.Forms.UserModules.MessageFromSchool;

namespace pelriTia.MobileApp.Views.UserModules.MessageFromSchool;

public partial class HistoryDetailsPage : ContentPageBase<HistoryDetailForm>
{
    public HistoryDetailsPage()
    {
        InitializeComponent();
    }
}
