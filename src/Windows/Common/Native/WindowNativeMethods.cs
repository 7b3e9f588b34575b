using System;
using System.Runtime.InteropServices;

namespace SeldaNix.Windows.Common.Native
{
    /// <summary>
    /// user32 window functions.
    /// </summary>
    public static class WindowNativeMethods
    {
        /// <summary>Whether the window is visible.</summary>
        /// <param name="hWnd">hWnd</param>
        /// <returns>bool</returns>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindowVisible(IntPtr hWnd);
    }
}
