using SeldaNix.Common.App.Config;
using Microsoft.Win32;
using System.Windows;

namespace SeldaNix.Common.App.Utilities
{
    /// <summary>
    /// Checks that the .NET Framework the application needs is installed.
    /// </summary>
    public static class DotNetVersionChecker
    {
        /// <summary>The Release value of .NET Framework 4.8.</summary>
        private const int DotNet48Release = 528040;

        /// <summary>
        /// Whether .NET Framework 4.8 or later is installed; otherwise tells the user so.
        /// </summary>
        /// <returns>bool</returns>
        public static bool CheckDotNetVersion()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full"))
            {
                if (key?.GetValue("Release") is int release && release >= DotNet48Release)
                {
                    return true;
                }
            }

            MessageBox.Show($"{ApplicationConstants.AppName} needs .NET Framework 4.8 or later. Please install it and start {ApplicationConstants.AppName} again.", ApplicationConstants.AppName);

            return false;
        }
    }
}
