/*
 * Checks that a portal address with nothing listening raises an alert and then a No Internet
 * Connection message. Once both are dismissed, the user stays on the login form with the message
 * gone.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class NetworkAlertTests : AppTest
    {
        [Fact]
        public void APortalThatCannotBeReachedShowsNoInternetConnection()
        {
            // Binding port 0 takes a free loopback port from the system, and stopping the listener
            // leaves that port closed, so requests to it are refused.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            AppSettings.Current.ApiUrl = $"http://{IPAddress.Loopback}:{((IPEndPoint)closed.LocalEndpoint).Port}/";
            closed.Stop();

            LogIn();
            Assert.True(Phone.WaitUntil(() => Phone.Alerts.Any()));
            Do("tap OK");
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("No Internet Connection")), Phone.Screen);
            Do("tap OK");
            WaitFor<LoginForm>();
            Assert.DoesNotContain("No Internet Connection", Phone.Screen);
        }
    }
}
