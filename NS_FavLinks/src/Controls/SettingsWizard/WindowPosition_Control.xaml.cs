/*
 * Settings wizard page with one checkbox that shows and sets whether the window stays on top,
 * stored in the settings as the string "1" or "0".
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using FendaNia;
using NS_FavLinks.View;

namespace NS_FavLinks.Controls.SettingsWizard
{
    /// <summary>
    /// Interaction logic for WindowPosition_Control.xaml
    /// </summary>
    public partial class WindowPosition_Control : UserControl
    {
        public c_UserSettings o_currUserSetting = new c_UserSettings();
        public WindowPosition_Control()
        {
            InitializeComponent();
        }

        //## Start Of Control Functionality
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetupControl();
            
        }
        public void SetupControl()
        {
            o_currUserSetting = Root_Settings.o_currUserSetting;


            // Only the exact string "1" checks the box; "0", an empty string or any other value
            // unchecks it.
            if (o_currUserSetting.o_WindowPositionTopMost == "1")
            {
                this.isTopMost.IsChecked = true;
            }
            else
            {
                this.isTopMost.IsChecked = false;
            }
        }
        public string GetForSave(ref c_UserSettings p_settingsForSave)
        {
            string error="";

            string fullscreenSaveVal="";
            // IsChecked is a nullable bool, so comparing it with true treats an indeterminate
            // state as unchecked and saves "0".
            if (this.isTopMost.IsChecked == true)
            {
                fullscreenSaveVal = "1";
            }
            else
            {
                fullscreenSaveVal = "0";
            }

             p_settingsForSave.o_WindowPositionTopMost = fullscreenSaveVal;


            return error;
        }
    }
}
