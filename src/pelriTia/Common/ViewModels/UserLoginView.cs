using System.Collections.Generic;
using pelriTia.Common.Helpers;
using pelriTia.Portal.ViewModels;

namespace pelriTia.Common.ViewModels
{
    /// <summary>
    /// The portal's answer to a login: who the user is, their children and menu, and the school's
    /// colours.
    /// </summary>
    public class UserLoginView : OperationDetails
    {
        public string Token { get; set; }
        public int UserRefId { get; set; }
        public string UserLoginName { get; set; }
        public bool IsParent { get; set; }
        public string SettingsMenuImageUrl { get; set; }
        public string ThemeColor { get; set; }
        public string BgColor { get; set; }
        public string OnlinePaymentCurrencyCode { get; set; }
        public List<StudentPickListItem> StudentList { get; set; }
        public List<ModuleStructureView> MenuStructureList { get; set; }
    }
}
