using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Effects;

namespace NS_FavLinks
{
    public class Common
    {
        public Common()
        {
        }

        public static void Capture_Screen()
        {
            try
            {
                using (Bitmap bmpScreenshot = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height))
                using (Graphics gfxScreenshot = Graphics.FromImage(bmpScreenshot))
                {
                    // Copies from the desktop origin, the primary screen's top-left corner, so only
                    // the primary screen is captured.
                    gfxScreenshot.CopyFromScreen(0, 0, 0, 0, bmpScreenshot.Size);


                    string l_imgFolderDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Quatemex-Desktop\\imgs\\";
                    // Each capture overwrites printscreen.png. If the imgs folder is missing, Save
                    // throws and the error is only logged. The file is opened by the framework, as
                    // every other file here, so Mono maps the backslash path too.
                    using (System.IO.FileStream l_file = System.IO.File.Create(l_imgFolderDirectory + "printscreen.png"))
                    {
                        bmpScreenshot.Save(l_file, ImageFormat.Png);
                    }
                }
            }
            catch (Exception ex)
            {
                FendaNia.ErrorWriter.WriteError("Common:Capture_Screen", ex.Message.ToString(), "");
            }

        }

        public static void ComboBox_Assign_LinkCategories(ref System.Windows.Controls.ComboBox comboBox1)
        {
        }
        public static void ComboBox_Assign_LinkCategories(ref System.Windows.Controls.ComboBox comboBox1, int p_category)
        {
        }
      
    }
}
