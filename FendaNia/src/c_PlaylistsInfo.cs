/*
 * One playlist parsed from the GetUserPlaylists response, tagged with the requesting member id.
 */
namespace FendaNia
{
    public class c_PlaylistsInfo
    {
        public int Playlist_ID;
        public int Member_ID;
        public string Playlist_Name = "";

        public c_PlaylistsInfo()
        {
        }
    }
}
