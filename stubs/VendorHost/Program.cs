// Stand-in for the vendor's web host, for VirtualHaunt's error report and registration check.
// Listens on http://127.0.0.1:PORT/ (PORT from the command line). A post to /sendmail.php writes
// the mail it carries (MailEmail, MailSubject, MailMessage, decoded) to standard output; a post
// to /register.php is written there too and always refused.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace VendorHost
{
    static class Program
    {
        static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            listener.Start();
            Console.WriteLine("Vendor host stand-in on http://127.0.0.1:" + args[0] + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.ASCII)) body = reader.ReadToEnd();
                var form = HttpUtility.ParseQueryString(body);
                string answer;
                switch (context.Request.Url.AbsolutePath)
                {
                    case "/sendmail.php":
                        Console.WriteLine("MAIL to: " + form["MailEmail"]);
                        Console.WriteLine("Subject: " + form["MailSubject"]);
                        Console.WriteLine(form["MailMessage"]);
                        Console.WriteLine("-- end of mail --");
                        answer = "SENT";
                        break;
                    case "/register.php":
                        Console.WriteLine("REGISTRATION request for key '" + form["RegKey"] + "': refused");
                        answer = "NOT REGISTERED";
                        break;
                    default:
                        context.Response.StatusCode = 404;
                        answer = "Not found";
                        break;
                }
                byte[] data = Encoding.ASCII.GetBytes(answer);
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }
    }
}
