namespace NS_FavLinks.View {
    using FendaNia;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    

    public partial class HypCategories_Control : UserControl {

        public System.Windows.Forms.Timer _delay_Timer;

        public HypCategories_Control() {
            this.InitializeComponent();
        }

        
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            UserControl_Loaded();
        }
        public void UserControl_Loaded() {

            //Set Size of Parent Container
            MainContentHolder.Width = Root_Settings.GetSettingsWindowWidth();
            MainContentHolder.Height = Root_Settings.GetSettingsWindowHeight();


            //Margin Calculation
            double Ms_width = Root_Settings.GetSettingsWindowWidth();
            double Ms_height = Root_Settings.GetSettingsWindowHeight();

            // Narrower than 990: the inner grid takes the window width and the gaps drop from 15
            // to 10, but each column stays 320 wide.
            if (Ms_width < InnerContentHolder.Width) {
                InnerContentHolder.Width = Root_Settings.GetSettingsWindowWidth();
                BorderCatCol1.Margin = new Thickness(0, 0, 0, 0);
                BorderCatCol2.Margin = new Thickness(330, 0, 0, 0);
                BorderCatCol3.Margin = new Thickness(660, 0, 0, 0);
            }
            // Shorter than 500: the columns shrink to the window height minus 80 for the header
            // row. For a 460 high window that gives 380, and the top margin below works out to
            // (460 - 380) / 2 = 40.
            if (Ms_height < InnerContentHolder.Height) {
                InnerContentHolder.Height = Root_Settings.GetSettingsWindowHeight() - 80; //80 is  the height/max of the top stuff
                catCol1.Height = InnerContentHolder.Height;
                catCol2.Height = InnerContentHolder.Height;
                catCol3.Height = InnerContentHolder.Height;
            }

            // Centres the inner grid. For a 1200 wide window the margin is (1200 - 990) / 2 = 105.
            // When the width branch above ran, this is 0.
            double finalmargin_width = ((Ms_width - InnerContentHolder.Width) / 2);
            double finalmargin_height = ((Ms_height - InnerContentHolder.Height) / 2);

            InnerContentHolder.Margin = new Thickness(finalmargin_width, finalmargin_height, 0, 0);







            // A one-shot delay. The main view is revealed 400 ms after a navigation starts, not at
            // once. The Windows Forms timer ticks on the UI thread, so the tick can touch WPF
            // elements directly.
            _delay_Timer = new System.Windows.Forms.Timer();
            _delay_Timer.Interval = 400;
            _delay_Timer.Enabled = false;
            _delay_Timer.Tick += new System.EventHandler(_delay_Timer_Timer_Tick);


        }
        protected void _delay_Timer_Timer_Tick(object sender, System.EventArgs e) {
            // Stopping on the first tick makes each Start produce exactly one switch back to the
            // main view.
            _delay_Timer.Stop();
            _delay_Timer.Enabled = false;
            Model_Global.o_MainWindow.o_MainView.ShowContent(); //Show Main Content
            HideContent(); //Hide This Window
        }

