// Stand-in for an Android phone running the app: the UI loop, the screen (as text), the
// user's commands (tap, type, swipe, back) and the alerts Xamarin.Forms asks the platform to show.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using ReactiveUI;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    /// <summary>
    /// The phone. Start it with the app's constructor; then read Screen, run user commands with
    /// Execute, and run code on the UI thread with Run. One phone at a time per process.
    /// </summary>
    public sealed class Phone
    {
        const string AlertMessage = "Xamarin.SendAlert";
        const string ActionSheetMessage = "Xamarin.ShowActionSheet";
        const string PromptMessage = "Xamarin.SendPrompt";

        static Phone current;

        readonly UiLoop loop;
        readonly List<OpenAlert> openAlerts = new List<OpenAlert>();
        readonly List<(string Title, string Message)> alertsShown = new List<(string Title, string Message)>();
        readonly List<Exception> errors = new List<Exception>();
        List<Page> shownChain = new List<Page>();
        volatile bool stopped;
        volatile bool finished;

        Phone(UiLoop loop)
        {
            this.loop = loop;
        }

        /// <summary>The phone started last (null once it is stopped).</summary>
        public static Phone Current => current;

        /// <summary>The app created by Start.</summary>
        public Application App { get; private set; }

        /// <summary>Every alert, action sheet and prompt shown so far, oldest first.</summary>
        public IReadOnlyList<(string Title, string Message)> Alerts
        {
            get
            {
                lock (alertsShown)
                {
                    return alertsShown.ToArray();
                }
            }
        }

        /// <summary>Exceptions that escaped on the UI loop (they were printed as "!! ...").</summary>
        public IReadOnlyList<Exception> Errors
        {
            get
            {
                lock (errors)
                {
                    return errors.ToArray();
                }
            }
        }

        /// <summary>The "?? ..." message of the last command, or null when it went through.</summary>
        public string LastMessage { get; private set; }

        /// <summary>True once Stop ran or the app quit.</summary>
        public bool IsStopped => finished;

        /// <summary>The phone's UI loop.</summary>
        public UiLoop Loop => loop;

        /// <summary>
        /// Installs the platform, starts the UI loop and creates the app on it (its constructor
        /// sets MainPage), then starts it (Application.OnStart) like a phone does. Exceptions
        /// from createApp are thrown here.
        /// </summary>
        public static Phone Start(Func<Application> createApp)
        {
            if (createApp == null)
            {
                throw new ArgumentNullException(nameof(createApp));
            }

            current?.Stop();
            PhonePlatform.Install();
            var phone = new Phone(PhonePlatform.Loop);
            current = phone;
            phone.loop.AfterEach = phone.SyncShownPages;
            try
            {
                phone.Run(() =>
                {
                    phone.Subscribe();
                    Application app = createApp();
                    phone.App = app;
                    WebViewLoader.Attach(app);
                    if (Application.Current != app)
                    {
                        Application.Current = app;
                    }

                    app.SendStart();
                });
                phone.Run(() => { });
            }
            catch
            {
                phone.Stop();
                throw;
            }

            return phone;
        }

        /// <summary>Runs a on the UI thread and waits; its exception is rethrown here.</summary>
        public void Run(Action a)
        {
            loop.Run(a);
        }

        /// <summary>Runs f on the UI thread and returns its result; its exception is rethrown here.</summary>
        public T Run<T>(Func<T> f)
        {
            return loop.Run(f);
        }

        /// <summary>Checks condition on the UI thread every 25 ms until it is true (true) or the time is up (false).</summary>
        public bool WaitUntil(Func<bool> condition, int timeoutMs = 10000)
        {
            var clock = Stopwatch.StartNew();
            while (true)
            {
                if (Run(condition))
                {
                    return true;
                }

                if (clock.ElapsedMilliseconds >= timeoutMs || IsStopped)
                {
                    return false;
                }

                Thread.Sleep(25);
            }
        }

        /// <summary>Waits until the UI loop has been idle a moment (at most maxMs).</summary>
        public void WaitForIdle(int maxMs = 3000)
        {
            // Idle is also: no busy indicator on the screen (the app shows one while it waits for
            // the portal), as a user waits for it to go.
            var clock = Stopwatch.StartNew();
            do
            {
                loop.WaitForIdle(40, maxMs);
            }
            while (!stopped && clock.ElapsedMilliseconds < maxMs && Run(() => PopupNavigation.Instance.PopupStack.Any(p => p.GetType().Name == "ProcessingIndicatorPage")) && Sleep(20));
        }

        static bool Sleep(int ms)
        {
            Thread.Sleep(ms);
            return true;
        }

        /// <summary>The screen as text (computed on the UI thread).</summary>
        public string Screen => Run(Render);

        /// <summary>
        /// Runs one user command (tap, type, swipe, back, refresh, show; quit stops the phone) on the UI thread, waits briefly
        /// for the UI loop to go idle and returns the screen. When the command could not be done
        /// the result starts with a line "?? why" (also in LastMessage).
        /// </summary>
        public string Execute(string commandLine)
        {
            string verb = (commandLine ?? "").Trim().Split(' ')[0].ToLowerInvariant();
            if (verb == "quit" || verb == "exit")
            {
                LastMessage = null;
                Stop();
                return "";
            }

            string message = Run(() => Command(commandLine));
            LastMessage = message;
            WaitForIdle();
            string screen = stopped ? "" : Screen;
            return message == null ? screen : "?? " + message + "\n" + screen;
        }

        /// <summary>Closes popups and alerts, forgets the app, and stops the UI loop.</summary>
        public void Stop()
        {
            if (stopped)
            {
                return;
            }

            stopped = true;
            if (loop.IsRunning)
            {
                try
                {
                    loop.Run(() =>
                    {
                        MessagingCenter.Unsubscribe<Page, AlertArguments>(this, AlertMessage);
                        MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, ActionSheetMessage);
                        MessagingCenter.Unsubscribe<Page, PromptArguments>(this, PromptMessage);
                        if (PopupNavigation.Instance.PopupStack.Count > 0)
                        {
                            PopupNavigation.Instance.PopAllAsync(false);
                        }

                        foreach (OpenAlert alert in openAlerts.ToList())
                        {
                            alert.Cancel();
                        }

                        openAlerts.Clear();
                        Application.ClearCurrent();
                    }, 10000);
                }
                catch (Exception ex)
                {
                    PhoneConsole.WriteLine("!! " + ex.GetType().FullName + ": " + ex.Message);
                }
            }

            PhonePlatform.StopTimers();
            loop.AfterEach = null;
            loop.Stop();
            if (current == this)
            {
                current = null;
            }

            finished = true;
        }

        internal void RecordError(Exception ex)
        {
            lock (errors)
            {
                errors.Add(ex);
            }
        }

        internal void RequestQuit()
        {
            // Application.Quit: the phone stops once the running action is done.
            ThreadPool.QueueUserWorkItem(_ => Stop());
        }

        // ---------------- what is shown ----------------

        /// <summary>The page the user sees (ignoring alerts): top popup, else top modal, else the main page's current page.</summary>
        public Page TopPage()
        {
            IReadOnlyList<PopupPage> popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                return Leaf(popups[popups.Count - 1]);
            }

            Page main = Application.Current?.MainPage;
            if (main == null)
            {
                return null;
            }

            IReadOnlyList<Page> modals = main.Navigation.ModalStack;
            if (modals.Count > 0)
            {
                return Leaf(modals[modals.Count - 1]);
            }

            return Leaf(main);
        }

        /// <summary>The page a container shows (null for a page that is not a container).</summary>
        static Page Step(Page page)
        {
            switch (page)
            {
                case NavigationPage navigation:
                    return navigation.CurrentPage;
                case TabbedPage tabbed:
                    return tabbed.CurrentPage;
                case CarouselPage carousel:
                    return carousel.CurrentPage;
                case FlyoutPage flyout:
                    return flyout.IsPresented && flyout.Flyout != null ? flyout.Flyout : flyout.Detail;
                default:
                    return null;
            }
        }

        static Page Leaf(Page page)
        {
            List<Page> chain = Chain(page);
            return chain.Count == 0 ? page : chain[chain.Count - 1];
        }

        /// <summary>The pages from root down to the one shown (containers first).</summary>
        static List<Page> Chain(Page root)
        {
            var chain = new List<Page>();
            for (Page page = root; page != null && !chain.Contains(page); page = Step(page))
            {
                chain.Add(page);
            }

            return chain;
        }

        /// <summary>
        /// What a renderer would do: pages that are on screen get IsPlatformEnabled (so their
        /// DisplayAlert goes out), the shown page gets Appearing and the one it replaced
        /// Disappearing. Runs on the UI loop after each action.
        /// </summary>
        void SyncShownPages()
        {
            if (stopped)
            {
                return;
            }

            Application app = Application.Current;
            Page main = app?.MainPage;
            var newChain = new List<Page>();
            if (main != null)
            {
                EnablePlatform(main);
                IReadOnlyList<Page> modals = main.Navigation.ModalStack;
                foreach (Page modal in modals)
                {
                    EnablePlatform(modal);
                }

                newChain = Chain(modals.Count > 0 ? modals[modals.Count - 1] : main);
            }

            foreach (PopupPage popup in PopupNavigation.Instance.PopupStack)
            {
                EnablePlatform(popup);
            }

            List<Page> oldChain = shownChain;
            shownChain = newChain;
            for (int i = oldChain.Count - 1; i >= 0; i--)
            {
                if (!newChain.Contains(oldChain[i]))
                {
                    oldChain[i].SendDisappearing();
                }
            }

            foreach (Page page in newChain)
            {
                if (!oldChain.Contains(page))
                {
                    page.SendAppearing();
                }
            }
        }

        static void EnablePlatform(Page page)
        {
            if (!page.IsPlatformEnabled)
            {
                page.IsPlatformEnabled = true;
            }

            if (page is NavigationPage || page is MultiPage<Page> || page is TabbedPage || page is CarouselPage || page is FlyoutPage)
            {
                foreach (Element child in ((IElementController)page).LogicalChildren.ToList())
                {
                    if (child is Page inner)
                    {
                        EnablePlatform(inner);
                    }
                }
            }
        }

        /// <summary>The screen as text. Call on the UI thread (Screen does).</summary>
        public string Render()
        {
            var sb = new StringBuilder();
            OpenAlert alert = openAlerts.Count > 0 ? openAlerts[openAlerts.Count - 1] : null;
            if (alert != null)
            {
                sb.Append("== Alert ==\n");
                foreach (string line in alert.Lines())
                {
                    sb.Append(line).Append('\n');
                }

                return sb.ToString().TrimEnd('\n');
            }

            Page page = TopPage();
            if (page == null)
            {
                return "== (no page) ==";
            }

            sb.Append("== ").Append(ScreenReader.TitleOf(page)).Append(" ==");
            foreach (ShownItem item in ScreenReader.Read(page))
            {
                if (item.Line != null)
                {
                    sb.Append('\n').Append(item.Line);
                }
            }

            return sb.ToString();
        }

        // ---------------- commands ----------------

        /// <summary>Runs one command on the UI thread; returns null when done, else why not.</summary>
        string Command(string commandLine)
        {
            string line = (commandLine ?? "").Trim();
            if (line.Length == 0)
            {
                return null;
            }

            string verb = line.Split(' ')[0].ToLowerInvariant();
            string rest = line.Substring(verb.Length).Trim();
            switch (verb)
            {
                case "tap":
                    return rest.Length == 0 ? "tap what?" : Tap(Unquote(rest));
                case "type":
                    return Type(line.Substring(4).TrimStart());
                case "swipe":
                    return Swipe(rest.ToLowerInvariant());
                case "back":
                    return Back();
                case "refresh":
                    return Refresh();
                case "open":
                    return rest.Length == 0 ? "open what?" : Open(rest);
                case "show":
                case "quit":
                case "exit":
                    return null;
                default:
                    return "unknown command \"" + verb + "\" (tap <text> [#n], type <field> [#n] <text>, swipe left|right, back, refresh, open <FormName>, show, quit)";
            }
        }

        static string Unquote(string text)
        {
            text = text.Trim();
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
            {
                return text.Substring(1, text.Length - 2);
            }

            return text;
        }

        static bool Same(string a, string b)
        {
            return a != null && string.Equals(a.Trim(), b, StringComparison.OrdinalIgnoreCase);
        }

        static bool Contains(string a, string b)
        {
            return a != null && b.Length > 0 && a.IndexOf(b, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>All items in render order, a row's inner items just before the row.</summary>
        static IEnumerable<ShownItem> Flatten(List<ShownItem> items)
        {
            foreach (ShownItem item in items)
            {
                if (item.Inner != null)
                {
                    foreach (ShownItem inner in Flatten(item.Inner))
                    {
                        yield return inner;
                    }
                }

                yield return item;
            }
        }

        /// <summary>
        /// The items that match exactly, else those that contain the text, in screen order; a row
        /// counts only when none of its own items matches (`#2` is then the second button, not a row).
        /// </summary>
        static List<ShownItem> Matches(List<ShownItem> all, Func<ShownItem, bool> same, Func<ShownItem, bool> contains)
        {
            List<ShownItem> found = all.Where(i => same(i) && (i.Inner == null || !Flatten(i.Inner).Any(same))).ToList();
            return found.Count > 0 ? found : all.Where(i => contains(i) && (i.Inner == null || !Flatten(i.Inner).Any(contains))).ToList();
        }

        /// <summary>Taps the item shown with that text; "text #n" taps the n-th of several (from 1).</summary>
        string Tap(string text)
        {
            string wanted = text.Trim();
            OpenAlert alert = openAlerts.Count > 0 ? openAlerts[openAlerts.Count - 1] : null;
            if (alert != null)
            {
                string answer = alert.Buttons.FirstOrDefault(b => Same(b, wanted)) ?? alert.Buttons.FirstOrDefault(b => Contains(b, wanted));
                if (answer == null)
                {
                    return "the alert has no button \"" + wanted + "\" (" + string.Join(", ", alert.Buttons) + ")";
                }

                openAlerts.Remove(alert);
                alert.Answer(answer);
                return null;
            }

            Page page = TopPage();
            if (page == null)
            {
                return "no page is shown";
            }

            int n = 1;
            int mark = wanted.LastIndexOf(" #", StringComparison.Ordinal);
            if (mark > 0 && int.TryParse(wanted.Substring(mark + 2), out n) && n > 0)
            {
                wanted = wanted.Substring(0, mark).TrimEnd();
            }
            else
            {
                n = 1;
            }

            List<ShownItem> all = Flatten(ScreenReader.Read(page)).ToList();
            List<ShownItem> matches = Matches(all, i => i.Tap != null && i.Texts.Any(t => Same(t, wanted)), i => i.Tap != null && i.Texts.Any(t => Contains(t, wanted)));
            ShownItem target = matches.ElementAtOrDefault(n - 1);
            if (matches.Count > 0 && target == null)
            {
                return "only " + matches.Count + " shown match \"" + wanted + "\"";
            }

            if (target == null)
            {
                bool shown = all.Any(i => i.Texts.Any(t => Same(t, wanted) || Contains(t, wanted)));
                return shown ? "\"" + wanted + "\" is shown but nothing there reacts to a tap" : "nothing shown matches \"" + wanted + "\"";
            }

            return target.Tap();
        }

        /// <summary>Types into the field of that name; "field #n text" types into the n-th of several (from 1).</summary>
        string Type(string args)
        {
            string field;
            string value;
            if (args.StartsWith("\"", StringComparison.Ordinal))
            {
                int close = args.IndexOf('"', 1);
                if (close < 0)
                {
                    return "missing closing quote in the field name";
                }

                field = args.Substring(1, close - 1);
                value = args.Substring(close + 1);
                if (value.StartsWith(" ", StringComparison.Ordinal))
                {
                    value = value.Substring(1);
                }
            }
            else
            {
                int space = args.IndexOf(' ');
                field = space < 0 ? args : args.Substring(0, space);
                value = space < 0 ? "" : args.Substring(space + 1);
            }

            if (field.Length == 0)
            {
                return "type into what? (type <field> <text>)";
            }

            OpenAlert alert = openAlerts.Count > 0 ? openAlerts[openAlerts.Count - 1] : null;
            if (alert != null)
            {
                if (alert.Prompt == null)
                {
                    return "an alert is open; it has no field";
                }

                alert.PromptText = value;
                return null;
            }

            Page page = TopPage();
            if (page == null)
            {
                return "no page is shown";
            }

            int nth = 1;
            string[] words = value.Split(' ', 2);
            if (words[0].StartsWith("#", StringComparison.Ordinal) && int.TryParse(words[0].Substring(1), out nth) && nth > 0)
            {
                value = words.Length > 1 ? words[1] : "";
            }
            else
            {
                nth = 1;
            }

            List<ShownItem> all = Flatten(ScreenReader.Read(page)).Where(i => i.Type != null).ToList();
            List<ShownItem> matches = Matches(all, i => i.FieldNames.Any(n => Same(n, field)), i => i.FieldNames.Any(n => Contains(n, field)));
            ShownItem target = matches.ElementAtOrDefault(nth - 1);
            if (matches.Count > 0 && target == null)
            {
                return "only " + matches.Count + " fields match \"" + field + "\"";
            }

            if (target == null)
            {
                string names = string.Join(", ", all.Select(i => i.FieldNames.FirstOrDefault()).Where(n => n != null));
                return "no field \"" + field + "\"" + (names.Length > 0 ? " (fields: " + names + ")" : " (no fields shown)");
            }

            return target.Type(value);
        }

        string Swipe(string direction)
        {
            SwipeDirection dir;
            switch (direction)
            {
                case "left":
                    dir = SwipeDirection.Left;
                    break;
                case "right":
                    dir = SwipeDirection.Right;
                    break;
                case "up":
                    dir = SwipeDirection.Up;
                    break;
                case "down":
                    dir = SwipeDirection.Down;
                    break;
                default:
                    return "swipe left or right?";
            }

            Page page = TopPage();
            if (page == null || openAlerts.Count > 0)
            {
                return "nothing to swipe";
            }

            var swipes = ScreenReader.Swipes(page, dir);
            if (swipes.Count == 0)
            {
                return "nothing on this page reacts to a swipe " + direction;
            }

            foreach ((View view, SwipeGestureRecognizer swipe) in swipes)
            {
                swipe.SendSwiped(view, dir);
            }

            return null;
        }

        /// <summary>Pull to refresh: the first shown RefreshView or pull-to-refresh ListView.</summary>
        string Refresh()
        {
            Page page = TopPage();
            if (page == null || openAlerts.Count > 0)
            {
                return "nothing to refresh";
            }

            foreach (ShownItem item in Flatten(ScreenReader.Read(page)))
            {
                switch (item.Element)
                {
                    case RefreshView refreshView when refreshView.IsEnabled:
                        refreshView.IsRefreshing = true;
                        return null;
                    case ListView listView when listView.IsPullToRefreshEnabled && listView.IsEnabled:
                        listView.BeginRefresh();
                        return null;
                }
            }

            return "nothing on this page can be pulled to refresh";
        }

        /// <summary>
        /// A deep link: navigates the app's router to a new instance of the registered Form of
        /// that name.
        /// </summary>
        string Open(string formName)
        {
            Type form = Application.Current?.GetType().Assembly.GetTypes().FirstOrDefault(type =>
                type.Name == formName && typeof(IRoutableViewModel).IsAssignableFrom(type) &&
                Locator.Current.GetService(typeof(IViewFor<>).MakeGenericType(type)) != null);
            if (form == null)
            {
                return "no registered Form named " + formName;
            }

            // Forms take an optional host screen: they are built with their parameters' defaults.
            var constructor = form.GetConstructors().First(c => c.GetParameters().All(p => p.IsOptional));
            var instance = (IRoutableViewModel)constructor.Invoke(constructor.GetParameters().Select(p => p.DefaultValue).ToArray());
            Locator.Current.GetService<IScreen>().Router.Navigate.Execute(instance).Subscribe();
            return null;
        }

        string Back()
        {
            if (openAlerts.Count > 0)
            {
                OpenAlert alert = openAlerts[openAlerts.Count - 1];
                openAlerts.Remove(alert);
                alert.Cancel();
                return null;
            }

            IReadOnlyList<PopupPage> popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                PopupPage popup = popups[popups.Count - 1];
                if (!popup.SendBackButtonPressed() && PopupNavigation.Instance.PopupStack.Contains(popup))
                {
                    PopupNavigation.Instance.RemovePageAsync(popup);
                }

                return null;
            }

            Page main = Application.Current?.MainPage;
            if (main == null)
            {
                return "no page is shown";
            }

            IReadOnlyList<Page> modals = main.Navigation.ModalStack;
            if (modals.Count > 0)
            {
                Page modal = modals[modals.Count - 1];
                if (!modal.SendBackButtonPressed())
                {
                    main.Navigation.PopModalAsync(false);
                }

                return null;
            }

            if (!main.SendBackButtonPressed())
            {
                return "back on the first page: a phone would leave the app here";
            }

            return null;
        }

        // ---------------- alerts ----------------

        void Subscribe()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, AlertMessage, (sender, args) =>
                Show(new OpenAlert(args.Title, args.Message)
                {
                    Accept = args.Accept,
                    CancelText = args.Cancel,
                    OnAnswer = text => args.SetResult(text != null && text == args.Accept && args.Accept != null),
                }));

            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, ActionSheetMessage, (sender, args) =>
                Show(new OpenAlert(args.Title, null)
                {
                    Options = (args.Buttons ?? Enumerable.Empty<string>()).Where(b => b != null).ToList(),
                    Destruction = args.Destruction,
                    CancelText = args.Cancel,
                    OnAnswer = text => args.SetResult(text),
                }));

            MessagingCenter.Subscribe<Page, PromptArguments>(this, PromptMessage, (sender, args) =>
                Show(new OpenAlert(args.Title, args.Message)
                {
                    Accept = args.Accept,
                    CancelText = args.Cancel,
                    Prompt = string.IsNullOrWhiteSpace(args.Placeholder) ? "answer" : args.Placeholder,
                    PromptText = args.InitialValue ?? "",
                    OnAnswer = null,
                    PromptArgs = args,
                }));
        }

        void Show(OpenAlert alert)
        {
            Action add = () =>
            {
                openAlerts.Add(alert);
                lock (alertsShown)
                {
                    alertsShown.Add((alert.Title, alert.Message));
                }
            };

            if (loop.IsOnLoopThread)
            {
                add();
            }
            else
            {
                loop.Post(add);
            }
        }

        sealed class OpenAlert
        {
            public OpenAlert(string title, string message)
            {
                Title = title;
                Message = message;
            }

            public string Title { get; }

            public string Message { get; }

            public string Accept;
            public string CancelText;
            public string Destruction;
            public List<string> Options;
            public string Prompt;
            public string PromptText;
            public PromptArguments PromptArgs;
            public Action<string> OnAnswer;

            public List<string> Buttons
            {
                get
                {
                    var buttons = new List<string>();
                    if (Destruction != null)
                    {
                        buttons.Add(Destruction);
                    }

                    if (Options != null)
                    {
                        buttons.AddRange(Options);
                    }

                    if (Accept != null)
                    {
                        buttons.Add(Accept);
                    }

                    if (CancelText != null)
                    {
                        buttons.Add(CancelText);
                    }

                    return buttons;
                }
            }

            public IEnumerable<string> Lines()
            {
                if (!string.IsNullOrWhiteSpace(Title))
                {
                    yield return Title;
                }

                if (!string.IsNullOrWhiteSpace(Message))
                {
                    yield return Message;
                }

                if (Prompt != null)
                {
                    yield return Prompt + ": " + (PromptText ?? "");
                }

                foreach (string button in Buttons)
                {
                    yield return "[ " + button + " ]";
                }
            }

            public void Answer(string button)
            {
                if (PromptArgs != null)
                {
                    PromptArgs.SetResult(button == Accept && Accept != null ? PromptText : null);
                    return;
                }

                OnAnswer?.Invoke(button);
            }

            public void Cancel()
            {
                if (PromptArgs != null)
                {
                    PromptArgs.SetResult(null);
                    return;
                }

                // An alert answers false, an action sheet its cancel text (or null).
                OnAnswer?.Invoke(Options != null ? CancelText : null);
            }
        }
    }
}
