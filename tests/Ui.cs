using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Obsalin;
using Obsalin.Shared;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Plays the host: one thread with a WinForms message loop; the plug-ins it opens are closed at the end.</summary>
    internal sealed class Ui
    {
        private readonly List<Form> opened = new();

        static Ui()
        {
            var site = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/site");
            Environment.SetEnvironmentVariable("BGNEKRETNINE_SITE", Path.GetFullPath(site));
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (var test in work.GetConsumingEnumerable()) test();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        // Mono's WinForms posts every await's continuation to the first thread that used it, so all tests share one.
        private static readonly BlockingCollection<Action> work = new();

        public static void Run(Action<Ui> body)
        {
            Exception error = null;
            using var done = new ManualResetEventSlim();
            work.Add(() =>
            {
                var ui = new Ui();
                Application.ThreadException += (s, e) => error ??= e.Exception;
                // A dialog no test expects (the browser gone, say) would block the test for good: close it and fail.
                var deadline = DateTime.Now.AddMinutes(2);
                using var watchdog = new System.Windows.Forms.Timer { Interval = 1000, Enabled = true };
                watchdog.Tick += (s, e) =>
                {
                    if (DateTime.Now < deadline) return;
                    foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        error ??= new TimeoutException("dialog left open: " + dialog.Text);
                        dialog.Close();
                    }
                };
                try { body(ui); }
                catch (Exception ex) { error ??= ex; }
                finally
                {
                    foreach (var form in ui.opened) form.Dispose();
                    done.Set();
                }
            });
            done.Wait();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static Account NewAccount() => new() { Code = "t" + Guid.NewGuid().ToString("N").Substring(0, 8), Id = 1 };

        /// <summary>The plug-in created, its template shown and started, as the host does.</summary>
        public AppPlugin Start(Account account, HostMenu host)
        {
            var plugin = new AppPlugin(account, host);
            opened.Add(plugin.PluginForm());
            plugin.PluginForm().Show();
            plugin.Start();
            return plugin;
        }

        /// <summary>A started plug-in whose account has one list, with no waits between pages.</summary>
        public FrmBgnekretnineNet Started()
        {
            var account = NewAccount();
            var host = new HostMenu();
            host.AddList(account, "Leads");
            var form = Start(account, host).FrmPlugin;
            form.Session.Cfg.IntervalListMin = 0;
            form.Session.Cfg.IntervalListMax = 0;
            return form;
        }

        public static void Until(Func<bool> done, int seconds = 60)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end) throw new TimeoutException("condition not met in " + seconds + " s");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static void Pump(int milliseconds)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            Until(() => DateTime.Now > end);
        }

        /// <summary>Once a form that matches opens (a modal dialog, say), act on it.</summary>
        public static void When(Func<Form, bool> match, Action<Form> act)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null) return;
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        public static Control Find(Form form, string name) => form.Controls.Find(name, true).Single();
    }
}
