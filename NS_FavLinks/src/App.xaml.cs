/*
 * Starts the WPF application only when this call reports it as the first instance for the
 * "AdvancedJumpList" key. It passes command-line arguments from later launches to the main window.
 * Unhandled dispatcher exceptions are logged and marked handled so the application keeps running.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using System.Runtime.Remoting;
using System.Collections;
using Microsoft.Shell;
using FendaNia;

namespace NS_FavLinks
{
    public partial class App : Application, ISingleInstanceApp
    {
         [STAThread]
        public static void Main()
        {
            // A later launch fails this check and returns from Main without creating a window.
            if (SingleInstance<App>.InitializeAsFirstInstance("AdvancedJumpList"))
            {
                var application = new App();
                application.Init();
                application.Run();
                // Runs only after Run returns, when the application has shut down.
                SingleInstance<App>.Cleanup();
            }
        }
        
        public void Init()
        {
            InitializeComponent();
        }

        #region ISingleInstanceApp Members
        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
   
            // Casts to MainWindow, so the main window must already exist and be of that type when
            // arguments arrive; its result is returned unchanged.
            return ((MainWindow)this.MainWindow).ProcessCommandLineArgs(args);
        }
        #endregion

        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            ErrorWriter.WriteError("App Unhandled Error", e.Exception.Message.ToString(), "");
            // Marking the exception handled stops WPF from ending the process; only the message
            // text is logged.
            e.Handled = true;
        }
    }
}
