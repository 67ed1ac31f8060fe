/*
 * Prepares per-user state during setup. Three static Setup methods each take the running
 * Installer: two read one installer parameter, default it to "0" when missing, and write it into
 * the user settings through UserSettings_Manager. The third builds the data folders under the
 * user's Personal folder, copies a default image there, and creates an encrypted SQL Server
 * Compact database with a settings row and an analytics table. The caller runs the folder and
 * database step first, and that step leaves its connection string in a static field.
 */
using System;
using System.Configuration.Install;

using System.IO;
using Microsoft.Win32;
using FendaNia;


namespace Fav_Links_onSetupMaint.application_run_sequence
{
    /// <summary>
    /// Copies the AUTOSTARTUP installer argument into the stored user settings.
    /// </summary>
    public class Setup_RunOnStartup
    {
        public Setup_RunOnStartup()
        {
        }



        /// <summary>
        /// Loads the current settings, replaces only the auto-start value and saves the whole
        /// object back; there is no try block here, so a failure to load or save leaves this
        /// method, and the Install call that ran it, with an exception.
        /// </summary>
        public static void Setup( Installer p_installer )
        {
            c_UserSettings settings;
            UserSettings_Manager setts = new UserSettings_Manager();
            settings = setts.GetUserSettings();
            // Parameters is a string dictionary, so a key missing from the installer arguments
            // gives null; both null and "" fall back to "0", while any other text, such as "1", is
            // stored as given.
            string AutoStartValue = p_installer.Context.Parameters["AUTOSTARTUP"];

            if (string.IsNullOrEmpty(AutoStartValue))
            {
                AutoStartValue = "0";
            }
            
            settings.o_AutoStartUp = AutoStartValue;
            setts.SaveUserSettings(settings);

        }
    }


    public class Setup_ErrorsSubmitting
    {

        public Setup_ErrorsSubmitting()
        {
        }



        /// <summary>
        /// Same load, set and save sequence as the auto-start step, but for EXCSUB, and every
        /// exception is caught and dropped so the settings keep their earlier value.
        /// </summary>
        public static void Setup(Installer p_installer)
        {
            try
            {
                c_UserSettings settings;
                UserSettings_Manager setts = new UserSettings_Manager();
                settings = setts.GetUserSettings();
                string ExcSubmitting = p_installer.Context.Parameters["EXCSUB"];

                if (string.IsNullOrEmpty(ExcSubmitting))
                {
                    ExcSubmitting = "0";
                }

                settings.o_SubmitExceptions = ExcSubmitting;
                setts.SaveUserSettings(settings);
            }
            catch (Exception)
            {
            }

        }
    }

    /// <summary>
    /// Makes the folders, default image and database that the app expects under the user's Personal
    /// folder.
    /// </summary>
    public class check_if_folders_exist
    {

        /// <summary>
        /// Set only once the database step is reached, and set before the database is created, so
        /// it holds the string even if creation then fails; it stays "" if an earlier step throws.
        /// </summary>
        public static string connString = "";

        public check_if_folders_exist()
        {
        }


