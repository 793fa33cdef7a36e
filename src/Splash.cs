/*
 * Shows a start-up splash window that decides whether the main form opens. ShowSplash first runs
 * the version check in ReadXml. That check compares the running product version with one read from
 * a web page, and when the copy is outdated, or the saved InitString setting already says
 * uninstall, it asks the user to get a new version and returns false. Only when the check passes
 * does it call SendMail, which sends a one-time mail about this machine while InitString is
 * install and then rewrites the setting. The progress bar moves in fixed steps while the calling
 * thread sleeps between stages.
 */
using System;
using System.Windows.Forms;
using BeltaRa.MyTracker.Properties;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Net;
using System.Text.RegularExpressions;
using System.Net.Mail;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace BeltaRa.MyTracker
{
    public partial class Splash : Form
    {
        public Splash()
        {
            InitializeComponent();
            progress.Value = 5;
        }
        /// <summary>
        /// This method checks for updates. Sends a unique for initial install
        /// Shows Splash Window.
        /// </summary>
        /// <returns>DialogResult :  Cancel to not show main form</returns>
        public DialogResult ShowSplash()
        {
            DialogResult ret;
            // On the successful path, the sleeps block the calling thread for about three and a
            // half seconds in total, pacing the progress bar.
            Thread.Sleep(1000);
            if (ReadXml())
            {
                progress.Value = 50;
                Thread.Sleep(2000);
                SendMail();
                progress.Value = 100;
                Thread.Sleep(500);
                ret = DialogResult.OK;
            }
            else
            {
                // Cancel tells the caller not to open the main form.
                ret = DialogResult.Cancel;
            }
            return ret;
        }
        private bool ReadXml()
        {
            try
            {

                // If InitString is missing, Trim throws, and the catch below turns that into a
                // passed check.
                string initString = ConfigurationManager.AppSettings["InitString"].Trim().ToLower();
                bool useLatest = false;
                // Once the user has declined an update, the setting reads Uninstall, so later
                // starts skip the network check and go straight to the prompt.
                if (initString != "uninstall")
                {
                    progress.Value = 5;
                    Uri uri = new Uri(@"http://www.updates.example/myT/Version.xml");
                    progress.Value = 10;
                    WebRequest req = WebRequest.Create(uri);
                    WebResponse res = req.GetResponse();
                    progress.Value = 30;
                    Stream strm = res.GetResponseStream();
                    TextReader rdr = new StreamReader(strm);
                    string content = rdr.ReadToEnd();
                    rdr.Close();
                    res.Close();
                    Regex reg = new Regex("<Version>(?<ver>[0-9][.][0-9][.][0-9].[0-9])</Version>");
                    Match mat = reg.Match(content);
                    string newVersion = Application.ProductVersion;
                    if (mat.Success)
                    {
                        newVersion = mat.Groups["ver"].Value;
                    }
                    if (!newVersion.StartsWith(Application.ProductVersion))
                    {
                        useLatest = true;
                    }
                    else
                    {
                        useLatest = false;
                    }
                }
                else
                {
                    useLatest = true;
                }
                if (useLatest)
                {
                    progress.Value = 50;
                    DialogResult result = MessageBox.Show("This version is out-dated. Do you want to visit our website to get a new version?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    if (result == DialogResult.Yes)
                    {
                        System.Diagnostics.Process.Start("http://www.updates.example/myTracker");
                        // Either answer returns false, so an outdated copy never opens the main
                        // form. Declining also saves Uninstall, so the prompt repeats on every
                        // later start.
                        return false;
                    }
                    Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                    config.AppSettings.Settings["InitString"].Value = "Uninstall";
                    config.Save(ConfigurationSaveMode.Modified);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                progress.Value = 50;
                // Any failure, such as no network or a missing setting, is only logged, and the
                // check passes so the program still starts.
                CustomExceptionPolicy.HandleException(ex, "Log Only Policy");
                return true;
            }
            
        }
        /// <summary>
        /// Sends mail to me for initial install
        /// </summary>
        private void SendMail()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
            // The setting is read from the executable's configuration file, and a missing entry is
            // treated as empty.
            string initString = config.AppSettings.Settings["InitString"]?.Value ?? string.Empty;
            // Only the value install triggers the mail. Afterwards the setting is changed to
            // Load.Execute, so later starts skip this block.
            if (initString.ToLower().Trim() == "install")
            {
                string host = Dns.GetHostName();
                IPHostEntry myIPs = Dns.GetHostEntry(host);
                progress.Value = 70;
                string body = "myTracker Version:" + Application.ProductVersion + "\n" +
                                "Domain: " + Environment.UserDomainName + "\n" +
                                "OS: " + Environment.OSVersion + "\n";
                if (myIPs.AddressList.Length > 0)
                {
                    // Only the first address the host name resolves to is reported.
                    body += "IP: " + myIPs.AddressList[0].ToString();
                }

                SendMail("owner@mail.example", "owner.copy@mail.example", "myTracker: Installed", body, false, string.Empty);

                progress.Value = 90;
                // The setting is rewritten even if sending failed, because the overload below logs
                // errors instead of throwing them.
                config.AppSettings.Settings["InitString"].Value = "Load.Execute";
                config.Save(ConfigurationSaveMode.Modified);
            }
        }
        private void SendMail(string sTo, string sCC, string sSubject, string sBODY, bool IsBodyHTML, string sAttachment)
        {
            try
            {
                MailMessage MyMail = new MailMessage();

                MyMail.From = new MailAddress("sender@mail.example");

                MyMail.To.Add(sTo);

                // Empty strings mean no CC and no attachment. A non-empty attachment value is
                // opened as a file path.
                if (sCC != string.Empty)
                {
                    MyMail.CC.Add(sCC);
                }

                MyMail.IsBodyHtml = IsBodyHTML;

                MyMail.Body = sBODY;

                MyMail.Subject = sSubject;

                if (sAttachment != string.Empty)
                {
                    MyMail.Attachments.Add(new Attachment(sAttachment));
                }

                // Mail goes through a fixed SMTP host on port 25, with no credentials set in this
                // code.
                SmtpClient smtp = new SmtpClient("smtp.mail.example", 25);

                smtp.Send(MyMail);
                smtp.Dispose();
                MyMail.Dispose();
            }
            catch (Exception ex)
            {
                // Send failures are logged and not rethrown, so the caller carries on.
                CustomExceptionPolicy.HandleException(ex, "Log Only Policy");
                progress.Value = 80;
            }
        }
    }
}
