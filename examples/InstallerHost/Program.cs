// Example host for the installer custom action. The setup's host gives onSetupMaint an
// InstallContext holding the setup's parameters and calls Install or Uninstall; Mono's installutil
// does neither, so this does that part and no more.
// Usage: InstallerHost.exe install|uninstall [KEY=VALUE ...], e.g. install AUTOSTARTUP=1 EXCSUB=0
using System.Collections;
using System.Configuration.Install;
using Fav_Links_onSetupMaint;

namespace InstallerHost
{
    public class Program
    {
        public static void Main(string[] args)
        {
            onSetupMaint installer = new onSetupMaint();
            installer.Context = new InstallContext();
            for (int i = 1; i < args.Length; i++)
            {
                // Set one by one: Mono's InstallContext parser turns a value of "1" into "true".
                string[] pair = args[i].Split(new[] { '=' }, 2);
                installer.Context.Parameters[pair[0]] = pair[1];
            }

            if (args[0] == "uninstall")
            {
                installer.Uninstall(new Hashtable());
            }
            else
            {
                installer.Install(new Hashtable());
            }
        }
    }
}
