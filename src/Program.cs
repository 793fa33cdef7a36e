using System;
using System.Windows.Forms;

namespace BeltaRa.MyTracker
{
    static class Program
    {
        /// <summary>
        /// Shows the splash while the update check and the install mail run, then the main form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Splash splash = new Splash();
            splash.Show();
            splash.Refresh();
            if (splash.ShowSplash() == DialogResult.OK)
            {
                splash.Close();
                Application.Run(new myTracker());
            }
        }
    }
}
