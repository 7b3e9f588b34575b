using SeldaNix.Updater.DTOs;
using System;
using System.IO;
using System.Linq;
using static SeldaNix.Properties.Settings;

namespace SeldaNix.Common.App.Managers
{
    /// <summary>
    /// Handles the installer's launches of the application and the steps after an update.
    /// </summary>
    public static class InstallUpdateManager
    {
        private static InstallUpdateSettings settings;

        /// <summary>Keeps the settings.</summary>
        /// <param name="installUpdateSettings">installUpdateSettings</param>
        public static void SetSettings(InstallUpdateSettings installUpdateSettings)
        {
            settings = installUpdateSettings;
        }

        /// <summary>Whether this is the installer's launch at the end of setup (/firstrun).</summary>
        /// <param name="args">args</param>
        /// <returns>bool</returns>
        public static bool IsFirstRun(string[] args)
        {
            return HasSwitch(args, "/firstrun");
        }

        /// <summary>
        /// On the installer's launch at removal (/uninstall), deletes the application data and the
        /// shortcut and ends the process with exit code 0; otherwise does nothing.
        /// </summary>
        /// <param name="args">args</param>
        public static void Run(string[] args)
        {
            if (!HasSwitch(args, "/uninstall"))
            {
                return;
            }

            if (Directory.Exists(settings.AppDataPath))
            {
                Directory.Delete(settings.AppDataPath, true);
            }

            if (File.Exists(settings.AppShortcut))
            {
                File.Delete(settings.AppShortcut);
            }

            Environment.Exit(0);
        }

        /// <summary>Carries the user settings over from the previous version, once after an update.</summary>
        public static void MigrateApplicationSettings()
        {
            if (Default.UpgradeRequired)
            {
                Default.Upgrade();
                Default.UpgradeRequired = false;
                Default.Save();
            }
        }

        /// <summary>
        /// Copies the video effects module shipped beside the exe to the application data, file by
        /// file, where the copy there is missing or older.
        /// </summary>
        public static void CheckUpdateVideoEffectsModule()
        {
            string sourcePath = Path.Combine(Path.GetDirectoryName(settings.AppPath), "VideoEffects");

            if (!Directory.Exists(sourcePath))
            {
                return;
            }

            string targetPath = Path.Combine(settings.AppDataPath, "VideoEffects");

            foreach (string sourceFile in Directory.EnumerateFiles(sourcePath, "*", SearchOption.AllDirectories))
            {
                string targetFile = Path.Combine(targetPath, sourceFile.Substring(sourcePath.Length + 1));

                if (!File.Exists(targetFile) || File.GetLastWriteTimeUtc(targetFile) < File.GetLastWriteTimeUtc(sourceFile))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(targetFile));
                    File.Copy(sourceFile, targetFile, true);
                }
            }
        }

        private static bool HasSwitch(string[] args, string name)
        {
            return args.Any(arg => string.Equals(arg, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
