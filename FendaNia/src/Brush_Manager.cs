/*
 * Holds a shared set of WPF SolidColorBrush instances, one static field per colour, each with a
 * BRUSH_ accessor. Each accessor sets its brush's Color from fixed ARGB values and returns that
 * same static instance, so every caller of one accessor shares one object. A field only carries
 * its intended colour after its accessor has run at least once; until then it has whatever colour
 * a newly built SolidColorBrush has.
 */
using System.Windows.Media;
using System.Drawing;
using System.Windows;

namespace FendaNia
{
    public class Brush_Manager
    {
        #region Colors Properties
        /// <summary>
        /// These fields are public and mutable. Code that changes a brush it got here changes it
        /// for every other user of the same field, and the next accessor call sets the colour back.
        /// </summary>
        public static SolidColorBrush Paging_NormalButton = new SolidColorBrush();
        public static SolidColorBrush Paging_SelectedButton = new SolidColorBrush();
        public static SolidColorBrush Paging_WhiteFont = new SolidColorBrush();
        public static SolidColorBrush List_RedFont = new SolidColorBrush();
        public static SolidColorBrush Gray_EDEDED = new SolidColorBrush();
        public static SolidColorBrush Gray_7A7A7A = new SolidColorBrush();
        public static SolidColorBrush DarkBlue = new SolidColorBrush();
        public static SolidColorBrush Analytics_b4b4b4 = new SolidColorBrush();
        public static SolidColorBrush DropDownBlack = new SolidColorBrush();
        public static SolidColorBrush Gray_292929 = new SolidColorBrush();
        public static SolidColorBrush Transparent_FFFFFF = new SolidColorBrush();
        /// <summary>
        /// Names such as b8d8d8d and ef9d0a match the hex form of the colour their accessor sets;
        /// for example, 239, 157, 10 is EF 9D 0A.
        /// </summary>
        public static SolidColorBrush b8d8d8d = new SolidColorBrush();
        public static SolidColorBrush b797979 = new SolidColorBrush();
        public static SolidColorBrush ef9d0a = new SolidColorBrush();
        public static SolidColorBrush _292929 = new SolidColorBrush();
        #endregion

        #region Colors
        public static SolidColorBrush BRUSH_Paging_NormalButton()
        {
            // FromArgb takes alpha first, so 255 here is fully opaque and 119, 127, 131 are the
            // red, green and blue values.
            Paging_NormalButton.Color = System.Windows.Media.Color.FromArgb(255, 119, 127, 131);  
            return Paging_NormalButton;
        }

        public static SolidColorBrush BRUSH_Paging_SelectedButton()
        {
            // This differs from DarkBlue by one red step (64 against 63), so the two brushes are
            // not the same colour.
            Paging_SelectedButton.Color = System.Windows.Media.Color.FromArgb(255, 64, 78, 84);  
            return Paging_SelectedButton;
        }

        public static SolidColorBrush BRUSH_Paging_WhiteFont()
        {
            Paging_WhiteFont.Color = System.Windows.Media.Color.FromArgb(255, 222, 222, 222);
            return Paging_WhiteFont;
        }

        public static SolidColorBrush BRUSH_List_RedFont()
        {
            List_RedFont.Color = System.Windows.Media.Color.FromArgb(255, 204, 0, 0);
            return List_RedFont;
        }

        public static SolidColorBrush BRUSH_Gray_EDEDED()
        {
            Gray_EDEDED.Color = System.Windows.Media.Color.FromArgb(255, 237, 237, 237);
            return Gray_EDEDED;
        }

        public static SolidColorBrush BRUSH_Gray_7A7A7A()
        {
            Gray_7A7A7A.Color = System.Windows.Media.Color.FromArgb(255, 122, 122, 122);
            return Gray_7A7A7A;
        }

        public static SolidColorBrush BRUSH_DarkBlue()
        {
            DarkBlue.Color = System.Windows.Media.Color.FromArgb(255, 63, 78, 84);
            return DarkBlue;
        }

        public static SolidColorBrush BRUSH_b4b4b4()
        {
            Analytics_b4b4b4.Color = System.Windows.Media.Color.FromArgb(255, 180, 180, 180);
            return Analytics_b4b4b4;
        }

        public static SolidColorBrush BRUSH_DropDownBlack()
        {
            DropDownBlack.Color = System.Windows.Media.Color.FromArgb(255, 0, 0, 0);
            return DropDownBlack;
        }

        public static SolidColorBrush BRUSH_Gray_292929()
        {
            // This is the same colour as BRUSH_b292929 but a separate brush instance, so changing
            // one does not affect the other.
            Gray_292929.Color = System.Windows.Media.Color.FromArgb(255, 41, 41, 41); 
            return Gray_292929;
        }

        public static SolidColorBrush BRUSH_Transparent_FFFFFF()
        {
            // Alpha 0 makes this brush fully transparent whatever its RGB values are; the white
            // shows only if something later raises the alpha.
            Transparent_FFFFFF.Color = System.Windows.Media.Color.FromArgb(0, 255, 255, 255);
            return Transparent_FFFFFF;
        }

        public static SolidColorBrush BRUSH_8d8d8d()
        {
            b8d8d8d.Color = System.Windows.Media.Color.FromArgb(255, 141, 141, 141);
            return b8d8d8d;
        }

        public static SolidColorBrush BRUSH_797979()
        {
            b797979.Color = System.Windows.Media.Color.FromArgb(255, 121, 121, 121);
            return b797979;
        }

        public static SolidColorBrush BRUSH_ef9d0a()
        {
            ef9d0a.Color = System.Windows.Media.Color.FromArgb(255, 239, 157, 10); 
            return ef9d0a;
        }

        public static SolidColorBrush BRUSH_b292929()
        {
            // This returns the _292929 instance, not Gray_292929, although both get 41, 41, 41.
            _292929.Color = System.Windows.Media.Color.FromArgb(255, 41, 41, 41);
            return _292929;
        }
        #endregion

    }
}
