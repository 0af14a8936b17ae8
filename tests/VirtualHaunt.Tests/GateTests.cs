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
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void RegistrationRefusedOrUnreachableDoesNotAnswerYesAndExitAnswersNo()
        {
            int port = FreePort();
            var host = new HttpListener();
            host.Prefixes.Add("http://127.0.0.1:" + port + "/");
            host.Start();
            string posted = null;
            Task.Run(() =>
            {
                HttpListenerContext c = host.GetContext();
                using (var r = new StreamReader(c.Request.InputStream)) posted = r.ReadToEnd();
                byte[] answer = System.Text.Encoding.ASCII.GetBytes("NOT REGISTERED");
                c.Response.OutputStream.Write(answer, 0, answer.Length);
                c.Response.Close();
            });
            App.OnUiThread(() =>
            {
                Properties.Settings.Default["RegistrationUrl"] = "http://127.0.0.1:" + port + "/register.php";
                var reg = new frmReg();
                DialogResult afterRefusal = DialogResult.None, afterUnreachable = DialogResult.None;
                bool open = false;
                Action register = () => ((Button)App.Get(reg, "btnRegister")).PerformClick();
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
                Assert.Equal("RegKey=KEY-1", posted);
                Assert.NotEqual(DialogResult.Yes, afterRefusal);
                Assert.NotEqual(DialogResult.Yes, afterUnreachable);
                Assert.True(open);
                Assert.Equal(DialogResult.No, reg.DialogResult);
            });
        }

        [Fact]
        public void SendEmailPostsTheReportToTheMailScript()
        {
            int port = FreePort();
            var host = new HttpListener();
            host.Prefixes.Add("http://127.0.0.1:" + port + "/");
            host.Start();
            Task<string> posted = Task.Run(() =>
            {
                HttpListenerContext c = host.GetContext();
                string body, path = c.Request.Url.AbsolutePath, type = c.Request.ContentType;
                using (var r = new StreamReader(c.Request.InputStream)) body = r.ReadToEnd();
                c.Response.Close();
                return c.Request.HttpMethod + " " + path + " " + type + " " + body;
            });
            Properties.Settings.Default["MailUrl"] = "http://127.0.0.1:" + port + "/sendmail.php";
            new clsFunctions().SendEmail("support@vendor.example", "Error Report", "Message: boom");
            Assert.Equal("POST /sendmail.php application/x-www-form-urlencoded MailEmail=support@vendor.example&MailSubject=Error Report&MailMessage=Message: boom", posted.Result);
            host.Stop();
        }
    }
}
