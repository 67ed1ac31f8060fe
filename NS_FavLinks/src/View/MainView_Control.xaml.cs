/*
 * Main view of the window. On load it sizes an embedded WebBrowser, silences its script error
 * dialogs and points it at a home page built from the user's playlist and member IDs. It then
 * hands the window to either the categories view or the login page of the settings view. Its
 * buttons hide the window to small screen mode, close it or open settings, and ShowContent and
 * HideContent switch its own visibility.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Xml.Linq;
using System.Windows.Media.Animation;
using NS_FavLinks.Controls.SettingsWizard;
using System.Windows.Threading;
using FendaNia;
using NS_FavLinks.application_run_sequence;


namespace NS_FavLinks.View
{
    /// <summary>
    /// Interaction logic for MainView_Control.xaml
    /// </summary>
    public partial class MainView_Control : UserControl
    {
        /// <summary>
        /// Pixel amount that the exit button and its neighbours shift by in ExitBtn_MouseLeave;
        /// exitActivated gates that shift so it runs once each time the flag is set.
        /// </summary>
        int shiftVal = 40;
        bool exitActivated=false;
        public MainView_Control()
        {
            InitializeComponent();
        }

        //## Start Of Control Functionality
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            UserControl_Loaded();
     
        }
        public void UserControl_Loaded()
        {
            Initialize_SlideView();

            // An empty user GUID is taken to mean no one is logged in, so the login page is shown
            // instead of the categories.
            if (Root_Settings.o_currUserSetting.o_User_GUID != "")
            {
                Model_Global.o_MainWindow.Clean_All_WindowContent();
                Model_Global.o_MainWindow.o_HypCategories.ShowContent();
            }
            else
            {
                Model_Global.o_MainWindow.Clean_All_WindowContent();
                Model_Global.o_MainWindow.o_SettingsView.ShowContent("LOGIN");
            }
        }
        
        public void Initialize_SlideView()
        {
            this.webBrowser.Margin = new Thickness(0,45,0,0);
            this.webBrowser.Width = Root_Settings.GetSettingsWindowWidth();
            // The browser sits 45 pixels below the top, and 90 is taken off the settings window
            // height so it fits beneath that offset.
            this.webBrowser.Height = Root_Settings.GetSettingsWindowHeight()-90;
            
            
            HideScriptErrors(this.webBrowser, true);
            this.webBrowser.Navigate("http://www.playlists.example/HypDesktop/dHome?playlist_id=" + Root_Settings.o_currUserSetting.o_HypPlaylist_ID + "&us_id=" + Root_Settings.o_currUserSetting.o_HypMember_ID);
        }
        public void HideScriptErrors(System.Windows.Controls.WebBrowser wb, bool Hide)
        {
        

            // The WPF WebBrowser has no Silent setting of its own, so reflection reads its private
            // COM browser field and sets Silent on that object by late binding.
            System.Reflection.FieldInfo fiComWebBrowser = typeof(System.Windows.Controls.WebBrowser).GetField("_axIWebBrowser2", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            if (fiComWebBrowser == null)
                return;
            object objComWebBrowser = fiComWebBrowser.GetValue(wb);
            // If either lookup fails, the method ends quietly and leaves script error reporting as
            // it was.
            if (objComWebBrowser == null)
                return;
            objComWebBrowser.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.SetProperty, null, objComWebBrowser, new object[] { Hide });
        }

        private void webBrowser_LoadCompleted(object sender, NavigationEventArgs e)
        {

        }
        private void i_CatsBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
           

            Model_Global.o_MainWindow.o_HypCategories.ShowContent();
        }

        private void HideBTN_Click(object sender, RoutedEventArgs e)
        {
            
            application_run_sequence.window_size_management.OpenWindowSmallScreen();

        }

        private void ExitBTN_Click(object sender, RoutedEventArgs e)
        {
            Model_Global.o_MainWindow.Close();

        }
        private void ExitBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            if (exitActivated == true)
            {
                // Shrinks the exit button by shiftVal (40) and pulls the right margins of the
                // Settings and Hide buttons in by the same amount, then clears the flag so a
                // second leave does nothing.
                ExitBtn.Width = ExitBtn.Width - shiftVal;
                ExitBtn.Content = "X";
                SettingsBtn.Margin = new Thickness(SettingsBtn.Margin.Left, SettingsBtn.Margin.Top, SettingsBtn.Margin.Right - shiftVal, SettingsBtn.Margin.Bottom);
                HideBtn.Margin = new Thickness(HideBtn.Margin.Left, HideBtn.Margin.Top, HideBtn.Margin.Right - shiftVal, HideBtn.Margin.Bottom);
                exitActivated = false;
            }
        }

        private void SettingsBTN_Click(object sender, RoutedEventArgs e)
        {


            //## Get Settings data
            Model_Global.o_MainWindow.Clean_All_WindowContent();
            Model_Global.o_MainWindow.o_SettingsView.ShowContent();

        }
        public void ShowContent()
        {
            Model_Global.o_MainWindow.Clean_All_WindowContent();

            this.Visibility = Visibility.Visible;
        }
        public void HideContent()
        {
            this.Visibility = Visibility.Hidden;
        }
    }
}
