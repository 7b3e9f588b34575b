using SeldaNix.Common.App.Config;
using System.IO;

namespace SeldaNix.Config
{
    /// <summary>
    /// Where the application log is written and how each line looks.
    /// </summary>
    public sealed class ApplicationLogConfiguration
    {
        /// <summary>Gets the log file, BaseDataPath\Logs\AppName.log.</summary>
        public string LogFilePath { get; } = Path.Combine(ApplicationConstants.BaseDataPath, "Logs", $"{ApplicationConstants.AppName}.log");

        /// <summary>Gets the log4net layout of a line: time, level, logger name and message.</summary>
        public string LayoutPattern { get; } = "%date [%level] %logger - %message%newline";
    }
}
