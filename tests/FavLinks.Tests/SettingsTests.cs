using System;
using System.Data;
using System.Data.SqlServerCe;
using System.IO;
using FendaNia;
using Xunit;

namespace FavLinks.Tests
{
    [Collection("Quatemex-Desktop")]
    public class SettingsTests
    {
        [Fact]
        public void Install_MakesFoldersDatabaseAndImage_WithTheSetupParameters_AndUninstallRemovesThem()
        {
            QuatemexFolder.Install("AUTOSTARTUP=1", "EXCSUB=1");

            foreach (string folder in new[] { "data", "imgs", "slides" })
            {
                Assert.True(Directory.Exists(Path.Combine(QuatemexFolder.Root, folder)), folder);
            }
            Assert.True(File.Exists(Path.Combine(QuatemexFolder.Root, "data", "quatemex_desktop.sdf")));
            Assert.True(File.Exists(Path.Combine(QuatemexFolder.Root, "imgs", Root_Settings.DEF_IMAGE_NAME)));

            c_UserSettings settings = new UserSettings_Manager().GetUserSettings();
            Assert.Equal("1", settings.o_AutoStartUp);
            Assert.Equal("1", settings.o_SubmitExceptions);
            Assert.Equal("Z+X", settings.o_KeysCombination);
            Assert.Equal("NewToOld", settings.o_Order);
            Assert.Equal("1", settings.o_EnableAnalytics);

            InstallerHost.Program.Main(new[] { "uninstall" });
            Assert.False(Directory.Exists(QuatemexFolder.Root));
        }

        [Fact]
        public void Install_WithoutParameters_StoresZeroForBoth()
        {
            QuatemexFolder.Install();

            c_UserSettings settings = new UserSettings_Manager().GetUserSettings();
            Assert.Equal("0", settings.o_AutoStartUp);
            Assert.Equal("0", settings.o_SubmitExceptions);
        }

        [Fact]
        public void SaveUserSettings_IsReadBackByGetUserSettings_AndFailsWithoutTheDatabase()
        {
            QuatemexFolder.Install("AUTOSTARTUP=0");
            UserSettings_Manager manager = new UserSettings_Manager();
            c_UserSettings settings = manager.GetUserSettings();
            settings.o_KeysCombination = "Q+W";
            settings.o_WindowPositionTopMost = "1";
            settings.o_SyncEnabled = "1";
            settings.o_User_GUID = "amy~abc=";
            settings.o_HypMember_ID = 12;
            settings.o_HypPlaylist_ID = 7;
            settings.o_HypUser_Name = "amy";

            Assert.True(manager.SaveUserSettings(settings));

            c_UserSettings read = manager.GetUserSettings();
            Assert.Equal("Q+W", read.o_KeysCombination);
            Assert.Equal("1", read.o_WindowPositionTopMost);
            Assert.Equal("1", read.o_SyncEnabled);
            Assert.Equal("amy~abc=", read.o_User_GUID);
            Assert.Equal(12, read.o_HypMember_ID);
            Assert.Equal(7, read.o_HypPlaylist_ID);
            Assert.Equal("amy", read.o_HypUser_Name);
            Assert.Equal("NewToOld", read.o_Order);

            // Without the database file the save fails, and says so.
            QuatemexFolder.Clean();
            Assert.False(manager.SaveUserSettings(read));
        }

        [Fact]
        public void GetUserSettings_SplitsBrowsersIntoNamePathPairs()
        {
            QuatemexFolder.Install();
            string connString = "Data Source='" + Path.Combine(QuatemexFolder.Root, "data", "quatemex_desktop.sdf") + "';";
            SqlCeConnection conn = new SqlCeConnection(connString);
            conn.Open();
            SqlCeCommand cmd = new SqlCeCommand("UPDATE SETTINGS SET [Browsers] = @p_Browsers", conn);
            cmd.Parameters.Add("@p_Browsers", SqlDbType.NVarChar).Value = "A=/usr/bin/a,no-pair,B=/usr/bin/b=x";
            cmd.ExecuteNonQuery();
            conn.Close();

            c_UserSettings read = new UserSettings_Manager().GetUserSettings();

            Assert.Equal(2, read.o_browsers_arr.Count);
            Assert.Equal("A", read.o_browsers_arr[0].o_BrowserName);
            Assert.Equal("/usr/bin/a", read.o_browsers_arr[0].o_BrowserPath);
            Assert.Equal("B", read.o_browsers_arr[1].o_BrowserName);
            Assert.Equal("/usr/bin/b", read.o_browsers_arr[1].o_BrowserPath);
        }

        [Fact]
        public void GetUserSettings_WithNoDatabaseFile_ReturnsDefaults()
        {
            QuatemexFolder.Clean();

            c_UserSettings read = new UserSettings_Manager().GetUserSettings();

            Assert.Equal("", read.o_KeysCombination);
            Assert.Equal("", read.o_AutoStartUp);
            Assert.Equal(0, read.o_HypMember_ID);
            Assert.False(Directory.Exists(QuatemexFolder.Root));
        }

        [Fact]
        public void AddNewAnalyticsRecord_ReturnsTheNewIdentities()
        {
            QuatemexFolder.Install();
            Analytics_Manager analytics = new Analytics_Manager(DateTime.Now);

            Assert.Equal(1, analytics.AddNewAnalyticsRecord(new c_Analytics { o_visitTime = DateTime.Now, o_Link_ID = 5 }));
            Assert.Equal(2, analytics.AddNewAnalyticsRecord(new c_Analytics { o_clickType = (ClickType)3 }));
        }

        [Fact]
        public void EncryptString_IsDeterministic_AndDependsOnThePassword()
        {
            string once = EncryptionManager.EncryptString("amy", "secret");

            Assert.Equal(once, EncryptionManager.EncryptString("amy", "secret"));
            Assert.NotEqual(once, EncryptionManager.EncryptString("amy", "other"));
            Assert.NotEqual(once, EncryptionManager.EncryptString("bob", "secret"));
            Assert.NotEmpty(Convert.FromBase64String(once));
        }
    }
}
