/*
 * Talks to the remote service with HTTPS GET requests built from Root_Settings.HOST_NAME, escaping
 * the GUID or the exception text into the query string. GetUserPlaylists parses a body delimited
 * by '~' and '|' into c_PlaylistsInfo entries and appends them to the shared user settings.
 * TestConnection returns the login response body, and SubmitException sends an error text and is
 * what ErrorWriter calls. Each method disposes the response and the reader through using blocks.
 */
using System;
using System.Net;
using System.IO;

namespace FendaNia
{
    public class SyncManager
    {
      
        #region C-TOR
        public SyncManager()
        {
        }
        #endregion

        #region Methods

        #region GetUserPlaylists
        /// <summary>
        /// p_params must be an Array whose element 0 is the GUID string and element 1 the int user
        /// id; any other shape throws a cast exception that is only logged. Results go to
        /// Root_Settings.o_currUserSetting.memberPlaylists, which is not cleared first, so each
        /// call appends.
        /// </summary>
        public void GetUserPlaylists(object p_params)
        {
            try
            {
                #region Prepare GET string
                Array paramsArray = (Array)p_params;
                string p_GUID = (string)paramsArray.GetValue(0);
                int p_user_id = (int)paramsArray.GetValue(1);

                string request_string = PrepareRequest_GetUserPlaylists(p_GUID, p_user_id);
                #endregion

                #region Send Request
                System.Net.WebRequest req = System.Net.WebRequest.Create(request_string);
                String ret_value = "";
                using (System.Net.WebResponse resp = req.GetResponse())
                using (System.IO.StreamReader sr = new System.IO.StreamReader(resp.GetResponseStream()))
                {
                    ret_value = sr.ReadToEnd();
                }
                #endregion

                #region Response
                if (ret_value != null && ret_value != "")
                {
                    // The body is ID|Name entries joined by '~'. "12|Rock~15|Jazz" yields playlist
                    // 12 "Rock" and playlist 15 "Jazz". An empty trailing entry after a final '~'
                    // has one field and is skipped.
                    string[] arr = ret_value.Split('~');

                    foreach (string p_playlist in arr)
                    {
                        string[] p_playlist_arr = p_playlist.Split('|');

                        if (p_playlist_arr.Length >= 2)
                        {
                            c_PlaylistsInfo p = new c_PlaylistsInfo();
                            // A non-numeric ID throws here and ends the loop, but the playlists
                            // already added stay. Fields after the second are ignored, so a name
                            // containing '|' is cut short.
                            p.Playlist_ID = int.Parse(p_playlist_arr[0]);
                            p.Playlist_Name = p_playlist_arr[1];
                            p.Member_ID = p_user_id;
                            Root_Settings.o_currUserSetting.memberPlaylists.Add(p);
                        }
                    }
                }
                #endregion
            }
            catch (System.Exception exception)
            {
                // ErrorWriter logs through SubmitException on a new SyncManager.
                ErrorWriter.WriteError("SyncManager:GetUserPlaylists", exception.Message.ToString(), "");
            }

        }
        #endregion

        #region PrepareRequest_GetUserPlaylists
        private string PrepareRequest_GetUserPlaylists(string p_GUID, int p_user_id)
        {
            string request_string = "";

            // The user id goes into the path unescaped because it is an int; only the GUID needs
            // escaping.
            request_string = "https://" + Root_Settings.HOST_NAME + "/HypDesktop/dPlaylists/GetUserPlaylists/" + p_user_id + "?GUID=" + Uri.EscapeDataString(p_GUID);

            return request_string;
        }
        #endregion

        #region TestConnection
        /// <summary>
        /// Returns the raw response body, or an empty string on any failure but a network error,
        /// which reaches the caller as a WebException.
        /// </summary>
        public string TestConnection(string p_GUID)
        {
            string ret_value = "";

            try
            {
                string request_string = "https://" + Root_Settings.HOST_NAME + "/HypDesktop/dAccount/Login?GUID=" + Uri.EscapeDataString(p_GUID);
                System.Net.WebRequest req = System.Net.WebRequest.Create(request_string);
                using (System.Net.WebResponse resp = req.GetResponse())
                using (System.IO.StreamReader sr = new System.IO.StreamReader(resp.GetResponseStream()))
                {
                    ret_value = sr.ReadToEnd();
                }
            }
            catch (WebException)
            {
                // The bare throw keeps the original stack trace, so the caller can tell a network
                // failure apart from an empty body.
                throw;
            }
            catch (Exception)
            {
            }

            return ret_value;
        }
        #endregion

        #region SubmitException
        public string SubmitException(string p_exception)
        {
            string ret_value = "";

            try
            {
                // The whole message travels in the query string, so a long exception text makes a
                // long URL.
                string request_string = "https://" + Root_Settings.HOST_NAME + "/HypDesktop/dAccount/Exception?EXC=" + Uri.EscapeDataString(p_exception);
                System.Net.WebRequest req = System.Net.WebRequest.Create(request_string);
                using (System.Net.WebResponse resp = req.GetResponse())
                using (System.IO.StreamReader sr = new System.IO.StreamReader(resp.GetResponseStream()))
                {
                    ret_value = sr.ReadToEnd();
                }
            }
            catch (Exception)
            {
            }

            return ret_value;
        }
        #endregion
       
       
        #endregion

    }
}
