/*
 * Runs as the setup's installer class. On install it prepares folders and the database, stores two
 * installer choices, then notifies a web endpoint. On uninstall it deletes the whole per-user data
 * folder and sends the same notice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Configuration.Install;

using Fav_Links_onSetupMaint.application_run_sequence;
using System.Net;
using System.IO;

namespace Fav_Links_onSetupMaint
{
    /// <summary>
    /// RunInstaller(true) lets InstallUtil and setup custom actions find and run this class.
    /// </summary>
    [RunInstaller(true)]
    public class onSetupMaint : Installer
    {
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);

            // The folder and database step runs before the two settings steps.
            check_if_folders_exist.Setup(this);
            Setup_ErrorsSubmitting.Setup(this);
            Setup_RunOnStartup.Setup(this);

            try
            {
                string _url;
                _url = "http://vendor.example/Desktop/dAccount/InsUnins?ActionType=INSTALL";
                WebRequest _webreq = WebRequest.CreateDefault(new System.Uri(_url));
                // The response is not read but closed at once; the request only tells the server of
                // the install, and any network error is ignored.
                WebResponse _webresp = _webreq.GetResponse();
                _webresp.Close();
            }
            catch
            {
                
            }

        }

        public override void Commit(System.Collections.IDictionary savedState)
        {
            

            base.Commit(savedState);
        }

        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            
    
            // The base uninstall runs first, then the data folder is removed.
            base.Uninstall(savedState);
        
            try
            {
                
                String _sPath = System.Environment.GetFolderPath(
                    System.Environment.SpecialFolder.Personal) + "\\Quatemex-Desktop";
                DirectoryInfo _dir = new DirectoryInfo(_sPath);

                if (_dir.Exists == true)
                {
                    // A recursive delete removes the database, images and everything else in the
                    // folder.
                    _dir.Delete(true);
                }

                // This shares the try block with the delete, so if the delete throws, the
                // uninstall notice is not sent.
                string _url;
                _url = "http://vendor.example/Desktop/dAccount/InsUnins?ActionType=UNINSTALL";
                WebRequest _webreq = WebRequest.CreateDefault(new System.Uri(_url));
                WebResponse _webresp = _webreq.GetResponse();
                _webresp.Close();
            }
            catch
            {
            }


        }


    }
}
