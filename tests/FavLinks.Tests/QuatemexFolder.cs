using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using Fav_Links_onSetupMaint;
using Xunit;

namespace FavLinks.Tests
{
    /// <summary>
    /// The tests own Documents\Quatemex-Desktop, so those that use it run one at a time.
    /// </summary>
    [CollectionDefinition("Quatemex-Desktop", DisableParallelization = true)]
    public class QuatemexFolder
    {
        public static readonly string Root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Quatemex-Desktop");

        public static void Clean()
        {
            if (Directory.Exists(Root))
            {
                Directory.Delete(Root, true);
            }
            FendaNia.Root_Settings.o_currUserSetting = new FendaNia.c_UserSettings();
        }

        /// <summary>
        /// Does the setup host's part: a clean folder, then Install with the given KEY=VALUE
        /// parameters, set one by one because Mono's InstallContext parser turns "1" into "true".
        /// </summary>
        public static onSetupMaint Install(params string[] parameters)
        {
            Clean();
            onSetupMaint installer = new onSetupMaint();
            installer.Context = new InstallContext();
            foreach (string parameter in parameters)
            {
                string[] pair = parameter.Split('=');
                installer.Context.Parameters[pair[0]] = pair[1];
            }
            installer.Install(new Hashtable());
            return installer;
        }
    }
}
