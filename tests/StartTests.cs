/*
 * Checks what the splash screen does at start-up. Serve stands in for the update server: it
 * answers one HTTP request on a loopback listener and records its request line. The test points
 * the process-wide default web proxy at that listener, so the version check reaches it. With no
 * server the check fails and start-up goes on; a matching version lets it go on; a newer one asks
 * the user to get the new version, the test answers No, and the splash cancels. Each case also
 * checks what InitString is left holding.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace BeltaRa.MyTracker.Tests
{
    public class StartTests : Store
    {
        /// <summary>
        /// Written by Serve on a pool thread and read only after ShowSplash has returned.
        /// </summary>
        private string request;

        /// <summary>
        /// Answers one request, as the update server would, with the version given.
        /// </summary>
        private void Serve(TcpListener server, string version)
        {
            using (TcpClient client = server.AcceptTcpClient())
            using (StreamReader reader = new StreamReader(client.GetStream()))
            using (StreamWriter writer = new StreamWriter(client.GetStream()))
            {
                request = reader.ReadLine();
                // Skips the header lines up to the blank line that ends them.
                while (reader.ReadLine() != string.Empty)
                {
                }
                string body = "<Release><Version>" + version + "</Version></Release>";
                // Content-Length uses the body's character count, which matches its byte count
                // because the body is plain ASCII.
                writer.Write("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
            }
        }

        [Fact]
        public void WithNoInitStringTheStartGoesOn()
        {
            // Removes the InitString element from the config altogether, not just its value.
            SetConfig(System.Text.RegularExpressions.Regex.Replace(ReadConfig(), "<add key=\"InitString\"[^>]*>", string.Empty));
            using (Splash splash = new Splash())
            {
                splash.Show();
                Assert.Equal(DialogResult.OK, splash.ShowSplash());
            }
        }

        [Theory]
        [InlineData(null, DialogResult.OK, "Load.Execute")]
        [InlineData("1.0.0.0", DialogResult.OK, "Load.Execute")]
        [InlineData("2.0.0.0", DialogResult.Cancel, "Uninstall")]
        public void TheUpdateCheckThenTheInstallMail(string version, DialogResult result, string initString)
        {
            // The start-up reads and rewrites this value; the last assertion checks the result.
            SetSetting("InitString", "install");
            // Port 0 lets the system pick a free port, read back from LocalEndpoint.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            // The default proxy is process-wide, so it is saved here and restored in the finally
            // block.
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port);
            if (version == null)
            {
                // In the no-server case the listener is stopped, so the version check cannot
                // connect.
                server.Stop();
            }
            else
            {
                // Serve runs off the UI thread because ShowSplash runs on the UI thread and has to
                // be free to make the request.
                Task.Run(() => Serve(server, version), TestContext.Current.CancellationToken);
            }

            try
            {
                using (Splash splash = new Splash())
                using (Dialogs dialogs = new Dialogs("No"))
                {
                    splash.Show();
                    Assert.Equal(result, splash.ShowSplash());
                    // The out-of-date question must be shown exactly in the Cancel case.
                    Assert.Equal(result == DialogResult.Cancel, dialogs.Texts.Contains("This version is out-dated. Do you want to visit our website to get a new version?"));
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                server.Stop();
            }
            Assert.Equal(initString, Setting("InitString"));
            if (version != null)
            {
                // Sent through a proxy, the request line carries the full URI, so this checks the
                // address the version check asked for.
                Assert.Equal("GET http://www.updates.example/myT/Version.xml HTTP/1.1", request);
            }
        }
    }
}
