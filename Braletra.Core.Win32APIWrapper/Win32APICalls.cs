/*
 * Declares P/Invoke signatures for User32 window, message and device-context calls and Shell32's
 * executable lookup, plus one managed wrapper around the lookup.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace Braletra.Core.Win32APIWrapper
{

	public class Win32APICalls
	{
		public const int WM_USER = 0x7fff;

		[DllImport("User32.dll", EntryPoint = "FindWindow")]
		public static extern int FindWindow( string lpClassName, string lpWindowName );

		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		public static extern int SendMessage( System.IntPtr hWnd, int msg, int wParam, System.IntPtr lParam );

		[DllImport("user32.dll", EntryPoint = "PostMessage", SetLastError = true)]
		public static extern bool PostMessage( System.IntPtr hWnd, uint Msg, int wParam, int lParam );

		[DllImport("User32.dll", EntryPoint = "GetDCEx")]
		public static extern System.IntPtr GetDCEx( System.IntPtr hWnd, System.IntPtr hRgn, int flags);

		[DllImport("User32.dll", EntryPoint = "ReleaseDC")]
		public static extern int ReleaseDC( System.IntPtr hWnd, System.IntPtr hDC );

		[DllImport("Shell32.dll", EntryPoint = "FindExecutable")]
		private static extern System.IntPtr FindExecutableA(string lpFile, string lpDirectory, StringBuilder lpResult);
	 
		/// <summary>
		/// Returns the path of the program associated with the given file, or an empty string when
		/// the lookup fails.
		/// </summary>
		public static string FindExecutable(string pv_strFilename)
		{
			// The 1024-character capacity is the room the native call has to write the path.
			StringBuilder result = new StringBuilder(1024);
			long longReturn = FindExecutableA(pv_strFilename, string.Empty, result).ToInt64();
			// A status of 32 or more counts as success, so 31 gives "".
			return (longReturn >= 32) ? result.ToString() : "";
		}
	}
}
