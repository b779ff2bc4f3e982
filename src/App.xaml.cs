/*
 * Boots the game by showing MainPage as the root visual. Unless a debugger is attached, it also
 * turns any unhandled exception into a JavaScript error thrown in the hosting browser page.
 */
using System;
using System.Windows;

using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Browser;
using System.Diagnostics;
namespace RadGridViewPexeso {
    public partial class App : Application {
        public App() {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e) {
            this.RootVisual = new MainPage();
        }

        private void Application_Exit(object sender, EventArgs e) {

        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e) {

            // With a debugger attached, Handled stays false and the exception continues as
            // unhandled. Otherwise it is marked handled and reported on a later dispatcher pass.
            if(!Debugger.IsAttached) {

                e.Handled = true;
                Deployment.Current.Dispatcher.BeginInvoke(delegate { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e) {
            // Any exception thrown while building or evaluating the script is swallowed.
            try {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and each CRLF becomes a literal backslash-n,
                // so the text fits inside the double-quoted JavaScript string built below.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch(Exception) {
            }
        }
    }

}
