using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VirtualHaunt.Tests
{
    /// <summary>
    /// Starts the program as Main does once registration has answered Yes, with the registry and
    /// the settings file in a folder of the test run's own, and runs steps on its message loop.
    /// </summary>
    static class App
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "vh-tests-" + Guid.NewGuid().ToString("N"));

        static App()
        {
            // Mono keeps the current user's registry under the HOME it started with; it moves here.
            typeof(Microsoft.Win32.Registry).Assembly.GetType("Microsoft.Win32.KeyHandler")
                .GetField("user_store", All).SetValue(null, Path.Combine(Home, "registry"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Home, "config"));
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }

        public static frmMain Start()
        {
            var f = new frmMain();
            f.Show();
            f.Init();
            return f;
        }

        /// <summary>
        /// Runs body on a thread of its own (the program's UI thread) and rethrows what it threw.
        /// </summary>
        public static void OnUiThread(Action body)
        {
            Exception error = null;
            var thread = new Thread(() => { try { body(); } catch (Exception ex) { error = ex; } });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            if (!thread.Join(60000)) throw new TimeoutException("the program's message loop did not end");
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Runs the form's message loop (as Application.Run in Main) and the steps on it, one a
        /// tick (a number waits that many ms), then closes the form. A step that opens a modal
        /// dialog goes through Modal, so that the next steps run inside the dialog's loop.
        /// </summary>
        public static void Run(Form form, params object[] steps)
        {
            Exception error = null;
            int next = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                timer.Interval = 200;
                try
                {
                    if (next < steps.Length)
                    {
                        object step = steps[next++];
                        if (step is int) timer.Interval = (int)step;
                        else ((Action)step)();
                        return;
                    }
                }
                catch (Exception ex) { error = ex; }
                timer.Stop();
                form.Close();
            };
            timer.Start();
            Application.Run(form);
            timer.Dispose();
            if (error != null) throw new Exception(error.Message, error);
        }

        public static Action Modal(Form owner, Action open) { return () => owner.BeginInvoke(open); }

        /// <summary>Clicks the button of that text in the open modal dialog (a MessageBox too).</summary>
        public static void Answer(string buttonText)
        {
            Form dialog = Application.OpenForms.Cast<Form>().Last(o => o.Modal);
            dialog.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == buttonText).PerformClick();
        }

        /// <summary>Clicks the middle of a menu item with the pointer, as a user does.</summary>
        public static void Click(ToolStripItem item)
        {
            var p = item.Owner.PointToScreen(new System.Drawing.Point(item.Bounds.X + item.Bounds.Width / 2, item.Bounds.Y + item.Bounds.Height / 2));
            Xdotool("mousemove " + p.X + " " + p.Y + " click 1");
        }

        /// <summary>Sends real pointer and key events through xdotool and waits for it.</summary>
        public static void Xdotool(string args) { System.Diagnostics.Process.Start("xdotool", args).WaitForExit(); }

        public static object Get(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, All);
                if (fi != null) return fi.GetValue(o);
                PropertyInfo pi = t.GetProperty(name, All);
                if (pi != null) return pi.GetValue(o, null);
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        public static T Get<T>(object o, string name) { return (T)Get(o, name); }

        public static void Set(object o, string name, object value)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, All);
                if (fi != null) { fi.SetValue(o, value); return; }
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                if (m != null)
                {
                    try { return m.Invoke(o, args); }
                    catch (TargetInvocationException ex) { throw ex.InnerException; }
                }
            }
            throw new MissingMethodException(o.GetType().Name, name);
        }
    }
}
