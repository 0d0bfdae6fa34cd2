/*
 * Tests the bus view for the default parent's first child. The answer gives only pick-up fields,
 * so no drop-off section is expected, and tracking the bus opens the pick-up history.
 */
using System.Linq;
using pelriTia.MobileApp.Forms;
using Xunit;

namespace pelriTia.MobileApp.Tests
{
    public class BusTrackingTests : AppTest
    {
        [Fact]
        public void TheChildsBusesShowAndTrackingOneOpensItsPickUps()
        {
            Answer("api/Transport/BusTracking", @"[ { ""when"": { ""studentId"": ""101"" }, ""answer"": { ""PickupDate"": ""14 Dec 2026"",
                ""PickUpBusNumber"": ""Bus 12"", ""PickUpBusDriverName"": ""Yusuf Karimi"", ""PickUpBusDriverTelephone"": ""+971 50 111"" } } ]");
            // Answered only for the first child's pick-up trips; the detail form's request is
            // expected to ask for that trip type.
            Answer("api/Transport/BusAttendance", @"[ { ""when"": { ""studentId"": ""101"", ""tripType"": ""PickUp"" }, ""answer"": [
                { ""PickUpDate"": ""14 Dec 2026"", ""PickUpTime"": ""07:05"" }, { ""PickUpDate"": ""13 Dec 2026"", ""PickUpTime"": ""07:02"" } ] } ]");
            LogIn();
            WaitFor<HomeForm>();
            Do("tap Menu");
            Do("tap Bus Tracking");
            WaitFor<BusTrackingForm>();
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("Bus Number Bus 12")), Phone.Screen);
            Assert.Contains("Driver Yusuf Karimi", Phone.Screen);
            Assert.DoesNotContain("From School", Phone.Screen);

            Do("tap Track your bus");
            WaitFor<BusTrackingDetailForm>();
            // Waiting for the older of the two pick-ups shows that the whole list has been drawn.
            Assert.True(Phone.WaitUntil(() => Phone.Screen.Contains("- 13 Dec 2026 | 07:02")), Phone.Screen);
            Assert.Equal("PickUp", Requests("api/Transport/BusAttendance").Single().Query["tripType"]);
        }
    }
}
