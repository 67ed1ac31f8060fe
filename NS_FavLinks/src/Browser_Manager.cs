/*
 * Opens a link URL in an external process, either with the executable path of a named browser from
 * the current user's settings or with the shell's default handler, then switches the window to
 * small screen mode.
 */
using System;
using FendaNia;

using NS_FavLinks.View;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using NS_FavLinks.application_run_sequence;
namespace NS_FavLinks
{
    public class Browser_Manager
    {

        public Browser_Manager()
        {

           

        }
        public static void Open_Link(string p_LinkUrl,int link_id,string p_OpenPopup, string p_BrowserName = "")
        {
            string path = "";
            // An empty URL returns at once, so nothing is launched and the window size is left as
            // it was.
            if (p_LinkUrl == "")
            {
                return;
            }
            if (p_BrowserName != "")
            {
                // There is no break, so if several entries share the name, the last one's path
                // wins.
                foreach (c_Browser browsers in Root_Settings.o_currUserSetting.o_browsers_arr)
                {
                    if (browsers.o_BrowserName == p_BrowserName)
                    {
                        path = browsers.o_BrowserPath;
                    }
                }

                if (!path.Equals(""))
                {
                    // Double quotes in the URL become %22 so the whole URL stays one quoted
                    // command-line argument.
                    Process.Start(path, "\"" + p_LinkUrl.Replace("\"", "%22") + "\"");
                }
                else
                {
                    Process.Start(p_LinkUrl);
                }
            }
            else
            {
                Process.Start(p_LinkUrl);
            }

           
            application_run_sequence.window_size_management.OpenWindowSmallScreen();
        }
    }
}
