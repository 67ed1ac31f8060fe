/*
 * Loads and saves the settings record in the SETTINGS table of the same local, encrypted SQL
 * Server Compact file that Analytics_Manager uses. GetUserSettings reads every row through
 * Get_Data and keeps the last one. SaveUserSettings overwrites the columns from a c_UserSettings
 * with one parameterised UPDATE. Both open a fresh connection on each call, close it in finally,
 * and report errors through ErrorWriter instead of throwing, so callers get defaults or false
 * rather than exceptions. The Browsers column is read but never written back.
 */
using System;
using System.Data.SqlServerCe;
using System.Data;

namespace FendaNia
{
    public class UserSettings_Manager
    {
      
        #region Properties
        /// <summary>
        /// Built once by the constructor, and each call opens its own connection from it.
        /// </summary>
        string connString = "";
        #endregion

        #region C-TOR
        public UserSettings_Manager()
        {
            // This is the same file path and options as Analytics_Manager, so both managers work
            // on one database.
            connString = "Data Source='" + Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Quatemex-Desktop\data\quatemex_desktop.sdf'; LCID=1033;  Password=DB_PASSWORD_PLACEHOLDER; Encrypt = TRUE;";
            
        }
        #endregion

        #region Methods

        #region Get_Data
        private c_UserSettings Get_Data(SqlCeDataReader reader)
        {
            // A column that is DBNull keeps the c_UserSettings default, an empty string or zero.
            // The casts expect text columns for flags and names and int columns for CurrentProfile
            // and the two Hyp IDs. A mismatch throws InvalidCastException, which GetUserSettings
            // catches.
            c_UserSettings ret_value = new c_UserSettings();

            if (reader["KeysCombination"] != System.DBNull.Value)
            {
                ret_value.o_KeysCombination = (string)reader["KeysCombination"];
            }

            if (reader["CategoriesLayout"] != System.DBNull.Value)
            {
                ret_value.o_CategoriesLayout = (string)reader["CategoriesLayout"];
            }

            if (reader["WindowPositionTopMost"] != System.DBNull.Value)
            {
                ret_value.o_WindowPositionTopMost = (string)reader["WindowPositionTopMost"];
            }

            if (reader["SyncEnabled"] != System.DBNull.Value)
            {
                ret_value.o_SyncEnabled = (string)reader["SyncEnabled"];
            }

            if (reader["User_GUID"] != System.DBNull.Value)
            {
                ret_value.o_User_GUID = (string)reader["User_GUID"];
            }

            if (reader["Order"] != System.DBNull.Value)
            {
                ret_value.o_Order = (string)reader["Order"];
            }

            if (reader["SubmitExceptions"] != System.DBNull.Value)
            {
                ret_value.o_SubmitExceptions = (string)reader["SubmitExceptions"];
            }

            if (reader["AutoStartUp"] != System.DBNull.Value)
            {
                ret_value.o_AutoStartUp = (string)reader["AutoStartUp"];
            }

            if (reader["CurrentProfile"] != System.DBNull.Value)
            {
                ret_value.o_CurrentProfile = (int)reader["CurrentProfile"];
            }

            if (reader["PlayBrowserVersion"] != System.DBNull.Value)
            {
                ret_value.o_PlayBrowserVersion = (string)reader["PlayBrowserVersion"];
            }

            if (reader["Browsers"] != System.DBNull.Value)
            {
                // Browsers holds comma-separated Name=Path pairs; "A=C:\a.exe,B=D:\b.exe" yields
                // two c_Browser entries.
                string p_browsers = (string)reader["Browsers"];

                // An empty Browsers string splits into one empty piece, which has no '=' and adds
                // nothing.
                string[] s_browsers = p_browsers.Split(',');

                foreach (string p_browser in s_browsers)
                {
                    // Only the first two pieces split on '=' are used, so a path containing '=' is
                    // cut there. A piece with no '=' is skipped rather than added with an empty
                    // path.
                    string[] a_browser = p_browser.Split('=');

                    try
                    {
                        if (a_browser.Length > 1)
                        {
                            c_Browser browser = new c_Browser();
                            browser.o_BrowserName = a_browser[0];
                            browser.o_BrowserPath = a_browser[1];

                            // Entries are appended in column order, duplicates included.
                            ret_value.o_browsers_arr.Add(browser);
                        }
                    }
                    catch (Exception)
                    {

                    }

                }
            }

            if (reader["EnableAnalytics"] != System.DBNull.Value)
            {
                ret_value.o_EnableAnalytics = (string)reader["EnableAnalytics"];
            }

            if (reader["HypMember_ID"] != System.DBNull.Value)
            {
                ret_value.o_HypMember_ID = (int)reader["HypMember_ID"];
            }

            if (reader["HypPlaylist_ID"] != System.DBNull.Value)
            {
                ret_value.o_HypPlaylist_ID = (int)reader["HypPlaylist_ID"];
            }

            if (reader["HypUser_Name"] != System.DBNull.Value)
            {
                ret_value.o_HypUser_Name = (string)reader["HypUser_Name"];
            }

            return ret_value;
        }
        #endregion

