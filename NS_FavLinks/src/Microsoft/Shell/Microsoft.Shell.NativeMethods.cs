/*
 * Wraps the shell's command-line splitter so a command-line string becomes a managed string array,
 * and declares a delegate shape for window-message handlers.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Interop;

namespace Microsoft.Shell
{
	[SuppressUnmanagedCodeSecurity]
	internal static class NativeMethods
	{
		#region Win32
		[DllImport("shell32.dll", EntryPoint = "CommandLineToArgvW", CharSet = CharSet.Unicode)]
		private static extern IntPtr _CommandLineToArgvW([MarshalAs(UnmanagedType.LPWStr)] string cmdLine, out int numArgs);

		[DllImport("kernel32.dll", EntryPoint = "LocalFree", SetLastError = true)]
		private static extern IntPtr _LocalFree(IntPtr hMem);

		/// <summary>
		/// The native call returns one block of numArgs string pointers. Each pointer is read at i
		/// times the pointer size (8 bytes on 64-bit, so the third sits at 16) and turned into a
		/// string. The finally frees the block on both success and failure.
		/// </summary>
		public static string[] CommandLineToArgvW(string cmdLine)
		{
			IntPtr argv = IntPtr.Zero;
			try
			{
				int numArgs = 0;

				argv = _CommandLineToArgvW(cmdLine, out numArgs);
				if (argv == IntPtr.Zero)
					throw new Win32Exception();

				var result = new string[numArgs];

				for (int i = 0; i < numArgs; i++)
				{
					IntPtr currArg = Marshal.ReadIntPtr(argv, i * Marshal.SizeOf(typeof(IntPtr)));
					result[i] = Marshal.PtrToStringUni(currArg);
				}

				return result;
			}
			finally
			{
				_LocalFree(argv);
			}
		}

		public delegate IntPtr MessageHandler(WM uMsg, IntPtr wParam, IntPtr lParam, out bool handled);
		#endregion Win32
	}
}
