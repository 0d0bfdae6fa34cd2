using System.Globalization;
using Xamarin.Forms;

namespace pelriTia.MobileApp.Forms
{
    /// <summary>Helpers that pages share (ViewModelBase._commonMethods).</summary>
    public class CommonMethods
    {
        /// <summary>Right to left for a right-to-left language of the user's culture, else left to right.</summary>
        public FlowDirection FlowDirection()
        {
            return CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft ? Xamarin.Forms.FlowDirection.RightToLeft : Xamarin.Forms.FlowDirection.LeftToRight;
        }
    }
}