        private void ListenMusic_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            // The blank page with the player's background colour replaces whatever the browser
            // showed before, while the real page loads.
            Model_Global.o_MainWindow.o_MainView.webBrowser.NavigateToString("<html> <head></head> <body style='background-color:#202020;'></body> </html>");
            // Both IDs go into the query string as they are, without URL encoding.
            Model_Global.o_MainWindow.o_MainView.webBrowser.Navigate("http://music.example/quatemexPlayer/MPL_D?media_type=playlist&playlist_id=" + Root_Settings.o_currUserSetting.o_HypPlaylist_ID + "&us_id=" + Root_Settings.o_currUserSetting.o_HypMember_ID + "&apl=0");
            _delay_Timer.Start();
            _delay_Timer.Enabled = true;

        }

        private void ListenCharts_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            Model_Global.o_MainWindow.o_MainView.webBrowser.NavigateToString("<html> <head></head> <body style='background-color:#202020;'></body> </html>");
            Model_Global.o_MainWindow.o_MainView.webBrowser.Navigate("http://music.example/hypDesktop/dCharts");
            _delay_Timer.Start();
            _delay_Timer.Enabled = true;
        }

        private void ListenPopular_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            Model_Global.o_MainWindow.o_MainView.webBrowser.NavigateToString("<html> <head></head> <body style='background-color:#202020;'></body> </html>");
            Model_Global.o_MainWindow.o_MainView.webBrowser.Navigate("http://music.example/hypDesktop/dPopular");
            _delay_Timer.Start();
            _delay_Timer.Enabled = true;
        }

        private void ListenRadio_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            SwitchTo_Radio();
        }
        /// <summary>
        /// Public so the radio mode can be started without a click on this screen.
        /// </summary>
        public void SwitchTo_Radio() {
            Model_Global.o_MainWindow.o_MainView.webBrowser.NavigateToString("<html> <head></head> <body style='background-color:#202020;'></body> </html>");
            Model_Global.o_MainWindow.o_MainView.webBrowser.Navigate("http://music.example/HypDesktop/dRadio");
            _delay_Timer.Start();
            _delay_Timer.Enabled = true;
        }

        private void AddMoreSongs_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            try {
                // The window is shrunk before the external browser opens. The call is repeated
                // after the catch, so it still runs when Process.Start throws.
                NS_FavLinks.application_run_sequence.window_size_management.OpenWindowSmallScreen();
                // A URL passed to Process.Start opens in the system's default browser, not the
                // embedded one.
                System.Diagnostics.Process.Start("http://music.example/account/SignInD?ReturnUrl=%2flisten");
            } catch (Exception ex) {
                ErrorWriter.WriteError("Open Link", ex.Message.ToString(), "");
            }
            NS_FavLinks.application_run_sequence.window_size_management.OpenWindowSmallScreen();
        }

        private void FindSimilarMusic_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            try {
                NS_FavLinks.application_run_sequence.window_size_management.OpenWindowSmallScreen();
                System.Diagnostics.Process.Start("http://music.example/account/SignInD?ReturnUrl=%2flisten%2fsimilar");
            } catch (Exception ex) {
                ErrorWriter.WriteError("Open Link", ex.Message.ToString(), "");
            }
            NS_FavLinks.application_run_sequence.window_size_management.OpenWindowSmallScreen();
        }

        private void ManagePlaylists_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            try {
                NS_FavLinks.application_run_sequence.window_size_management.OpenWindowSmallScreen();
                System.Diagnostics.Process.Start("http://music.example/account/SignInD?ReturnUrl=%2fcreate%2fplaylist");
            } catch (Exception ex) {
                ErrorWriter.WriteError("Open Link", ex.Message.ToString(), "");
            }
            NS_FavLinks.application_run_sequence.window_size_management.OpenWindowSmallScreen();
        }

        private void CancelBTN_Click(object sender, RoutedEventArgs e) {
            Model_Global.o_MainWindow.o_MainView.ShowContent(); //Show Main Content
            HideContent(); //Hide This Window
        }






        public void LoadPlaylistData() {
            // This also removes the "Playlists" label declared in XAML, which is why a new one is
            // added below.
            catCol2_inner.Children.Clear();

            int piHeightOffset = 5;

            //Fill col 2 with Playlists
            int playlist_width = 320;
            // Past 8 playlists each entry is 17 narrower (303 instead of 320).
            if (Root_Settings.o_currUserSetting.memberPlaylists.Count > 8) {
                playlist_width = 303;
            }
            foreach (c_PlaylistsInfo fav in Root_Settings.o_currUserSetting.memberPlaylists) {
                NS_FavLinks.Controls.Categories.PlaylistMenu_Control o_playlistMenu_Control = new NS_FavLinks.Controls.Categories.PlaylistMenu_Control();
                o_playlistMenu_Control.curr_playlist = fav;
                o_playlistMenu_Control.control_width = playlist_width;
                o_playlistMenu_Control.Margin = new Thickness(5, piHeightOffset, 0, 0);
                catCol2_inner.Children.Add(o_playlistMenu_Control);
                // Entries stack 70 apart from a top of 5. Three playlists sit at 5, 75 and 145,
                // and the offset ends at 215.
                piHeightOffset = piHeightOffset + 70;
            }
            double catCol2_inner_Height = catCol2.Height;
            // With at least 40 free below the list, the label pins to the column bottom. Otherwise
            // it goes under the last entry and scrolls with it. At height 500 that means up to 6
            // playlists (offset 425) keep it pinned, while 7 (offset 495) push it to 495.
            if (piHeightOffset < catCol2_inner_Height - 40) {
                Label LBL_C2_Bottom = new Label();
                LBL_C2_Bottom.Name = "LBL_C2_Bottom";
                LBL_C2_Bottom.Content = "Playlists";
                LBL_C2_Bottom.FontSize = 24;
                LBL_C2_Bottom.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                LBL_C2_Bottom.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                LBL_C2_Bottom.Foreground = Brush_Manager.BRUSH_8d8d8d();
                LBL_C2_Bottom.Margin = new Thickness(10, 2, 0, 0);
                catCol2_inner.Children.Add(LBL_C2_Bottom);
            } else {
                Label LBL_C2_Bottom = new Label();
                LBL_C2_Bottom.Name = "LBL_C2_Bottom";
                LBL_C2_Bottom.Content = "Playlists";
                LBL_C2_Bottom.FontSize = 24;
                LBL_C2_Bottom.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                LBL_C2_Bottom.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                LBL_C2_Bottom.Foreground = Brush_Manager.BRUSH_8d8d8d();
                LBL_C2_Bottom.Margin = new Thickness(10, piHeightOffset, 0, 0);
                catCol2_inner.Children.Add(LBL_C2_Bottom);
            }
        }

        /// <summary>
        /// Brings the column back to its XAML state: no entries, label at the bottom.
        /// </summary>
        public void UnloadPlaylistData() {
            catCol2_inner.Children.Clear();
            Label LBL_C2_Bottom = new Label();
            LBL_C2_Bottom.Name = "LBL_C2_Bottom";
            LBL_C2_Bottom.Content = "Playlists";
            LBL_C2_Bottom.FontSize = 24;
            LBL_C2_Bottom.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            LBL_C2_Bottom.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            LBL_C2_Bottom.Foreground = Brush_Manager.BRUSH_8d8d8d();
            LBL_C2_Bottom.Margin = new Thickness(10, 2, 0, 0);
            catCol2_inner.Children.Add(LBL_C2_Bottom);
        }





        //Usual Layout Stuff
        public void ShowContent() {
            // Other window content is cleared first, so this screen is the only one visible.
            Model_Global.o_MainWindow.Clean_All_WindowContent();
            this.Visibility = System.Windows.Visibility.Visible;
        }
        public void HideContent() {
            this.Visibility = System.Windows.Visibility.Hidden;
        }
        private void Grid_MouseEnter(object sender, MouseEventArgs e) {
            // Only the hoverable Grid rows in the XAML use this handler, so the cast holds.
            Grid o_grid = (Grid)sender;
            o_grid.Background = Brush_Manager.BRUSH_ef9d0a();
        }
        private void Grid_MouseLeave(object sender, MouseEventArgs e) {
            Grid o_grid = (Grid)sender;
            o_grid.Background = Brush_Manager.BRUSH_b292929();
        }

        /// <summary>
        /// The header label and the icon share this handler and act like Cancel.
        /// </summary>
        private void i_CatsBtn_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            Model_Global.o_MainWindow.o_MainView.ShowContent(); //Show Main Content
            HideContent(); //Hide This Window
        }
    }
}
