using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.Common.App.Config;
using System.Diagnostics;

namespace SeldaNix.Common.App.Utilities
{
    /// <summary>
    /// Starts the application again.
    /// </summary>
    public static class ApplicationRestartHelper
    {
        /// <summary>Starts AppPath with the arguments of the restart parameters.</summary>
        /// <param name="restartParams">restartParams</param>
        public static void Restart(RestartParams restartParams)
        {
            Process.Start(ApplicationConstants.AppPath, restartParams.Arguments);
        }
    }
}
