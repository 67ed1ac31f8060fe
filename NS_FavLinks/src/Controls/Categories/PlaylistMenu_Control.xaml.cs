using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FendaNia;

namespace NS_FavLinks.Controls.Categories
{
    /// <summary>
    /// One member playlist in the categories view; a click plays it in the main view.
    /// </summary>
    public partial class PlaylistMenu_Control : UserControl
    {
        /// <summary>
        /// Set these before the control loads; they are applied once, on Loaded.
        /// </summary>
        public c_PlaylistsInfo curr_playlist = new c_PlaylistsInfo();
        public int control_width = 320;

        public PlaylistMenu_Control()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.Width = control_width;
            this.PlaylistNameTxt.Content = curr_playlist.Playlist_Name;
        }

        /// <summary>
        /// Plays this playlist as ListenMusic plays the default one, then the categories view's
        /// delay timer switches back to the main view.
        /// </summary>
        private void Playlist_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Model_Global.o_MainWindow.o_MainView.webBrowser.NavigateToString("<html> <head></head> <body style='background-color:#202020;'></body> </html>");
            Model_Global.o_MainWindow.o_MainView.webBrowser.Navigate("http://music.example/quatemexPlayer/MPL_D?media_type=playlist&playlist_id=" + curr_playlist.Playlist_ID + "&us_id=" + curr_playlist.Member_ID + "&apl=0");
            Model_Global.o_MainWindow.o_HypCategories._delay_Timer.Start();
            Model_Global.o_MainWindow.o_HypCategories._delay_Timer.Enabled = true;
        }

        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Grid)sender).Background = Brush_Manager.BRUSH_ef9d0a();
        }

        private void Grid_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Grid)sender).Background = Brush_Manager.BRUSH_b292929();
        }
    }
}
