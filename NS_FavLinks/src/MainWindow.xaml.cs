using System.Collections.Generic;
using System.Windows;
using FendaNia;
using NS_FavLinks.application_run_sequence;

namespace NS_FavLinks
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // The views reach each other through this, and read the settings when they load.
            Model_Global.o_MainWindow = this;
            get_current_user_settings.Setup();

            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Window_Loaded();

            // Both need the UI thread: their WinForms timer and the hook run on its message loop.
            check_if_application_update_available.Setup();
            install_system_wide_keyboard_hook.Setup();
        }

        /// <summary>
        /// Lays the window out from the settings; SettingsView calls it again after a position
        /// change. On top, it covers the primary screen; otherwise it is centred in the work area.
        /// </summary>
        public void Window_Loaded()
        {
            this.Width = Root_Settings.GetSettingsWindowWidth();
            this.Height = Root_Settings.GetSettingsWindowHeight();
            this.Topmost = Root_Settings.o_currUserSetting.o_WindowPositionTopMost == "1";

            if (this.Topmost)
            {
                this.Left = 0;
                this.Top = 0;
            }
            else
            {
                this.Left = SystemParameters.WorkArea.Left + (SystemParameters.WorkArea.Width - this.Width) / 2;
                this.Top = SystemParameters.WorkArea.Top + (SystemParameters.WorkArea.Height - this.Height) / 2;
            }
        }

        public void Clean_All_WindowContent()
        {
            o_MainView.HideContent();
            o_HypCategories.HideContent();
            o_SettingsView.HideContent();
        }

        /// <summary>
        /// A later launch of the program brings this window up.
        /// </summary>
        public bool ProcessCommandLineArgs(IList<string> args)
        {
            window_size_management.OpenWindowFullScreen();
            return true;
        }
    }
}
