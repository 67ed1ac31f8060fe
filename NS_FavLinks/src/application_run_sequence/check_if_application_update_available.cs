/*
 * Checks once at startup whether a newer application version exists. Setup starts a worker thread
 * that sends the current version to a web service and sets isNewVersionAvailable when the reply
 * says so. It also starts a Windows Forms timer that polls every two seconds until the thread has
 * ended. The timer then stops and disposes itself, and shows the SystemUpdate element if the flag
 * was set.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Reflection;
using FendaNia;

namespace NS_FavLinks.application_run_sequence
{
    public class check_if_application_update_available
    {

        

        static System.Windows.Forms.Timer _thread_Timer;
        static Thread check_thread;
        public static void Setup()
        {

            string version = "";
            // Major and Minor are joined with no separator, so version 2.13 is sent as "213".
            version = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString() + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString();
            check_thread = new Thread(GetLatestAppVersion);
            check_thread.Start(version);

            _thread_Timer = new System.Windows.Forms.Timer();
            _thread_Timer.Interval = 2 * 1000; //2 Sec
            _thread_Timer.Enabled = true;
            _thread_Timer.Tick += new EventHandler(_thread_Timer_Tick);
        }
        public static void GetLatestAppVersion(Object p_params)
        {

            try
            {

                string strURL = "http://www.playlists.example/Acct/Interface/VersionCheck.aspx?Version="+Uri.EscapeDataString(p_params.ToString());
                WebRequest req = System.Net.WebRequest.Create(strURL);
                string resStr = "";
                using (WebResponse resGet = req.GetResponse())
                using (System.IO.StreamReader sr = new System.IO.StreamReader(resGet.GetResponseStream()))
                {
                    resStr = sr.ReadToEnd();
                }

                

                 // Only this exact reply sets the flag; any other text, or a failed request,
                 // leaves it unchanged.
                 if (resStr == "TRUE NEW VERSION")
                            {
                                Root_Settings.o_currUserSetting.o_runtimeSettings.isNewVersionAvailable = true;
                            }
            }
            catch (Exception Err)
            {
                ErrorWriter.WriteError("check_if_application_update_available:GetLatestAppVersion", Err.Message.ToString(), "");
            }
        }
        /// <summary>
        /// The Forms timer raises Tick on the thread that runs its message loop, so the UI is
        /// changed here and not on the worker thread.
        /// </summary>
        static void _thread_Timer_Tick(object sender, EventArgs e)
        {
            if(check_thread!=null)
            {
                if(!check_thread.IsAlive)
                {

                    _thread_Timer.Stop();
                    _thread_Timer.Enabled = false;
                    _thread_Timer.Dispose();
                    if (Root_Settings.o_currUserSetting.o_runtimeSettings.isNewVersionAvailable)
                    {
                        Model_Global.o_MainWindow.o_SettingsView.SystemUpdate.Visibility = System.Windows.Visibility.Visible;
                    }
                }
            }
            else
            {
                // With no thread recorded, the timer stops at its first tick and acts on whatever
                // the flag already holds.
                _thread_Timer.Stop();
                _thread_Timer.Enabled = false;
                _thread_Timer.Dispose();
                if (Root_Settings.o_currUserSetting.o_runtimeSettings.isNewVersionAvailable)
                {
                    Model_Global.o_MainWindow.o_SettingsView.SystemUpdate.Visibility = System.Windows.Visibility.Visible;
                }
            }
            
        }
    }
}
