using System;
using System.Windows;
using System.Windows.Threading;

namespace NS_FavLinks.application_run_sequence
{
    /// <summary>
    /// Moves the main window out of the way and brings it back.
    /// </summary>
    public class window_size_management
    {
        /// <summary>
        /// Minimizes the window once the current UI work is done, so a link opened in the
        /// outside browser comes to the front.
        /// </summary>
        public static void OpenWindowSmallScreen()
        {
            Model_Global.o_MainWindow.Dispatcher.BeginInvoke(new Action(OpenWindowSmallScreen_AFTER_EFFECT), DispatcherPriority.Background);
        }

        /// <summary>
        /// Minimizes the window at once, before a relayout.
        /// </summary>
        public static void OpenWindowSmallScreen_AFTER_EFFECT()
        {
            Model_Global.o_MainWindow.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Brings the window up at its settings size and gives it the focus.
        /// </summary>
        public static void OpenWindowFullScreen()
        {
            MainWindow window = Model_Global.o_MainWindow;
            window.Show();
            window.WindowState = WindowState.Normal;
            window.Window_Loaded();
            window.Activate();
        }
    }
}
