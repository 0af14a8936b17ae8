/*
 * Checks the registration dialog and the error-report mailer against an HttpListener that the test
 * starts on a loopback port, with the program's URL settings pointed at it. In each test a
 * background task accepts one request, records what was posted and answers. Meanwhile the UI side
 * either drives frmReg through App.Run steps or calls SendEmail directly. The test then compares
 * the recorded request and the dialog's results.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace VirtualHaunt.Tests
{
    public class GateTests
    {
        /// <summary>A web host of the test's own on a free loopback port.</summary>
        static HttpListener Listen(out string url)
        {
            // Port 0 lets the system choose a free port. The TcpListener is stopped at once so
            // that HttpListener can take the same port through its prefix.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
            l.Stop();
            var host = new HttpListener();
            host.Prefixes.Add(url);
            host.Start();
            return host;
        }

        [Fact]
        public void RegistrationRefusedOrUnreachableDoesNotAnswerYesAndExitAnswersNo()
        {
            string url;
            HttpListener host = Listen(out url);
            string posted = null;
            Task.Run(() =>
            {
                // GetContext blocks until the first request, and only that one is served. The
                // first Register click gets the refusal, and a later click finds the host stopped.
                HttpListenerContext c = host.GetContext();
                using (var r = new StreamReader(c.Request.InputStream)) posted = r.ReadToEnd();
                byte[] answer = System.Text.Encoding.ASCII.GetBytes("NOT REGISTERED");
                c.Response.OutputStream.Write(answer, 0, answer.Length);
                c.Response.Close();
            });
            App.OnUiThread(() =>
            {
                // frmReg posts to this setting, so it must point at the listener before
                // btnRegister is clicked.
                Properties.Settings.Default["RegistrationUrl"] = url + "register.php";
                var reg = new frmReg();
                DialogResult afterRefusal = DialogResult.None, afterUnreachable = DialogResult.None;
                bool open = false;
                Action register = () => ((Button)App.Get(reg, "btnRegister")).PerformClick();
                // After the key is typed, each Register click goes through Modal so that the
                // following step answers the message box it opens. Stopping the host between the
                // two clicks makes the second attempt unreachable, and Exit ends the run.
                App.Run(reg,
                    (Action)(() => ((TextBox)App.Get(reg, "txtKey")).Text = "KEY-1"),
                    App.Modal(reg, register),
                    (Action)(() => App.Answer("OK")),
                    (Action)(() =>
                    {
                        afterRefusal = reg.DialogResult;
                        host.Stop();
                    }),
                    App.Modal(reg, register),
                    (Action)(() => App.Answer("OK")),
                    (Action)(() => { afterUnreachable = reg.DialogResult; open = reg.Visible; }),
                    (Action)(() => ((Button)App.Get(reg, "btnExit")).PerformClick()));
                // posted is assigned before the response is closed, so it is already set when the
                // dialog shows the refusal.
                Assert.Equal("RegKey=KEY-1", posted);
                Assert.NotEqual(DialogResult.Yes, afterRefusal);
                Assert.NotEqual(DialogResult.Yes, afterUnreachable);
                // The dialog stays open after both failures; only Exit gives it a result, and that
                // result is No.
                Assert.True(open);
                Assert.Equal(DialogResult.No, reg.DialogResult);
            });
        }

        [Fact]
        public void SendEmailPostsTheReportToTheMailScript()
        {
            string url;
            HttpListener host = Listen(out url);
            // Method, path, content type and body are joined into one string so that a single
            // assert checks them all.
            Task<string> posted = Task.Run(() =>
            {
                HttpListenerContext c = host.GetContext();
                string body, path = c.Request.Url.AbsolutePath, type = c.Request.ContentType;
                using (var r = new StreamReader(c.Request.InputStream)) body = r.ReadToEnd();
                c.Response.Close();
                return c.Request.HttpMethod + " " + path + " " + type + " " + body;
            });
            Properties.Settings.Default["MailUrl"] = url + "sendmail.php";
            // SendEmail is called on the test thread with no form shown. posted.Result waits until
            // the listener task has served the request.
            new clsFunctions().SendEmail("support@vendor.example", "Error Report", "Message: boom");
            // The expected body shows the three fields joined by & with their values unencoded:
            // spaces and the colon appear as typed.
            Assert.Equal("POST /sendmail.php application/x-www-form-urlencoded MailEmail=support@vendor.example&MailSubject=Error Report&MailMessage=Message: boom", posted.Result);
            host.Stop();
        }
    }
}