        public static void Setup(Installer p_installer)
        {

            string QuatemexFolderCreateAt = "";
            // Personal resolves to the user's documents folder, so every path below is per user.
            QuatemexFolderCreateAt = System.Environment.GetFolderPath(
                                        System.Environment.SpecialFolder.Personal);
            

            // Any exception inside this try ends the remaining steps silently; for example, if the
            // data folder cannot be made, no image is copied and no database is created.
            try
            {
                // if main directory does not exist create it

                // 1. create dir QuatemexFolderCreateAt + "\\Quatemex-Desktop";
                DirectoryInfo dir_QuatemexDesktop = new DirectoryInfo(QuatemexFolderCreateAt + "\\Quatemex-Desktop");
                // Each folder is checked and created in turn, parent first, and imgs must exist
                // before step 5 copies into it.
                if (dir_QuatemexDesktop.Exists == false)
                {
                    dir_QuatemexDesktop.Create();
                }

                // 2. create dir QuatemexFolderCreateAt + "\\Quatemex-Desktop\\data";
                DirectoryInfo dir_QuatemexData = new DirectoryInfo(QuatemexFolderCreateAt + "\\Quatemex-Desktop\\data");
                if (dir_QuatemexData.Exists == false)
                {
                    dir_QuatemexData.Create();
                }

                // 3. create dir QuatemexFolderCreateAt + "\\Quatemex-Desktop\\imgs";
                DirectoryInfo dir_QuatemexImgs = new DirectoryInfo(QuatemexFolderCreateAt + "\\Quatemex-Desktop\\imgs");
                if (dir_QuatemexImgs.Exists == false)
                {
                    dir_QuatemexImgs.Create();
                }

                // 4. create dir QuatemexFolderCreateAt + "\\Quatemex-Desktop\\slides";
                DirectoryInfo dir_QuatemexSlides = new DirectoryInfo(QuatemexFolderCreateAt + "\\Quatemex-Desktop\\slides");
                if (dir_QuatemexSlides.Exists == false)
                {
                    dir_QuatemexSlides.Create();
                }

                // 5. copy Fav-LinksDefault.png, if it does not exist
                FileInfo _chkfile = new FileInfo(QuatemexFolderCreateAt + "\\Quatemex-Desktop\\imgs\\" + Root_Settings.DEF_IMAGE_NAME);
                FileInfo _sourcefile;
                if (_chkfile.Exists == false)
                {
                    // The source is looked up in an imgs folder beside the running assembly; if it
                    // is not there, nothing is copied and no error is raised, and an existing
                    // target is never replaced because this branch runs only when the target is
                    // missing.
                    _sourcefile = new FileInfo(Path.GetDirectoryName(
                                            System.Reflection.Assembly.GetExecutingAssembly().Location)
                                            + "\\imgs\\" + Root_Settings.DEF_IMAGE_NAME);
                    if (_sourcefile.Exists == true)
                    {
                        _sourcefile.CopyTo(QuatemexFolderCreateAt + "\\Quatemex-Desktop\\imgs\\" + Root_Settings.DEF_IMAGE_NAME, true);
                    }
                }





                // 6.
                string _dburl = "";
                _dburl = System.Environment.GetFolderPath(
                                    System.Environment.SpecialFolder.Personal)
                    + "\\Quatemex-Desktop\\data\\quatemex_desktop.sdf";


                // An existing file is left untouched, even one that lacks the tables.
                if (System.IO.File.Exists(_dburl) != true)
                {
					connString = "Data Source='" + _dburl + "'; LCID=1033;  Password=DB_PASSWORD_PLACEHOLDER; Encrypt = TRUE;";

                    System.Data.SqlServerCe.SqlCeEngine engine = new System.Data.SqlServerCe.SqlCeEngine(connString);
                    // CreateDatabase makes the .sdf file, so the File.Exists test above is false
                    // on later runs and the tables and default row below are created once only,
                    // unless they fail and the file is removed again.
                    engine.CreateDatabase();

                    System.Data.SqlServerCe.SqlCeConnection conn = new System.Data.SqlServerCe.SqlCeConnection(connString);
                    try
                    {
                        conn.Open();

                        string q = "";

                        // SETTINGS has no key; it gets a single default row below and holds the
                        // app settings as text columns plus three int columns.
                        q += " CREATE TABLE SETTINGS ";
                        q += " ( ";
                        q += " [KeysCombination] nvarchar(15), ";
                        q += " [CategoriesLayout] nvarchar(20), ";
                        q += " [WindowPositionTopMost] nvarchar(1), ";
                        q += " [SyncEnabled] nvarchar(50), ";
                        q += " [User_GUID] nvarchar(50), ";
                        q += " [Order] nvarchar(20), ";
                        q += " [SubmitExceptions] nvarchar(1), ";
                        q += " [AutoStartUp] nvarchar(1), ";
                        q += " [CurrentProfile] int, ";
                        q += " [PlayBrowserVersion] nvarchar(10), ";
                        q += " [Browsers] nvarchar(1500), ";
                        q += " [EnableAnalytics] nvarchar(1), ";
                        q += " [HypMember_ID] int, ";
                        q += " [HypPlaylist_ID] int,  ";
                        q += " [HypUser_Name] nvarchar(100) ";
                        q += " ); ";

                        System.Data.SqlServerCe.SqlCeCommand cmd = new System.Data.SqlServerCe.SqlCeCommand(q, conn);
                        cmd.ExecuteNonQuery();

                        q = "";

                        q += " INSERT INTO SETTINGS ";
                        q += " ( ";
                        q += " [KeysCombination], ";
                        q += " [CategoriesLayout], ";
                        q += " [WindowPositionTopMost], ";
                        q += " [SyncEnabled], ";
                        q += " [User_GUID], ";
                        q += " [Order], ";
                        q += " [SubmitExceptions], ";
                        q += " [AutoStartUp], ";
                        q += " [CurrentProfile], ";
                        q += " [PlayBrowserVersion], ";
                        q += " [Browsers], ";
                        q += " [EnableAnalytics], ";
                        q += " [HypMember_ID], ";
                        q += " [HypPlaylist_ID], ";
                        q += " [HypUser_Name] ";
                        q += " ) VALUES ( ";
                        // Values follow the column list in order, so SubmitExceptions gets 0,
                        // AutoStartUp 1 and EnableAnalytics 1; numbers given for nvarchar columns
                        // are converted to text.
                        q += " 'Z+X', ";
                        q += " 'grid', ";
                        q += " '0', ";
                        q += " '0', ";
                        q += " '', ";
                        q += " 'NewToOld', ";
                        q += " 0, ";
                        q += " 1, ";
                        q += " 0, ";
                        q += " 0, ";
                        q += " '', ";
                        q += " 1, ";
                        q += " 0, ";
                        q += " 0, ";
                        q += " '' ";
                        q += " ) ";

                        System.Data.SqlServerCe.SqlCeCommand cmd2 = new System.Data.SqlServerCe.SqlCeCommand(q, conn);
                        cmd2.ExecuteNonQuery();

                        q = "";
                        q += " CREATE TABLE ANALYTICS ";
                        q += " ( ";
                        // IDENTITY(1,1) numbers rows from 1 upward, so the first analytics row
                        // gets id 1 and the next gets 2.
                        q += " [id] int IDENTITY (1,1) PRIMARY KEY, ";
                        q += " [visitTime] DateTime, ";
                        q += " [clickType] int, ";
                        q += " [Link_ID] int, ";
                        q += " [Category_ID] int, ";
                        q += " [Profile_ID] int ";
                        q += " ); ";

                        System.Data.SqlServerCe.SqlCeCommand cmd3 = new System.Data.SqlServerCe.SqlCeCommand(q, conn);
                        cmd3.ExecuteNonQuery();
                        conn.Close();
                    }
                    catch (Exception)
                    {
                        // A half-made database is removed, so the next run creates it again.
                        conn.Close();
                        System.IO.File.Delete(_dburl);
                    }
                    finally
                    {
                        // Close the connection.
                        if (conn.State == System.Data.ConnectionState.Open)
                        {
                            conn.Close();
                        }
                    }
                }
                else
                {
                    // An existing database only needs the connection string; its contents are not
                    // checked.
                    connString = "Data Source='" + _dburl + "'; LCID=1033;  Password=DB_PASSWORD_PLACEHOLDER; Encrypt = TRUE;";
                }
            }



            catch (Exception)
            {

            }


        }
    }
}
