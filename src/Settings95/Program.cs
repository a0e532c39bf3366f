/*
 * Starts the settings dialog as a single instance. When the named mutex already exists,
 * MainForm.IPCWindow.CallPrevInstance is called and Main returns. Otherwise settings load and the
 * dialog runs, and OK saves the settings and calls Utils.Restart. Unhandled exceptions open
 * ErrorDialog, and the application exits when it returns OK or fails.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using Microsoft.Win32;
using System.Threading;

namespace Settings95
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool createdNew;
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(OnThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            // The mutex stays owned until the using block ends, that is, for as long as the dialog
            // is open.
            using (Mutex mutex = new Mutex(true, "5D8D5156-B67F-42f3-A9DF-A8479EBC5E95", out createdNew))
            {
                if (!createdNew)
                {
                    MainForm.IPCWindow.CallPrevInstance();
                    return;
                }
                Settings.Load();
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                MainForm main = new MainForm();
                if (DialogResult.OK == main.ShowDialog())
                    RestartRuslat();
            }
        }

        public static void RestartRuslat()
        {
            Settings.Save();
            Utils.Restart();
        }

        /// <summary>
        /// Opens the named mutex without owning it and tries to take it with zero timeout. Failing
        /// to get it means another holder exists, so the method returns true.
        /// </summary>
        static bool IsStarted()
        {
            Mutex m = new Mutex(false, "MutexRusLat95");
            bool b = m.WaitOne(0, false);
            m.Close();
            return !b;
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (ShowErrorDialog(e.ExceptionObject as Exception))
                Application.Exit();
        }

        private static void OnThreadException(object o, System.Threading.ThreadExceptionEventArgs args)
        {
            if (ShowErrorDialog(args.Exception))
                Application.Exit();
        }

        public static bool ShowErrorDialog(Exception ex)
        {
            try
            {
                using (ErrorDialog ed = new ErrorDialog(ex))
                {
                    return DialogResult.OK == ed.ShowDialog();
                }
            }
            catch (Exception)
            {
                // If the error dialog itself throws, returning true makes the caller exit.
                return true;
            }
        }
    }
}
