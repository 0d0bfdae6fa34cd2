// Stand-in for using the phone by hand: prints the screen whenever it changes and reads the
// user's commands from standard input (see Program.cs for the app it runs).
using System;
using System.IO;
using System.Threading;
using Xamarin.Forms;

namespace PhoneHost
{
    /// <summary>The console phone: arguments, screen printing, and the command loop on stdin.</summary>
    public static class PhoneConsoleApp
    {
        /// <summary>
        /// `--api URL` sets PELRITIA_API_URL for the app, `--pick PATH` the file a picker gives. Starts the phone with createApp,
        /// prints the screen, then runs each stdin line as a command until EOF or quit.
        /// </summary>
        public static int Run(string[] args, Func<Application> createApp)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--api" && i + 1 < args.Length)
                {
                    Environment.SetEnvironmentVariable("PELRITIA_API_URL", args[++i]);
                }
                else if (args[i].StartsWith("--api=", StringComparison.Ordinal))
                {
                    Environment.SetEnvironmentVariable("PELRITIA_API_URL", args[i].Substring("--api=".Length));
                }
                else if (args[i] == "--pick" && i + 1 < args.Length)
                {
                    // The file that picking a photo or file gives (the Plugin.Media stand-in reads it).
                    Environment.SetEnvironmentVariable("PLUGIN_MEDIA_PICK", Path.GetFullPath(args[++i]));
                }
            }

            Phone phone;
            try
            {
                phone = Phone.Start(createApp);
            }
            catch (Exception ex)
            {
                PhonePlatform.ReportError(ex);
                return 1;
            }

            var printer = new ScreenPrinter();
            printer.Print(SafeScreen(phone), force: true);

            var watcher = new Thread(() =>
            {
                while (!phone.IsStopped)
                {
                    Thread.Sleep(150);
                    if (phone.IsStopped)
                    {
                        break;
                    }

                    string screen = SafeScreen(phone);
                    if (screen != null)
                    {
                        printer.Print(screen, force: false);
                    }
                }

                if (PhonePlatform.QuitRequested)
                {
                    // The app quit (Application.Quit) while stdin may still be open.
                    Environment.Exit(0);
                }
            }) { IsBackground = true, Name = "screen watcher" };
            watcher.Start();

            bool echo = Console.IsInputRedirected;
            string line;
            while (!phone.IsStopped && (line = Console.In.ReadLine()) != null)
            {
                string command = line.Trim();
                if (command.Length == 0)
                {
                    continue;
                }

                if (echo)
                {
                    PhoneConsole.WriteLine("> " + command);
                }

                string verb = command.Split(' ')[0].ToLowerInvariant();
                if (verb == "quit" || verb == "exit")
                {
                    break;
                }

                if (phone.IsStopped)
                {
                    break;
                }

                try
                {
                    phone.Execute(command);
                    if (phone.LastMessage != null)
                    {
                        PhoneConsole.WriteLine("?? " + phone.LastMessage);
                    }

                    printer.Print(SafeScreen(phone), force: verb == "show");
                }
                catch (Exception ex)
                {
                    PhonePlatform.ReportError(ex);
                }
            }

            phone.Stop();
            return 0;
        }

        static string SafeScreen(Phone phone)
        {
            try
            {
                return phone.IsStopped ? null : phone.Screen;
            }
            catch (Exception ex)
            {
                return "!! screen could not be read: " + ex.GetType().Name + ": " + ex.Message;
            }
        }

        /// <summary>Prints a screen as a block and an empty line, never the same screen twice in a row.</summary>
        sealed class ScreenPrinter
        {
            string last;

            public void Print(string screen, bool force)
            {
                if (screen == null)
                {
                    return;
                }

                lock (PhoneConsole.Lock)
                {
                    if (!force && screen == last)
                    {
                        return;
                    }

                    last = screen;
                    Console.Out.Write(screen + "\n\n");
                    Console.Out.Flush();
                }
            }
        }
    }
}
