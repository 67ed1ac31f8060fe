/*
 * Loads the user settings into Root_Settings at startup. When sync is on and a user key is stored,
 * it fetches that member's playlists on a background thread. A Windows Forms timer polls the
 * shared settings until playlists arrive, then tells the main window's categories to load them.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using FendaNia;

namespace NS_FavLinks.application_run_sequence
{
    public class get_current_user_settings
    {
        private static UserSettings_Manager o_settingsManager = new UserSettings_Manager();
        private static System.Windows.Forms.Timer _asyncPlaylists_Timer;

        public get_current_user_settings() { }

        public static void Setup()
        {
            // Must run before anything reads Root_Settings.o_currUserSetting; the tick handler
            // depends on it.
            FendaNia.Root_Settings.o_currUserSetting = o_settingsManager.GetUserSettings();


            // Login - verify user and grab playlists from user account
            if (FendaNia.Root_Settings.o_currUserSetting.o_SyncEnabled == "1" && FendaNia.Root_Settings.o_currUserSetting.o_User_GUID != "")
            {
               // Call login code.
                FendaNia.SyncManager syncMgr = new SyncManager();
                // Packed as one object array because a parameterized thread start takes a single
                // argument, holding the user key followed by the member ID.
                Object[] o_params = { FendaNia.Root_Settings.o_currUserSetting.o_User_GUID, FendaNia.Root_Settings.o_currUserSetting.o_HypMember_ID };
                Thread t = new Thread(syncMgr.GetUserPlaylists);
                t.Start(o_params);
                
                // Start Async timer...
                _asyncPlaylists_Timer = new System.Windows.Forms.Timer();
                // The first check comes after half a second; every later check waits two seconds.
                _asyncPlaylists_Timer.Interval = 500;
                _asyncPlaylists_Timer.Enabled = true;
                _asyncPlaylists_Timer.Tick += new EventHandler(_asyncPlaylists_Timer_Tick);
            }
        }

        static void _asyncPlaylists_Timer_Tick(object sender, EventArgs e)
        {
            // Keeps polling while the list is empty, so an account with no playlists leaves the
            // timer running.
            if (Root_Settings.o_currUserSetting.memberPlaylists.Count > 0)
            {
                _asyncPlaylists_Timer.Stop();
                _asyncPlaylists_Timer.Enabled = false;

                // The Forms timer ticks on the thread that created it, so the main window is
                // updated from the UI thread.
                Model_Global.o_MainWindow.o_HypCategories.LoadPlaylistData();   
            }
            else
            {
                _asyncPlaylists_Timer.Interval = 2000;
            }
        }
    }
}
