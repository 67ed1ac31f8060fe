using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace NS_FavLinks.Controls.SettingsWizard
{
    /// <summary>
    /// A clickable image with a message.
    /// </summary>
    public partial class CustomMessage_Control : UserControl
    {
        /// <summary>
        /// Set these before the control loads; they are applied once, on Loaded. o_ImageSrc is a
        /// path beside the program, e.g. "imgs\\CheckUpdates.png".
        /// </summary>
        public string o_Message = "";
        public string o_ImageSrc = "";

        public CustomMessage_Control()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.MessageTxt.Content = o_Message;
            this.MessageImg.Source = new BitmapImage(new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, o_ImageSrc)));
        }

        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // At least one handler must be attached, or a click throws.
            MessageClick(this);
        }

        public delegate void CustomMessageControlHandler(Object sender);
        public event CustomMessageControlHandler MessageClick;
    }
}
