/*
 * Settings wizard page that shows and edits the link ordering choice with four radio buttons.
 * SetupControl runs on load, reads o_Order from Root_Settings.o_currUserSetting and checks the
 * matching button. GetForSave writes the name of the checked button back into the settings object
 * that the caller passes in.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using FendaNia;
using NS_FavLinks.View;

namespace NS_FavLinks.Controls.SettingsWizard
{
    /// <summary>
    /// Interaction logic for Order_Control.xaml
    /// </summary>
    public partial class Order_Control : UserControl
    {
        public c_UserSettings o_currUserSetting = new c_UserSettings();
        public Order_Control()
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
            // The field is replaced with Root_Settings.o_currUserSetting on every call, so the
            // object from its initializer is not what gets read here.
            o_currUserSetting = Root_Settings.o_currUserSetting;

            // All four buttons are cleared first, so an o_Order value that matches no case leaves
            // none of them checked.
            this.rb_NewToOld.IsChecked = false;
            this.rb_OldToNew.IsChecked = false;
            this.rb_TopVisited.IsChecked = false;
            this.rb_CustomOrder.IsChecked = false;

            switch (o_currUserSetting.o_Order)
            {
                case "NewToOld":

                    this.rb_NewToOld.IsChecked = true;
                    break;

                case "OldToNew":

                    this.rb_OldToNew.IsChecked = true;
                    break;

                case "TopVisited":

                    this.rb_TopVisited.IsChecked = true;
                    break;

                case "CustomOrder":

                    this.rb_CustomOrder.IsChecked = true;
                    break;
                default:
                    break;
            }

        }
        public string GetForSave(ref c_UserSettings p_settingsForSave)
        {
            string error="";

            string rb_value="";
            // These are separate ifs, not else-ifs: if several buttons were checked, the last one
            // tested wins, and if none is checked, an empty string is saved.
            if (this.rb_NewToOld.IsChecked == true)
            {
                rb_value = "NewToOld";
            }

            if (this.rb_OldToNew.IsChecked == true)
            {
                rb_value = "OldToNew";
            }

            if (this.rb_TopVisited.IsChecked == true)
            {
                rb_value = "TopVisited";
            }

            if (this.rb_CustomOrder.IsChecked == true)
            {
                rb_value = "CustomOrder";
            }

             p_settingsForSave.o_Order = rb_value;


            // Always empty, because this page has no check that can fail.
            return error;
        }

    }
}
