using System;
using System.IO;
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
        /// A clean folder, then Install through the example host with the given KEY=VALUE parameters.
        /// </summary>
        public static void Install(params string[] parameters)
        {
            Clean();
            string[] args = new string[parameters.Length + 1];
            args[0] = "install";
            parameters.CopyTo(args, 1);
            InstallerHost.Program.Main(args);
        }
    }
}
