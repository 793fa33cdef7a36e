/*
 * Gives each test a new local database and the program's settings as they were at the start. The
 * constructor builds the database by feeding the shipped schema script to the sqlite3 tool in a
 * new temporary folder, points the DataDirectory setting at that folder and writes the original
 * config text back. The helpers read single settings and rewrite the config file, then refresh
 * appSettings so the program sees the change. The config file and DataDirectory are shared by the
 * whole process, and the collection setting below makes all tests in the assembly run one at a
 * time.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly)]

namespace BeltaRa.MyTracker.Tests
{
    /// <summary>
    /// A new local store for each test, made from the schema as the build makes it, and the
    /// program's settings as App.config gives them.
    /// </summary>
    public abstract class Store : IDisposable
    {
        /// <summary>
        /// Read once, when the type is first used and before any test has changed the file.
        /// </summary>
        private static readonly string ConfigFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
        private static readonly string Config = File.ReadAllText(ConfigFile);

        /// <summary>
        /// A new GUID for each instance, so every test gets its own folder.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "myTracker-" + Guid.NewGuid().ToString("N"));
        protected readonly string User = Environment.UserName;

        protected Store()
        {
            Directory.CreateDirectory(Folder);
            // The sqlite3 tool must be found on the PATH.
            ProcessStartInfo sqlite = new ProcessStartInfo("sqlite3", "\"" + Path.Combine(Folder, "myTracker.data.sdf") + "\"");
            sqlite.UseShellExecute = false;
            sqlite.RedirectStandardInput = true;
            using (Process process = Process.Start(sqlite))
            {
                process.StandardInput.Write(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "myTracker.data.sql")));
                // Closing input is what lets sqlite3 reach the end of the script and exit; waiting
                // ensures the file is complete before the test uses it.
                process.StandardInput.Close();
                process.WaitForExit();
            }
            // The value that "|DataDirectory|" in a connection string resolves to.
            AppDomain.CurrentDomain.SetData("DataDirectory", Folder);
            // Undoes any config edits an earlier test made.
            SetConfig(Config);
        }

        protected static string ReadConfig()
        {
            return File.ReadAllText(ConfigFile);
        }

        protected static string Setting(string key)
        {
            // The file is opened anew on each call; for a key that is not present the indexer
            // returns null and reading Value throws.
            return System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None).AppSettings.Settings[key].Value;
        }

        protected static void SetConfig(string text)
        {
            File.WriteAllText(ConfigFile, text);
            // Without the refresh, ConfigurationManager.AppSettings would keep serving values it
            // had already cached.
            System.Configuration.ConfigurationManager.RefreshSection("appSettings");
        }

        protected static void SetSetting(string key, string value)
        {
            // Rewrites only an existing entry whose key attribute is followed directly by a value
            // attribute; when there is no such entry the text is written back unchanged.
            SetConfig(System.Text.RegularExpressions.Regex.Replace(ReadConfig(), "key=\"" + key + "\" value=\"[^\"]*\"", "key=\"" + key + "\" value=\"" + value + "\""));
        }

        public virtual void Dispose()
        {
            // Cleared before the folder is deleted so nothing resolves to the deleted path.
            AppDomain.CurrentDomain.SetData("DataDirectory", null);
            Directory.Delete(Folder, true);
        }
    }
}
