/*
 * In-memory copy of the SETTINGS row, filled by UserSettings_Manager.Get_Data and saved by
 * SaveUserSettings. Flags are strings compared with "0" or "1". o_runtimeSettings and
 * memberPlaylists live only in memory, and o_browsers_arr is loaded from the Browsers column but
 * not saved.
 */
using System.Collections.Generic;

namespace FendaNia
{
    public class c_UserSettings
    {
        public string o_KeysCombination = "";
        public string o_CategoriesLayout = "";
        public string o_WindowPositionTopMost = "";
        public string o_User_GUID = "";
        public string o_SyncEnabled = "";
        public string o_Order = "";
        public string o_SubmitExceptions = "";
        public string o_AutoStartUp = "";
        public int o_CurrentProfile;
        public List<c_Browser> o_browsers_arr = new List<c_Browser>();
        public string o_EnableAnalytics = "";
        public c_RuntimeSettings o_runtimeSettings = new c_RuntimeSettings();
        public string o_PlayBrowserVersion = "";
        public int o_HypMember_ID;
        public int o_HypPlaylist_ID;
        public string o_HypUser_Name = "";

        public List<c_PlaylistsInfo> memberPlaylists = new List<c_PlaylistsInfo>();

        public c_UserSettings()
        {
        }
    }
}
