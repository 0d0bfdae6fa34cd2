/*
 * Checks the settings page and the pages reached from it: the version line, the push switch,
 * clearing the cache, portal web pages, changing the password and the contact address. The
 * constructor logs in and opens Settings through the menu, and xUnit builds a new instance for
 * each test, so each test starts on a fresh Settings page. The password tests share a helper that
 * fills the three fields, and they check both the requests the portal received and what stays in
 * the secure store.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Forms.UserModules;
using pelriTia.MobileApp.Helpers;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class SettingsTests : AppTest
    {
        public SettingsTests()
        {
            LogIn();
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Settings");
            WaitFor<SettingsForm>();
        }

        [Fact]
        public void SettingsShowsTheVersionAndTurnsPushNotificationsOff()
        {
            Assert.Contains("- About | Version 1.0.0", Phone.Screen);
            Assert.Contains("switch: off", Do("tap switch"));
            Assert.False(Phone.Run(() => AppSettings.Current.IsPushNotificationEnable));
            // The switch state is saved both in the live settings and in the cached AppSettings
            // record.
            Assert.False((bool)ICCacheManager.GetObject<JObject>("AppSettings").Result["IsPushNotificationEnable"]);
        }

        [Fact]
        public void ClearCacheEmptiesTheCacheButKeepsTheCredentials()
        {
            Assert.NotNull(ICCacheManager.GetObject<JObject>("AppSettings").Result);
            Do("tap Clear Cache");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("The cache has been cleared.")));
            // Clearing removes the AppSettings record but keeps the secure password entry.
            Assert.Null(ICCacheManager.GetObject<JObject>("AppSettings").Result);
            Assert.Equal(ParentPassword, ICCacheManager.GetSecureObject("pelritia_pwd").Result);
        }

        [Fact]
        public void AnOptionOpensThePortalsPageInTheWebPage()
        {
            Do("tap Help Center");
            WaitFor<WebViewForm>();
            var screen = Phone.Screen;
            Assert.Contains("Help Center", screen);
            // The Help address is the portal URL from the environment variable with "Help"
            // appended directly.
            Assert.Contains("web: " + System.Environment.GetEnvironmentVariable(AppSettings.ApiUrlVariable) + "Help", screen);

            // A right swipe opens the menu over the web page; the first back closes it.
            Assert.Contains("== Menu ==", Do("swipe right"));
            Do("back");

            // Back goes to the page before, as HandleMenuSelectionOnBack does.
            Do("back");
            WaitFor<SettingsForm>();
        }

        void OpenChangePassword(string oldPassword, string newPassword, string confirmPassword)
        {
            Do("tap Change Password");
            WaitFor<ChangePasswordForm>();
            // Fields are found by their placeholder text.
            Do("type \"Old Password\" " + oldPassword);
            Do("type \"New Password\" " + newPassword);
            Do("type \"Confirm Password\" " + confirmPassword);
        }

        [Fact]
        public void MismatchedPasswordsAreRefusedWithoutARequest()
        {
            OpenChangePassword(ParentPassword, "abc12345", "abc12346");
            // The strength bar reacts while typing, before Save.
            Assert.Contains("PasswordStrengthBar: 60%", Phone.Screen);
            var screen = Do("tap Save");
            Assert.Contains("Password do not match", screen);
            // The mismatch is caught on the phone, so the portal never sees a request.
            Assert.Empty(Requests("api/Account/ChangePassword"));
            WaitFor<ChangePasswordForm>();
        }

        [Fact]
        public void ThePortalsSuccessLogsOutAndForgetsThePassword()
        {
            Answer("api/Account/ChangePassword", "[ { \"answer\": { \"Success\": true, \"Message\": \"Password Changed Successfully\" } } ]");
            OpenChangePassword(ParentPassword, "New#4567", "New#4567");
            Do("tap Save");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Password Changed Successfully")));
            Do("tap OK");
            WaitFor<LoginForm>();

            var request = Requests("api/Account/ChangePassword").Single();
            Assert.Equal(ParentEmail, request.Query["userName"]);
            // The new password goes only in the form body, encoded, so "#" becomes %23; the user
            // name goes in the query.
            Assert.False(request.Query.ContainsKey("newPassword"));
            Assert.Contains("newPassword=New%234567", request.Body);
            Assert.Single(Requests("api/Account/Logout"));
            // A successful change logs out and blanks the stored password, leaving the login page
            // alone with a router depth of 1.
            Assert.Equal(string.Empty, ICCacheManager.GetSecureObject("pelritia_pwd").Result);
            Assert.Equal(1, Phone.Run(() => CurrentRouterDepth));
        }

        [Fact]
        public void AnyOtherAnswerIsShownAndThePageStays()
        {
            Answer("api/Account/ChangePassword", "[ { \"answer\": { \"Success\": false, \"Message\": \"The old password is incorrect.\" } } ]");
            OpenChangePassword("wrong", "New#4567", "New#4567");
            Do("tap Save");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("The old password is incorrect.")));
            Do("tap OK");
            WaitFor<ChangePasswordForm>();
            // A refused change neither logs out nor touches the stored password.
            Assert.Empty(Requests("api/Account/Logout"));
            Assert.Equal(ParentPassword, ICCacheManager.GetSecureObject("pelritia_pwd").Result);
        }

        [Fact]
        public void ContactUsShowsTheAddressThePortalGives()
        {
            Answer("api/School/ContactUs", "[ { \"answer\": \"https://school.test/contact-us\" } ]");
            Do("tap Menu");
            Do("tap Contact Us");
            WaitFor<ContactUsForm>();
            // The page shows whatever address the portal answer holds.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("web: https://school.test/contact-us")), Phone.Screen);
        }
    }
}
