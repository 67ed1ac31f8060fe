using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FendaNia;

namespace NS_FavLinks.application_run_sequence
{
    /// <summary>
    /// The system-wide hot key: Ctrl + Alt held while the two keys of the stored "K1+K2"
    /// combination are pressed in turn brings the window up.
    /// </summary>
    public class install_system_wide_keyboard_hook
    {
        private const int WH_KEYBOARD_LL = 13;
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_SYSKEYDOWN = 0x0104;

        private delegate IntPtr LowLevelKeyboardProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetWindowsHookEx(int idHook, LowLevelKeyboardProc lpfn, IntPtr hMod, uint dwThreadId);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr hhk, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr GetModuleHandle(string lpModuleName);

        /// <summary>
        /// The two keys, e.g. { "Z", "X" }; SettingsView resets it after a save.
        /// </summary>
        public static string[] keysArr = new string[0];

        // Kept in a field so the collector does not free the callback the hook calls.
        private static LowLevelKeyboardProc hookProc = HookCallback;
        private static IntPtr hookId = IntPtr.Zero;
        // How many keys of keysArr have been pressed in turn.
        private static int keysMatched;

        /// <summary>
        /// Runs on the UI thread: the hook calls back on this thread's message loop.
        /// </summary>
        public static void Setup()
        {
            keysArr = Root_Settings.o_currUserSetting.o_KeysCombination.Split(new Char[] { '+' });

            if (hookId == IntPtr.Zero)
            {
                using (ProcessModule module = Process.GetCurrentProcess().MainModule)
                {
                    hookId = SetWindowsHookEx(WH_KEYBOARD_LL, hookProc, GetModuleHandle(module.ModuleName), 0);
                }
            }
        }

        private static IntPtr HookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode >= 0 && (wParam == (IntPtr)WM_KEYDOWN || wParam == (IntPtr)WM_SYSKEYDOWN))
            {
                // The first field of KBDLLHOOKSTRUCT is the virtual key code.
                OnKeyDown(new HookEventArgs((uint)Marshal.ReadInt32(lParam)));
            }
            return CallNextHookEx(hookId, nCode, wParam, lParam);
        }

        private static void OnKeyDown(HookEventArgs e)
        {
            if (!(e.Control && e.Alt))
            {
                keysMatched = 0;
                return;
            }

            // Ctrl and Alt themselves come in as key presses too; they keep the count.
            Keys key = e.Key;
            if (key == Keys.ControlKey || key == Keys.LControlKey || key == Keys.RControlKey || key == Keys.Menu || key == Keys.LMenu || key == Keys.RMenu)
            {
                return;
            }

            if (keysMatched < keysArr.Length && key.ToString() == keysArr[keysMatched])
            {
                keysMatched++;
            }
            else
            {
                keysMatched = (keysArr.Length > 0 && key.ToString() == keysArr[0]) ? 1 : 0;
            }

            if (keysMatched == keysArr.Length)
            {
                keysMatched = 0;
                window_size_management.OpenWindowFullScreen();
            }
        }
    }
}
