using System;
using System.Windows;
using System.Windows.Controls;

namespace RIADragDrop
{
    public partial class App : Application
    {
        /// <summary>
        /// Handlers are attached before InitializeComponent so they are in place before startup
        /// runs.
        /// </summary>
        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;
            this.ApplicationLifetimeObjects.Add(new WebContext());

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new MainPage();
        }

        private void Application_Exit(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// With a debugger attached the exception stays unhandled so it breaks in the debugger.
        /// </summary>
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // If the app is running outside of the debugger then report the exception using
            // the browser's exception mechanism.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                // NOTE: This will allow the application to continue running after an exception has been thrown
                // but not handled. 
                e.Handled = true;
                // Reporting is queued to the dispatcher so it runs after this handler returns.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Escapes backslashes first and turns quotes and line breaks into forms that fit
                // inside the JavaScript string literal built below.
                errorMsg = errorMsg.Replace("\\", @"\\").Replace('"', '\'').Replace("\r\n", @"\n").Replace("\n", @"\n").Replace("\r", @"\n");

                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
