/*
 * Shows the auto-start option on a settings wizard page and applies it on save. On load,
 * SetupControl reads the shared FendaNia.Root_Settings.o_currUserSetting and ticks the box when
 * o_AutoStartUp is "1". GetForSave writes "1" or "0" into the caller's settings object and at once
 * adds or removes the program's entry under the current user's Windows Run key.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;

namespace NS_FavLinks.Controls.SettingsWizard
{
    /// <summary>
    /// Interaction logic for GeneralSettings_Control.xaml
    /// </summary>
    public partial class GeneralSettings_Control : UserControl
    {
        public FendaNia.c_UserSettings o_currUserSetting = new FendaNia.c_UserSettings();

        public GeneralSettings_Control()
        {
            InitializeComponent();
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetupControl();
        }

        public void SetupControl()
        {
            o_currUserSetting = FendaNia.Root_Settings.o_currUserSetting;

            // Any value other than "1", null included, leaves the box unchecked.
            if (o_currUserSetting.o_AutoStartUp == "1")
            {
                AutoStartUp.IsChecked = true;
            }
            else
            {
                AutoStartUp.IsChecked = false;
            }
        }
        /// <summary>
        /// The returned string is always empty, so callers get no validation message from this
        /// page.
        /// </summary>
        public string GetForSave(ref FendaNia.c_UserSettings p_settingsForSave)
        {
            string l_validation = "";
            string l_AutoStartUp = "";

            if (AutoStartUp.IsChecked == true)
            {
                l_AutoStartUp = "1";
            }
            else
            {
                l_AutoStartUp = "0";
            }
            p_settingsForSave.o_AutoStartUp = l_AutoStartUp;
            // The registry is changed here, during the save, not when the box is clicked.
            ApplyStartUp_Settings(l_AutoStartUp);
            return l_validation;
        }
        private void ApplyStartUp_Settings(string p_AutoStartUp_str)
        {
            try
            {
                if (p_AutoStartUp_str == "1")
                {
                   // The path is wrapped in quotes so a folder name with spaces stays one command.
                   string exePath_str = "\"" + System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Quatemex-For-Desktop.exe\"";
                   Microsoft.Win32.RegistryKey l_registrykey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                    l_registrykey.SetValue("Quatemex-For-Desktop", exePath_str);
                    l_registrykey.Close();
                }
                else
                {
                    Microsoft.Win32.RegistryKey l_registrykey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true);
                    // Passing false makes deleting an absent value a no-op rather than an error.
                    l_registrykey.DeleteValue("Quatemex-For-Desktop", false);
                    l_registrykey.Close();
                }

               

            }
            catch(Exception)
            {

            }

        }
    }
}
