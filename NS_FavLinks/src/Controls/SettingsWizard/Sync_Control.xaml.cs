/*
 * Settings-wizard page for logging in to a sync account. On load it takes the global user
 * settings, adds a Register link and chooses between the login panel and the logged-in panel. The
 * login button builds a user key from the name and encrypted password and tests it with
 * SyncManager. On a SUCCESS reply it fills the settings and starts a one-second timer that
 * switches the panels. GetForSave copies the login fields into the settings being saved, or blanks
 * them when no member ID is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using FendaNia;

namespace NS_FavLinks.Controls.SettingsWizard
{
	public partial class Sync_Control : UserControl
	{
        private System.Windows.Forms.Timer _syncSettings_Timer = new System.Windows.Forms.Timer();

        public c_UserSettings o_currUserSetting = new c_UserSettings();

        public Sync_Control()
        {
            // Required to initialize variables
			InitializeComponent();
			
        }
		
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Login, logout and GetForSave all read and write this field after it is taken from
            // Root_Settings here.
            o_currUserSetting = FendaNia.Root_Settings.o_currUserSetting;

            // Add controls...
            try
            {
                CustomMessage_Control tmpControl = new CustomMessage_Control();
                tmpControl.Name = "checkUpdates";
                tmpControl.o_Message = "Register";
                tmpControl.o_ImageSrc = "imgs\\CheckUpdates.png";
                tmpControl.HorizontalAlignment = HorizontalAlignment.Left;
                tmpControl.Margin = new Thickness(0, 0, 0, 0);
                // Clicking the added item opens the registration page and then the small-screen
                // window.
                tmpControl.MessageClick += new CustomMessage_Control.CustomMessageControlHandler(o_register_MessageClick);
                this.RegisterContentHolder.Children.Add(tmpControl);
            }
            catch (System.Exception ex)
            {
                // A failure while building the link is logged, and the rest of the load still
                // runs.
                ErrorWriter.WriteError("Settings:Sync_Control", ex.Message.ToString(), "");
            }
          
            if (o_currUserSetting.o_SyncEnabled == "1")
            {
                // An empty GUID counts as not logged in even with sync enabled, and then neither
                // grid's visibility is changed here.
                if (o_currUserSetting.o_User_GUID != "") // User Is logged in
                {
                    this.LoginGrid.Visibility = Visibility.Hidden;
                    this.LoginStatusGrid.Visibility = Visibility.Visible;
                    this.LoginStatusTxt.Content = "Logged in as " + o_currUserSetting.o_HypUser_Name;
                }
            }
            else
            {
                // With sync off only the login grid is shown; the status grid keeps the visibility
                // set in markup.
                this.LoginGrid.Visibility = Visibility.Visible;

            }

        }

        public void SetupControl()
        {

        }

        private void o_register_MessageClick(Object sender)
        {
            try
            {
                System.Diagnostics.Process.Start("http://musicsite.example/account/Register");
            }
            catch (Exception ex)
            {
                ErrorWriter.WriteError("Open Link", ex.Message.ToString(), "");
            }

            // Runs after the browser attempt whether or not that attempt failed.
            application_run_sequence.window_size_management.OpenWindowSmallScreen();
        }

        #region "Save Settings"

        /// <summary>
        /// Fills the caller's settings from this control's state and always returns an empty error
        /// string.
        /// </summary>
        public string GetForSave(ref FendaNia.c_UserSettings p_settingsForSave)
        {
            string error = "";
            
            // is logged in... set params to login
            if (o_currUserSetting.o_HypMember_ID > 0 )
            {
                p_settingsForSave.o_SyncEnabled = "1";
                p_settingsForSave.o_User_GUID = o_currUserSetting.o_User_GUID;
                p_settingsForSave.o_HypMember_ID = o_currUserSetting.o_HypMember_ID;
                p_settingsForSave.o_HypPlaylist_ID = o_currUserSetting.o_HypPlaylist_ID;
                p_settingsForSave.o_HypUser_Name = o_currUserSetting.o_HypUser_Name;
            }
            else // Not Logged in... blank settings for login / playlist from web
            {
                p_settingsForSave.o_SyncEnabled = "0";
                p_settingsForSave.o_User_GUID = "";
                p_settingsForSave.o_HypMember_ID = 0;
                p_settingsForSave.o_HypPlaylist_ID = 0;
                p_settingsForSave.o_HypUser_Name = "";
            }

            return error;
        }


        #endregion

        #region "Login"
        // Login

        private void LoginBtn_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Runs before the button-up handler, clearing the old message and showing progress
            // text.
            this.MessTxt.Content = "";
            this.LoginBtn.Content = "Connecting";
            // Leaves the press unhandled so it keeps routing to the button.
            e.Handled = false;
        }

        private void LoginBtn_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Catch Login connection error...
                try
                {
                    string str_userName = this.txt_user_Name.Text;
                    string str_password = this.txt_user_Pass.Password;
                    string str_userGuid = "";

                    // The user key is the name, then "~", then the password encrypted with the
                    // name as the other input. For example, the name "ann" gives "ann~" followed
                    // by the encrypted text.
                    str_userGuid = str_userName + "~" + EncryptionManager.EncryptString(str_userName, str_password);

                    FendaNia.SyncManager syncMngr = new FendaNia.SyncManager();
                    string serviceReturn = syncMngr.TestConnection(str_userGuid);

                    // The expected reply is pipe-separated: result, member ID, playlist ID and
                    // user name, e.g. "SUCCESS|12|34|ann" splits into four parts.
                    string[] memberInfo = serviceReturn.Split('|');

                    // A shorter reply, such as a plain error text, is shown whole instead.
                    if (memberInfo.Length >= 4) // has returned... at least login test result + 3 other parameters.
                    {
                        // The result word is shown even when it is not SUCCESS, and in that case
                        // the settings stay unchanged.
                        this.MessTxt.Content = memberInfo[0]; // Login result...

                        // Check if connection successful
                        if (memberInfo[0] == "SUCCESS")
                        {
                            o_currUserSetting.o_SyncEnabled = "1";
                            o_currUserSetting.o_User_GUID = str_userGuid;
                            int tempMemberInt = -1;
                            // TryParse sets the out value to 0 on failure, overwriting the -1, so
                            // a non-numeric ID is stored as 0.
                            int.TryParse(memberInfo[1], out tempMemberInt);
                            o_currUserSetting.o_HypMember_ID = tempMemberInt;
                            int tempPlaylistInt = -1;
                            int.TryParse(memberInfo[2], out tempPlaylistInt);
                            o_currUserSetting.o_HypPlaylist_ID = tempPlaylistInt;

                            o_currUserSetting.o_HypUser_Name = memberInfo[3];

                            // Update Login Detail
                            _syncSettings_Timer = new System.Windows.Forms.Timer();
                            // Fires only once in effect, because the tick handler disables the
                            // timer on its first run; the SUCCESS message stays visible until
                            // then.
                            _syncSettings_Timer.Interval = 1000;
                            _syncSettings_Timer.Enabled = true;
                            _syncSettings_Timer.Tick += new EventHandler(_syncSettings_Timer_Tick);
                        }
                    }
                    else
                    {
                        this.MessTxt.Content = serviceReturn;
                    }

                    // End Login process...
                    this.LoginBtn.IsEnabled = true;
                    this.LoginBtn.Content = "Login";

                }
                catch (System.Net.WebException ex)
                {
                    // Check Error
                    FendaNia.ErrorWriter.WriteError("TestConnection_Click", ex.Message.ToString(), "");
                    // Only web errors are caught here; any other exception passes up after the
                    // finally block has re-enabled the button.
                    this.MessTxt.Content = ex.Message;
                    this.LoginBtn.Content = "Login";
                }
            }
            finally
            {
                // Re-enables the button on every path, including an exception that is not caught.
                this.LoginBtn.IsEnabled = true;
            }
        }

        /// <summary>
        /// Switches to the logged-in panel, then clears the typed name, password and message so
        /// they are not left in the hidden form.
        /// </summary>
        private void _syncSettings_Timer_Tick(object sender, EventArgs e)
        {
            this.LoginGrid.Visibility = Visibility.Hidden;
            this.LoginStatusGrid.Visibility = Visibility.Visible;
            this.LoginStatusTxt.Content = "Logged in as " + o_currUserSetting.o_HypUser_Name;

            _syncSettings_Timer.Enabled = false;

            this.txt_user_Name.Text = "";
            this.txt_user_Pass.Password = "";
            this.MessTxt.Content = "";
        }

        /// <summary>
        /// Logout only resets fields in memory and sends nothing to the service. The cleared member
        /// ID makes a later GetForSave write blank login settings.
        /// </summary>
        private void LogoutBtn_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Catch Login connection error...
                try
                {
                    this.LoginStatusGrid.Visibility = Visibility.Hidden;
                    this.LoginStatusTxt.Content = "";

                    o_currUserSetting.o_SyncEnabled = "0";
                    o_currUserSetting.o_User_GUID = "";
                    o_currUserSetting.o_HypMember_ID = 0;
                    o_currUserSetting.o_HypPlaylist_ID = 0;
                    o_currUserSetting.o_HypUser_Name = "";
                    this.LoginGrid.Visibility = Visibility.Visible;
                }
                catch (System.Net.WebException ex)
                {
                    // Check Error
                    FendaNia.ErrorWriter.WriteError("LogoutBtn_PreviewMouseLeftButtonUp", ex.Message.ToString(), "");
                }
            }
            finally
            {
                // Re-enables the login button so the login panel, shown again, is ready for use.
                this.LoginBtn.IsEnabled = true;
            }
        }
        #endregion



    }
}
