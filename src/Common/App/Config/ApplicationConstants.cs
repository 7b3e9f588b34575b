using System;
using System.IO;
using System.Reflection;

namespace SeldaNix.Common.App.Config
{
    /// <summary>
    /// Names and paths of the application, set once by Initialize before anything reads them.
    /// </summary>
    public static class ApplicationConstants
    {
        /// <summary>Gets the AppName.</summary>
        public static string AppName { get; private set; }

        /// <summary>Gets the full path of the running SeldaNix.exe.</summary>
        public static string AppPath { get; private set; }

        /// <summary>Gets the folder of the running SeldaNix.exe.</summary>
        public static string AppDirectory { get; private set; }

        /// <summary>Gets the file name of the running SeldaNix.exe.</summary>
        public static string AppFileName { get; private set; }

        /// <summary>Gets the folder of the application data, LocalApplicationData\SeldaNix.</summary>
        public static string BaseDataPath { get; internal set; }

        /// <summary>Gets the folder of the crash dumps.</summary>
        public static string CrashDumpPath { get; private set; }

        /// <summary>Gets the Start menu shortcut of the application.</summary>
        public static string AppShortcut { get; private set; }

        /// <summary>
        /// Initialize
        /// </summary>
        public static void Initialize()
        {
            AppName = "SeldaNix";
            AppPath = Assembly.GetExecutingAssembly().Location;
            AppDirectory = Path.GetDirectoryName(AppPath);
            AppFileName = Path.GetFileName(AppPath);
            BaseDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppName);
            CrashDumpPath = Path.Combine(BaseDataPath, "CrashDumps");
            AppShortcut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), $"{AppName}.lnk");
        }
    }
}
