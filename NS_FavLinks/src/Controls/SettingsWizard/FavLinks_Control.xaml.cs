/*
 * Builds the about section of the settings wizard at load time. Three clickable message controls
 * are created in code, each with a caption, an icon and a click handler, and are added to
 * AboutContentHolder. Each handler switches the main window to small screen mode and opens a fixed
 * web page with the shell's default handler. Any exception while building the buttons or launching
 * a page is written to the error log with ErrorWriter and is not thrown on.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FendaNia;
using NS_FavLinks.View;

namespace NS_FavLinks.Controls.SettingsWizard
{
    /// <summary>
    /// Interaction logic for FavLinks_Control.xaml
    /// </summary>
    public partial class FavLinks_Control : UserControl
    {
        public FavLinks_Control()
        {
            InitializeComponent();
        }

        //## Start Of Control Functionality
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // All three controls are created and inserted inside one try, so an exception on one
            // skips the buttons that come after it.
            try
            {
                //## "Check for updates" button
                CustomMessage_Control o_checkUpdates = new CustomMessage_Control();
                o_checkUpdates.Name = "checkUpdates";
                o_checkUpdates.o_Message = "Check for updates";
                o_checkUpdates.o_ImageSrc = "imgs\\CheckUpdates.png";
                o_checkUpdates.HorizontalAlignment = HorizontalAlignment.Left;
                // All three buttons are left-aligned in the same holder and are set apart only by
                // their left margins of 0, 230 and 460, which places them side by side in
                // 230-pixel steps.
                o_checkUpdates.Margin = new Thickness(0, 0, 0, 0);
                o_checkUpdates.MessageClick += new CustomMessage_Control.CustomMessageControlHandler(o_checkUpdates_MessageClick);
                
                this.AboutContentHolder.Children.Add(o_checkUpdates);

                //## "Leave Feedback" button
                CustomMessage_Control o_leaveFeedback = new CustomMessage_Control();
                o_leaveFeedback.Name = "leaveFeedback";
                o_leaveFeedback.o_Message = "Leave Feedback";
                o_leaveFeedback.o_ImageSrc = "imgs\\LeaveFeedback.png";
                o_leaveFeedback.HorizontalAlignment = HorizontalAlignment.Left;
                o_leaveFeedback.Margin = new Thickness(230, 0, 0, 0);
                o_leaveFeedback.MessageClick += new CustomMessage_Control.CustomMessageControlHandler(o_leaveFeedback_MessageClick);

                this.AboutContentHolder.Children.Add(o_leaveFeedback);

                //## "Like" button
                CustomMessage_Control o_LikeFavLinks = new CustomMessage_Control();
                o_LikeFavLinks.Name = "LikeFavLinks";
                o_LikeFavLinks.o_Message = "Like Quatemex";
                // The icon file name comes from Root_Settings.DEF_IMAGE_NAME instead of a fixed
                // name, under the same imgs folder.
                o_LikeFavLinks.o_ImageSrc = "imgs\\" + Root_Settings.DEF_IMAGE_NAME;
                o_LikeFavLinks.HorizontalAlignment = HorizontalAlignment.Left;
                o_LikeFavLinks.Margin = new Thickness(460, 0, 0, 0);
                o_LikeFavLinks.MessageClick += new CustomMessage_Control.CustomMessageControlHandler(o_LikeFavLinks_MessageClick);

                this.AboutContentHolder.Children.Add(o_LikeFavLinks);
            }
            catch (Exception Err)
            {
                ErrorWriter.WriteError("Settings:FavLinks_Control", Err.Message.ToString(), "");
            }
        }
        /// <summary>
        /// Does nothing; the buttons are built in UserControl_Loaded instead.
        /// </summary>
        public void SetupControl()
        {
        }
        void o_checkUpdates_MessageClick(object sender)
        {
            // OpenWindowSmallScreen runs before the page is launched and again in finally, so the
            // window reaches small screen mode even when Process.Start throws.
            try
            {
                application_run_sequence.window_size_management.OpenWindowSmallScreen();
                // The version in this query is Root_Settings.CURRENT_VERSION. It is not read from the
                // assembly.
                System.Diagnostics.Process.Start("http://www.playlists.example/HypDesktop/dVersionCheck?CV=" + Root_Settings.CURRENT_VERSION);
            }
            catch (Exception Err)
            {
                // Launch failures are logged and not rethrown, so a failed click shows nothing to
                // the user.
                ErrorWriter.WriteError("Open Link", Err.Message.ToString(), "");
            }
            finally
            {
                application_run_sequence.window_size_management.OpenWindowSmallScreen();
            }
        }
        void o_leaveFeedback_MessageClick(object sender)
        {
            try
            {
                application_run_sequence.window_size_management.OpenWindowSmallScreen();
                System.Diagnostics.Process.Start("http://www.playlists.example/HypDesktop/dFeedback");
            }
            catch (Exception Err)
            {
                ErrorWriter.WriteError("Open Link", Err.Message.ToString(), "");
            }
            finally
            {
                application_run_sequence.window_size_management.OpenWindowSmallScreen();
            }
        }
        void o_LikeFavLinks_MessageClick(object sender)
        {
            try
            {
                application_run_sequence.window_size_management.OpenWindowSmallScreen();
                // Same pattern as the other two handlers, with the site's home page as the target.
                System.Diagnostics.Process.Start("http://www.playlists.example");
            }
            catch (Exception Err)
            {
                ErrorWriter.WriteError("Open Link", Err.Message.ToString(), "");
            }
            finally
            {
                application_run_sequence.window_size_management.OpenWindowSmallScreen();
            }
        }
    }
}
