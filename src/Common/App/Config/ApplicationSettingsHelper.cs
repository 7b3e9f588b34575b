using System.Configuration;
using System.IO;

namespace SeldaNix.Common.App.Config
{
    /// <summary>
    /// Keeps a corrupt user configuration file from breaking the settings.
    /// </summary>
    public static class ApplicationSettingsHelper
    {
        /// <summary>
        /// Opens the configuration of the given level; when it is corrupt, deletes the broken file
        /// so the settings start again from their defaults.
        /// </summary>
        /// <param name="userLevel">userLevel</param>
        public static void CheckApplicationSettings(ConfigurationUserLevel userLevel)
        {
            try
            {
                ConfigurationManager.OpenExeConfiguration(userLevel);
            }
            catch (ConfigurationErrorsException ex)
            {
                string fileName = ex.Filename ?? (ex.InnerException as ConfigurationErrorsException)?.Filename;

                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
        }
    }
}
