/*
 * Checks that launching the app reaches the login form, whose screen text shows the user name and
 * password fields and the log in button.
 */
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void TheAppStartsOnTheLoginPage()
        {
            WaitFor<LoginForm>();
            var screen = Phone.Screen;
            Assert.Contains("User name:", screen);
            Assert.Contains("Password:", screen);
            Assert.Contains("[ Log in ]", screen);
        }
    }
}