        #region GetUserSettings
        /// <summary>
        /// Returns a fresh default c_UserSettings when the table is empty or the first row cannot
        /// be read, so the caller cannot tell a failure from an empty table.
        /// </summary>
        public c_UserSettings GetUserSettings()
        {
            c_UserSettings ret_value = new c_UserSettings();
            SqlCeConnection conn = new SqlCeConnection(connString);
            SqlCeDataReader reader = null;
            try
            {
                conn.Open();
                var query = "";

                query += " SELECT * FROM SETTINGS ";

                SqlCeCommand cmd = new SqlCeCommand(query, conn);

                reader = cmd.ExecuteReader();

                // Each row replaces ret_value, so with rows A then B the result is B. If mapping B
                // throws, the result is A.
                while (reader.Read())
                {
                    ret_value = Get_Data(reader);
                }
            }
            catch (Exception exception)
            {
                ErrorWriter.WriteError("UserSettings_Management:GetUserSettings", exception.Message.ToString(), "");
            }
            finally
            {
                // reader is still null when the code never reached ExecuteReader, for example when
                // Open failed.
                if (reader != null)
                {
                    reader.Close();
                }

                // State is checked so that a connection that never opened is not closed.
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
            }

            return ret_value;
        }
        #endregion

        #region SaveUserSettings
        /// <summary>
        /// Writes every column from p_userSettings, so pass a fully loaded object, not a partly
        /// filled one. The update has no row filter, so every row gets these values. An empty table
        /// gets no row inserted. Returns false when the database cannot be opened or updated.
        /// </summary>
        public bool SaveUserSettings(c_UserSettings p_userSettings)
        {
            // The value starts true and only the catch sets it false, so an UPDATE that matched no
            // row still returns true.
            bool ret_value = true;
            SqlCeConnection conn = new SqlCeConnection(connString);
            try
            {
                conn.Open();

                var query = "";
                query += " UPDATE SETTINGS ";
                query += " SET ";
                query += " [KeysCombination] = @p_KeysCombination, ";
                query += " [CategoriesLayout] = @p_CategoriesLayout, ";
                query += " [WindowPositionTopMost] = @P_WindowPositionTopMost, ";
                query += " [SyncEnabled] = @p_SyncEnabled, ";
                query += " [User_GUID] = @p_User_GUID, ";
                // Order is bracketed because ORDER is a reserved SQL keyword.
                query += " [Order] = @p_Order, ";
                query += " [SubmitExceptions] = @p_SubmitExceptions, ";
                query += " [AutoStartUp] = @p_AutoStartUp, ";
                query += " [CurrentProfile] = @p_CurrentProfile, ";
                query += " [PlayBrowserVersion] = @p_PlayBrowserVersion, ";
                query += " [EnableAnalytics] = @p_EnableAnalytics, ";
                query += " [HypMember_ID] = @p_HypMember_ID, ";
                query += " [HypPlaylist_ID] = @p_HypPlaylist_ID, ";
                query += " [HypUser_Name] = @p_HypUser_Name ";

                // The parameter types match how Get_Data casts each column back: NVarChar for the
                // string fields, Int for CurrentProfile and the two Hyp IDs.
                SqlCeCommand cmd = new SqlCeCommand(query, conn);
                cmd.Parameters.Add("@p_KeysCombination", SqlDbType.NVarChar).Value = p_userSettings.o_KeysCombination;
                cmd.Parameters.Add("@p_CategoriesLayout", SqlDbType.NVarChar).Value = p_userSettings.o_CategoriesLayout;
                // This name uses a capital P, unlike the others, and it matches the placeholder in
                // the query text exactly.
                cmd.Parameters.Add("@P_WindowPositionTopMost", SqlDbType.NVarChar).Value = p_userSettings.o_WindowPositionTopMost;
                cmd.Parameters.Add("@p_SyncEnabled", SqlDbType.NVarChar).Value = p_userSettings.o_SyncEnabled;
                cmd.Parameters.Add("@p_User_GUID", SqlDbType.NVarChar).Value = p_userSettings.o_User_GUID;
                cmd.Parameters.Add("@p_Order", SqlDbType.NVarChar).Value = p_userSettings.o_Order;
                cmd.Parameters.Add("@p_SubmitExceptions", SqlDbType.NVarChar).Value = p_userSettings.o_SubmitExceptions;
                cmd.Parameters.Add("@p_AutoStartUp", SqlDbType.NVarChar).Value = p_userSettings.o_AutoStartUp;
                // Browsers, o_runtimeSettings and memberPlaylists are not part of this UPDATE, so
                // changes to them on p_userSettings are not saved here.
                cmd.Parameters.Add("@p_CurrentProfile", SqlDbType.Int).Value = p_userSettings.o_CurrentProfile;
                cmd.Parameters.Add("@p_PlayBrowserVersion", SqlDbType.NVarChar).Value = p_userSettings.o_PlayBrowserVersion;
                cmd.Parameters.Add("@p_EnableAnalytics", SqlDbType.NVarChar).Value = p_userSettings.o_EnableAnalytics;
                cmd.Parameters.Add("@p_HypMember_ID", SqlDbType.Int).Value = p_userSettings.o_HypMember_ID;
                cmd.Parameters.Add("@p_HypPlaylist_ID", SqlDbType.Int).Value = p_userSettings.o_HypPlaylist_ID;
                cmd.Parameters.Add("@p_HypUser_Name", SqlDbType.NVarChar).Value = p_userSettings.o_HypUser_Name;

                cmd.ExecuteNonQuery();
            }
            catch (Exception exception)
            {
                // The failure goes to ErrorWriter, which sends it only when SubmitExceptions is
                // "1".
                ErrorWriter.WriteError("Profile_Manangement:UpdateProfile", exception.Message.ToString(), "");
                ret_value = false;
            }
            finally
            {
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
            }


            return ret_value;
        }
        #endregion

        #endregion
    }
}
