using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using FendaNia;
using NS_FavLinks.application_run_sequence;
using PlaylistsServer;
using Xunit;

namespace FavLinks.Tests
{
    /// <summary>
    /// Starts the stand-in server as the proxy, and trusts its certificate and no other.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        readonly TcpListener listener;
        readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;

        public ServerFixture()
        {
            File.Delete(Server.LogPath);
            listener = Server.Start(0);
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            string thumbprint = new X509Certificate2(Server.CertificatePath, Server.CertificatePassword).Thumbprint;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => new X509Certificate2(certificate).Thumbprint == thumbprint;
        }

        public static string Log()
        {
            return File.Exists(Server.LogPath) ? File.ReadAllText(Server.LogPath) : "";
        }

        public void Dispose()
        {
            listener.Stop();
            WebRequest.DefaultWebProxy = previousProxy;
            ServicePointManager.ServerCertificateValidationCallback = null;
        }
    }

    [Collection("Quatemex-Desktop")]
    public class NetworkTests : IClassFixture<ServerFixture>
    {
        // Accounts and the latest version (13) come from stubs/PlaylistsServer/PlaylistsServer.data.
        static readonly string AmyGuid = "amy~" + EncryptionManager.EncryptString("amy", "secret");

        [Fact]
        public void TestConnection_AnswersSuccessWithTheAccountIds_OnlyForTheRightPassword()
        {
            SyncManager sync = new SyncManager();

            Assert.Equal("SUCCESS|12|7|amy", sync.TestConnection(AmyGuid));
            Assert.DoesNotContain("SUCCESS", sync.TestConnection("amy~" + EncryptionManager.EncryptString("amy", "wrong")));
        }

        [Fact]
        public void Setup_WithSyncOn_LoadsTheSettingsAndFetchesTheMembersPlaylists()
        {
            QuatemexFolder.Install();
            UserSettings_Manager manager = new UserSettings_Manager();
            c_UserSettings settings = manager.GetUserSettings();
            settings.o_SyncEnabled = "1";
            settings.o_User_GUID = AmyGuid;
            settings.o_HypMember_ID = 12;
            manager.SaveUserSettings(settings);

            get_current_user_settings.Setup();

            Assert.Equal(AmyGuid, Root_Settings.o_currUserSetting.o_User_GUID);
            for (int i = 0; i < 50 && Root_Settings.o_currUserSetting.memberPlaylists.Count < 2; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(2, Root_Settings.o_currUserSetting.memberPlaylists.Count);
            Assert.Equal(15, Root_Settings.o_currUserSetting.memberPlaylists[1].Playlist_ID);
            Assert.Equal("Late Night Jazz", Root_Settings.o_currUserSetting.memberPlaylists[1].Playlist_Name);
            Assert.Equal(12, Root_Settings.o_currUserSetting.memberPlaylists[1].Member_ID);
        }

        [Fact]
        public void WriteError_ReachesTheServer_OnlyWhenSubmitExceptionsIsOne()
        {
            Root_Settings.o_currUserSetting = new c_UserSettings { o_SubmitExceptions = "0" };
            ErrorWriter.WriteError("NetworkTests:Off", "kept back", "");
            Root_Settings.o_currUserSetting.o_SubmitExceptions = "1";
            ErrorWriter.WriteError("NetworkTests:On", "sent & kept", "p=1");

            Assert.Contains("EXCEPTION v1.2::NetworkTests:On | sent & kept | p=1", ServerFixture.Log());
            Assert.DoesNotContain("NetworkTests:Off", ServerFixture.Log());
        }

        [Fact]
        public void GetLatestAppVersion_SetsTheFlag_OnlyWhenTheServersVersionIsNewer()
        {
            Root_Settings.o_currUserSetting = new c_UserSettings();
            check_if_application_update_available.GetLatestAppVersion("13");
            Assert.False(Root_Settings.o_currUserSetting.o_runtimeSettings.isNewVersionAvailable);

            check_if_application_update_available.GetLatestAppVersion("12");
            Assert.True(Root_Settings.o_currUserSetting.o_runtimeSettings.isNewVersionAvailable);
        }

        [Fact]
        public void Install_SendsTheInstallNotice()
        {
            QuatemexFolder.Install();

            Assert.Contains("NOTICE INSTALL", ServerFixture.Log());
        }
    }
}
