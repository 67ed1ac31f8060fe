/*
 * Sends an error report through SyncManager only when the user's SubmitExceptions setting is "1".
 * Any failure here, including null settings, is swallowed.
 */
using System;

namespace FendaNia
{
    public class ErrorWriter
    {
        #region C-TOR
        public ErrorWriter()
        {
        }
        #endregion

        #region Methods
        public static void WriteError(string p_method, string p_exception, string p_params = "")
        {
            try
            {
                if (Root_Settings.o_currUserSetting.o_SubmitExceptions == "1")
                {
                    SyncManager sync = new SyncManager();
                    // Example: "v1.2::SyncManager:GetUserPlaylists | timeout | ".
                    string x_ex = Root_Settings.CURRENT_VERSION + "::" + p_method + " | " + p_exception + " | " + p_params;
                    sync.SubmitException(x_ex);
                }
            }
            catch
            {
               
            }
        }
        #endregion
    }
}
