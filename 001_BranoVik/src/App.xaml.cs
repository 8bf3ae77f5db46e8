/*
 * Sets up the Silverlight application: on startup it shows a Logo control as the root visual, and
 * when no debugger is attached it marks unhandled exceptions handled and rethrows their text as a
 * JavaScript error in the hosting page.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Browser;

namespace BranoVik
{
    public partial class App : Application
    {

        public App()
        {

            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new Logo();
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (!Debugger.IsAttached)
            {
               
                // Marking the exception handled keeps the plug-in running instead of letting the
                // runtime tear it down.
                e.Handled = true;

                Deployment.Current.Dispatcher.BeginInvoke(() => ReportErrorToDOM(e));
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF becomes a literal backslash-n, so
                // quotes and line breaks in the text do not end the JavaScript string literal
                // built below.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", "\\n");

               

                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }

            catch (Exception)
            {
            }
        }
    }
}
