/*
 * Event data for a key: it converts a raw key code to Keys and records whether Alt, Control and
 * Shift are held.
 */
using System;
using System.Windows.Forms;

namespace NS_FavLinks
{
   public class HookEventArgs : EventArgs
    {
        public Keys Key;
        public bool Alt;
        public bool Control;
        public bool Shift;

        public HookEventArgs(uint keyCode)
        {
            Key = (Keys)keyCode;
            // Modifier state is read from the keyboard when this object is built, not taken from
            // the key code.
            Alt = (System.Windows.Forms.Control.ModifierKeys & Keys.Alt) != 0;
            Control = (System.Windows.Forms.Control.ModifierKeys & Keys.Control) != 0;
            Shift = (System.Windows.Forms.Control.ModifierKeys & Keys.Shift) != 0;
        }
    }
}
