/*
 * Holds global static state: the current user's settings object, which the managers and
 * ErrorWriter read, and constants for the service host and version. It also works out the settings
 * window size from screen metrics and the WindowPositionTopMost setting.
 */
using System.Windows;

namespace FendaNia
{
    public class Root_Settings
    {
        public static c_UserSettings o_currUserSetting = new c_UserSettings();
        public const string DEF_IMAGE_NAME = "Fav-LinksDefault.png";
        public static ActiveView o_ACTIVE_VIEW = ActiveView.PLAYER;
        public const string HOST_NAME = "playlists.example";
        public const string CURRENT_VERSION = "v1.2";
      

        /// <summary>
        /// The width follows the work area, capped at 1120, only when WindowPositionTopMost is "0".
        /// A work area 1366 wide gives 1120, and one 1024 wide gives 1024. Any other value,
        /// including the empty default, or null settings give the full primary screen width.
        /// </summary>
        public static double GetSettingsWindowWidth()
        {
            double p_width = SystemParameters.PrimaryScreenWidth;

            if (o_currUserSetting != null && o_currUserSetting.o_WindowPositionTopMost == "0")
            {
                p_width = SystemParameters.WorkArea.Width;

                if (p_width >= 1120)
                {
                    p_width = 1120;
                }
            }
            else
            {
                p_width =SystemParameters.PrimaryScreenWidth;
            }

            return p_width;
        }

        /// <summary>
        /// Same rule for height, capped at 760.
        /// </summary>
        public static double GetSettingsWindowHeight()
        {
            double p_height = SystemParameters.PrimaryScreenHeight;

            if (o_currUserSetting != null && o_currUserSetting.o_WindowPositionTopMost == "0")
            {
                p_height = SystemParameters.WorkArea.Height;

                if (p_height >= 760)
                {
                    p_height = 760;
                }
            }
            else
            {
                p_height = SystemParameters.PrimaryScreenHeight;
            }

            return p_height;
        }

    }
}
