/*
 * Starts the main window after routing crashes to handlers. SetUnhandledExceptionMode sends
 * UI-thread exceptions to Application_ThreadException, and exceptions from other threads reach
 * CurrentDomain_UnhandledException. Each handler builds a report with GetExceptionMsg and writes
 * it through LogHelper. It then shows the report, starts a new instance and ends this one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Easy_Audio_to_Text_Converter.Helper;

namespace Easy_Audio_to_Text_Converter
{
    /// <summary>
    /// Installs crash handlers before the main window is created, so that any exception from the UI
    /// thread or a worker thread is logged and shown before the application restarts.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                // Must run before any window is created, because WinForms throws if the mode is
                // set after that. CatchException makes UI-thread exceptions raise ThreadException
                // instead of ending the application.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                Application.EnableVisualStyles();
                // Also has to come before the first window is created.
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainWindow());
            }
            catch (Exception exc)
            {
                // Catches exceptions thrown outside the message loop, such as from the MainWindow
                // constructor; exceptions inside the loop go to Application_ThreadException.
                string str = GetExceptionMsg(exc, string.Empty);
                LogHelper.RecordLog("log", str);
                MessageBox.Show(str, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
                Application.Restart();
            }

        }

        /// <summary>
        /// 捕获UI线程异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            string str = GetExceptionMsg(e.Exception, e.ToString());
            LogHelper.RecordLog("log", str);
            MessageBox.Show(str, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Restart launches the new instance first because Environment.Exit does not return;
            // the current process then exits with code 0.
            Application.Restart();
            Environment.Exit(0);
        }

        /// <summary>
        /// 捕获非UI线程异常
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception. In that case the cast gives null and the
            // report falls back on the event args' text.
            string str = GetExceptionMsg(e.ExceptionObject as Exception, e.ToString());
            LogHelper.RecordLog("log", str);
            MessageBox.Show(str, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            Application.Restart();
            Environment.Exit(0);
        }

        /// <summary>
        /// 收集完整的异常信息
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="backStr"></param>
        /// <returns></returns>
        private static string GetExceptionMsg(Exception ex, string backStr)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("****************************Crash Report****************************");
            // Local time, in the current culture's format.
            sb.AppendLine("【Unexception Time】：" + DateTime.Now.ToString());
            if (ex != null)
            {
                sb.AppendLine("【Unexception Type】：" + ex.GetType().Name);
                sb.AppendLine("【Unexception Message】：" + ex.Message);
                sb.AppendLine("【Stack Call】：" + ex.StackTrace);
            }
            else
            {
                sb.AppendLine("【Unhandled exception】：" + backStr);
            }
            sb.AppendLine("***************************************************************");
            return sb.ToString();
        }

    }
}
