/*
 * Checks logging in. Good credentials bring the portal's settings into AppSettings.Current and
 * store the credentials, while a wrong password shows the portal's own message and stores nothing.
 * An empty field is refused before any request, and a fresh start logs in again from what was
 * stored. App state is read through Phone.Run, and the secure store through ICCacheManager.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;
using Xamarin.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class LoginTests : AppTest
    {
        [Fact]
        public void GoodCredentialsLandOnHomeWithTheSettingsFromThePortal()
        {
            LogIn();
            WaitFor<HomeForm>();

            var settings = Phone.Run(() => AppSettings.Current);
            Assert.Equal(ParentEmail, settings.UserLoginName);
            Assert.True(settings.IsParent);
            Assert.Equal(501, settings.UserRefId);
            Assert.Equal(new[] { "Sara Ahmed", "Omar Ahmed" }, settings.StudentList.Select(s => s.ItemName));
            Assert.Equal("101", settings.SelectedStudent.ItemId);
            // Only the first three module codes are compared, lowercased, so further modules may
            // follow in any case.
            Assert.Equal(new[] { "home", "settings", "contactus" }, settings.MenuStructureList.Select(m => m.ModuleCode.ToLower()).Take(3));
            Assert.Equal(Color.FromHex("#2E7D32"), settings.Settings.ThemeColor);
            Assert.Equal("tok-1", App.RefreshedToken);
            // A router depth of 1 means home replaced the login page instead of stacking on it.
            Assert.Equal(1, Phone.Run(() => CurrentRouterDepth));
            Assert.Contains("Sara Ahmed", Phone.Screen);

            Assert.True(Phone.Run(() => (bool)Application.Current.Properties["IsLogin"]));
            // These two secure keys hold the password and email that a later start reuses.
            Assert.Equal(ParentPassword, ICCacheManager.GetSecureObject("pelritia_pwd").Result);
            Assert.Equal(ParentEmail, ICCacheManager.GetSecureObject("pelritia_email").Result);
        }

        [Fact]
        public void AWrongPasswordShowsThePortalsMessageAndStaysOnLogin()
        {
            LogIn(password: "wrong");
            Assert.True(Phone.WaitUntil(() => Phone.Alerts.Any()));
            Assert.Equal("The user name or password is incorrect.", Phone.Alerts.Last().Message);
            Do("tap OK");
            WaitFor<LoginForm>();
            // A refused login leaves the password key unset, so it reads back as null.
            Assert.Null(ICCacheManager.GetSecureObject("pelritia_pwd").Result);
        }

        [Fact]
        public void AnEmptyFieldIsRefusedBeforeAnyRequest()
        {
            Do("type \"User name\" " + ParentEmail);
            Do("tap Log in");
            Assert.True(Phone.WaitUntil(() => Phone.Alerts.Any()));
            // No login request reached the portal, so the empty password was caught on the device.
            Assert.Empty(Requests("api/Account/Login"));
            WaitFor<LoginForm>();
        }

        [Fact]
        public void TheNextStartLogsInAgainWithWhatWasStored()
        {
            LogIn();
            WaitFor<HomeForm>();
            StartApp();
            WaitFor<HomeForm>();
            // The first request comes from LogIn. The second is made by the fresh start with
            // nothing typed, so it used the stored credentials.
            Assert.Equal(2, Requests("api/Account/Login").Count);
        }
    }
}
