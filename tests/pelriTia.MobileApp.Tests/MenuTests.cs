/*
 * Checks the side menu after login: its module and child entries, opening a module, switching the
 * selected child, and logging out. Router depth, read through Phone.Run, shows whether pages stack
 * or replace each other.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using pelriTia.MobileApp.Helpers;
using ReactiveUI;
using Splat;
using Xamarin.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class MenuTests : AppTest
    {
        public MenuTests()
        {
            LogIn();
            WaitFor<HomeForm>();
        }

        [Fact]
        public void TheSideMenuListsTheModulesAndChildrenAndOpensAModule()
        {
            var menu = Do("tap Menu");
            Assert.Contains("- Settings", menu);
            Assert.Contains("- Contact Us", menu);
            Assert.Contains("- Omar Ahmed", menu);

            Do("tap Settings");
            WaitFor<SettingsForm>();
            var form = (SettingsForm)CurrentForm;
            // The opened page takes its title from the module and keeps the menu available.
            Assert.Equal("Settings", form.PageTitle);
            Assert.True(form.MenuVisible);

            // The same module again from its page does not stack a second copy.
            Do("tap Menu");
            Do("tap Settings");
            // A depth of 2 is home plus one Settings page.
            Assert.Equal(2, Phone.Run(() => CurrentRouterDepth));
        }

        [Fact]
        public void ChoosingAnotherChildMakesItTheSelectedStudent()
        {
            Do("tap Menu");
            // Tapping the second child's name makes student 102 selected and redraws home with
            // only that child's name.
            var home = Do("tap Omar Ahmed");
            Assert.Equal("102", Phone.Run(() => AppSettings.Current.SelectedStudent.ItemId));
            Assert.Contains("Omar Ahmed", home);
            Assert.DoesNotContain("Sara Ahmed", home);
        }

        [Fact]
        public void LogoutLeavesTheLoginPageAloneWithNothingStored()
        {
            Do("tap More");
            Do("tap Logout");
            WaitFor<LoginForm>();

            Assert.Equal(1, Phone.Run(() => CurrentRouterDepth));
            // Logout sends the token that the login answer returned.
            Assert.Equal("tok-1", Requests("api/Account/Logout").Single().Query["token"]);
            Assert.False(Phone.Run(() => (bool)Application.Current.Properties["IsLogin"]));
            // The password is emptied rather than removed, so it reads back as an empty string,
            // unlike the null left by a refused login.
            Assert.Equal(string.Empty, ICCacheManager.GetSecureObject("pelritia_pwd").Result);
            Assert.Null(Phone.Run(() => AppSettings.Current.UserLoginName));

            // Nothing is left to log in with at the next start.
            StartApp();
            WaitFor<LoginForm>();
            // The single login request is the one from before logout, so the fresh start sent
            // none.
            Assert.Single(Requests("api/Account/Login"));
        }
    }
}
