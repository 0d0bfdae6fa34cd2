/*
 * Base class for the app's end-to-end tests: each test instance gets an empty portal data folder,
 * empty phone storage, default login and logout answers and a freshly started app. The portal
 * server, its request log, the environment variables and the Splat locator are process-wide, so
 * the server is started on the first construction and reused, and the assembly attribute below
 * turns off parallel runs so tests cannot overwrite each other's answers. Derived classes write
 * more answers with Answer or ServeFile, drive the phone through Do and LogIn, wait with WaitFor,
 * and check what the app sent through Requests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using pelriTia.MobileApp;
using pelriTia.MobileApp.Forms;
using PhoneHost;
using PortalApi;
using ReactiveUI;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pelriTia.MobileApp.Tests
{
    /// <summary>
    /// Each test: a portal stand-in answering from a data folder the test writes, a phone with
    /// nothing stored, and the app started on it as a phone starts it.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        /// <summary>
        /// The process id in the folder name keeps two test processes on one machine from deleting
        /// each other's data.
        /// </summary>
        static readonly string Root = Path.Combine(Path.GetTempPath(), "pelritia-tests-" + Environment.ProcessId);
        static readonly string DataFolder = Path.Combine(Root, "portal");
        /// <summary>
        /// Shared by every test instance in the process; Dispose stops only the phone, so the
        /// server outlives each test and later tests reuse its address.
        /// </summary>
        static WebApplication _server;

        public const string ParentEmail = "parent@school.test";
        public const string ParentPassword = "Parent#123";

        protected Phone Phone { get; private set; }

        protected AppTest()
        {
            if (_server == null)
            {
                // Port 0 lets the system pick a free port; the address actually bound is read back
                // with PortalServer.Address and handed to the app through its API URL variable.
                _server = PortalServer.Start("http://127.0.0.1:0", DataFolder, TextWriter.Null);
                Environment.SetEnvironmentVariable(AppSettings.ApiUrlVariable, PortalServer.Address(_server) + "/");
                // Akavache keeps its caches under the user's local data folder.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "phone"));
            }
            // Deleting the root clears both the portal's answers and the phone's caches kept under
            // the phone folder, so nothing stored by an earlier test survives; the data folder is
            // then recreated because Answer writes into it straight away.
            if (Directory.Exists(Root))
                Directory.Delete(Root, true);
            Directory.CreateDirectory(DataFolder);
            // Cleared so request counts and Single() checks in a test see only that test's
            // traffic.
            PortalServer.ClearRequests();
            AppSettings.Current = new AppSettings();
            App.RefreshedToken = string.Empty;
            PhonePlatform.Install();
            // Saving an empty property dictionary through the platform's deserializer leaves the
            // app with no stored properties; Wait blocks until that is written, so the app started
            // below cannot read older values.
            Xamarin.Forms.DependencyService.Get<IDeserializer>().SerializePropertiesAsync(new Dictionary<string, object>()).Wait();
            // The first case matches only the default parent's exact user name and password and
            // returns a successful parent login with two children and the full menu; other
            // credentials match only the second case, which has no condition and returns the
            // refusal message. Tests that need another user rewrite this route before calling
            // LogIn.
            Answer("api/Account/Login", @"[
              { ""when"": { ""userName"": """ + ParentEmail + @""", ""password"": """ + ParentPassword + @""" },
                ""answer"": { ""Success"": true, ""Token"": ""tok-1"", ""UserRefId"": 501, ""UserLoginName"": """ + ParentEmail + @""",
                  ""IsParent"": true, ""ThemeColor"": ""#2E7D32"", ""SettingsMenuImageUrl"": ""settings.png"",
                  ""StudentList"": [ { ""ItemId"": ""101"", ""ItemName"": ""Sara Ahmed"" }, { ""ItemId"": ""102"", ""ItemName"": ""Omar Ahmed"" } ],
                  ""MenuStructureList"": [ { ""ModuleCode"": ""Home"", ""ModuleName"": ""Home"" },
                                           { ""ModuleCode"": ""Settings"", ""ModuleName"": ""Settings"" },
                                           { ""ModuleCode"": ""ContactUs"", ""ModuleName"": ""Contact Us"" },
                                           { ""ModuleCode"": ""Complaints"", ""ModuleName"": ""Complaints"" },
                                           { ""ModuleCode"": ""eventsholidays"", ""ModuleName"": ""Events & Holidays"" },
                                           { ""ModuleCode"": ""TimeTable"", ""ModuleName"": ""Time Table"" },
                                           { ""ModuleCode"": ""Exams"", ""ModuleName"": ""Exams"" },
                                           { ""ModuleCode"": ""Communication"", ""ModuleName"": ""Communication"" },
                                           { ""ModuleCode"": ""MessageFromSchool"", ""ModuleName"": ""Message From School"" },
                                           { ""ModuleCode"": ""financialstatus"", ""ModuleName"": ""Financial Status"" },
                                           { ""ModuleCode"": ""reportcards"", ""ModuleName"": ""Report Cards"" },
                                           { ""ModuleCode"": ""cashlesscampus"", ""ModuleName"": ""Cashless Campus"" },
                                           { ""ModuleCode"": ""bustracking"", ""ModuleName"": ""Bus Tracking"" },
                                           { ""ModuleCode"": ""conduct"", ""ModuleName"": ""Conduct"" },
                                           { ""ModuleCode"": ""dailymarks"", ""ModuleName"": ""Daily Marks"" },
                                           { ""ModuleCode"": ""teacherappointment"", ""ModuleName"": ""Teacher Appointment"" },
                                           { ""ModuleCode"": ""familyappointment"", ""ModuleName"": ""Family Appointment"" },
                                           { ""ModuleCode"": ""attendance"", ""ModuleName"": ""Student Attendance"" } ] } },
              { ""answer"": { ""Success"": false, ""Message"": ""The user name or password is incorrect."" } } ]");
            Answer("api/Account/Logout", "[ { \"answer\": true } ]");
            StartApp();
        }

        /// <summary>Writes the cases the portal answers a route with.</summary>
        protected static void Answer(string route, string cases)
        {
            // Each route maps to a .json file under the data folder; writing it again replaces all
            // earlier cases, which tests use part way through to change an answer.
            var path = Path.Combine(DataFolder, route + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, cases);
        }

        /// <summary>Keeps a file in the portal's data folder, which it serves at that route.</summary>
        protected static void ServeFile(string route, string text)
        {
            var path = Path.Combine(DataFolder, route);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        protected static IReadOnlyList<RequestRecord> Requests(string route) =>
            PortalServer.Requests.Where(r => r.Path == route).ToList();

        /// <summary>Starts the app as a phone does (a second call is the next start).</summary>
        protected void StartApp()
        {
            Phone?.Stop();
            Phone = Phone.Start(() => new App());
        }

        protected IRoutableViewModel CurrentForm =>
            Phone.Run(() => Locator.Current.GetService<IScreen>().Router.GetCurrentViewModel());

        protected static int CurrentRouterDepth => Locator.Current.GetService<IScreen>().Router.NavigationStack.Count;

        protected void WaitFor<TForm>() =>
            Assert.True(Phone.WaitUntil(() => Locator.Current.GetService<IScreen>().Router.GetCurrentViewModel() is TForm),
                $"{typeof(TForm).Name} is not on top; the screen shows:\n{Phone.Screen}\nerrors: {string.Join("; ", Phone.Errors)}\nstack: {Phone.Run(() => string.Join(",", Locator.Current.GetService<IScreen>().Router.NavigationStack.Select(v => v.GetType().Name)))}\nrequests: {string.Join("; ", PortalServer.Requests.Select(r => r.Path))}");

        /// <summary>
        /// Fails the test right after the command if the phone reports a message for it, and
        /// returns the screen text so a test can assert on it inline.
        /// </summary>
        protected string Do(string command)
        {
            var screen = Phone.Execute(command);
            Assert.Null(Phone.LastMessage);
            return screen;
        }

        /// <summary>
        /// Only fills in the fields and taps; callers wait for the next form themselves.
        /// </summary>
        protected void LogIn(string email = ParentEmail, string password = ParentPassword)
        {
            Do("type \"User name\" " + email);
            Do("type Password " + password);
            Do("tap Log in");
        }

        public void Dispose()
        {
            Phone?.Stop();
        }
    }
}
