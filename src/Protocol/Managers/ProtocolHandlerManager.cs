using SeldaNix.Interfaces;
using SeldaNix.Logging.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldaNix.Protocol.Managers
{
    /// <summary>
    /// Handles the application's URL protocol, seldanix: requests such as seldanix://closeapp
    /// arrive as command line arguments.
    /// </summary>
    public sealed class ProtocolHandlerManager : ICommandLineWatcher
    {
        /// <summary>The scheme of the application's protocol.</summary>
        public const string ProtocolScheme = "seldanix";

        private const string CloseAppPart = "closeapp";

        private readonly ILogger logger;

        /// <summary>
        /// ProtocolHandlerManager
        /// </summary>
        /// <param name="loggerFacade">loggerFacade</param>
        public ProtocolHandlerManager(ILoggerFacade loggerFacade)
        {
            logger = loggerFacade.GetLogger(nameof(ProtocolHandlerManager));
        }

        /// <summary>Raised when a valid command line asks the running application to close.</summary>
        public event EventHandler CloseAppRequested;

        /// <summary>Gets the obfuscator that masks the query values of seldanix requests.</summary>
        public Func<string, string> Obfuscator => Obfuscate;

        /// <summary>Whether some argument is an absolute URI that is not a file path.</summary>
        /// <param name="args">args</param>
        /// <returns>bool</returns>
        public bool ContainsProtocolRequest(IEnumerable<string> args)
        {
            return GetProtocolRequests(args).Any();
        }

        /// <summary>Whether every protocol request uses the seldanix scheme.</summary>
        /// <param name="args">args</param>
        /// <returns>bool</returns>
        public bool ValidateProtocolRequest(IEnumerable<string> args)
        {
            return GetProtocolRequests(args).All(IsApprovedRequest);
        }

        /// <summary>Whether a seldanix request has the part as its host or as one of its path segments, ignoring case.</summary>
        /// <param name="args">args</param>
        /// <param name="part">part</param>
        /// <returns>bool</returns>
        public bool HasProtocolRequestWithPart(IEnumerable<string> args, string part)
        {
            return GetProtocolRequests(args)
                .Where(IsApprovedRequest)
                .Any(uri => uri.Segments.Select(segment => segment.Trim('/')).Concat(new[] { uri.Host }).Contains(part, StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>Raises CloseAppRequested for a valid command line with a closeapp request.</summary>
        /// <param name="args">args</param>
        public void OnCommandLine(string[] args)
        {
            if (!ValidateProtocolRequest(args))
            {
                logger.Warn("A command line with a non-approved protocol was ignored.");
            }
            else if (HasProtocolRequestWithPart(args, CloseAppPart))
            {
                logger.Info("The \"closeapp\" protocol was invoked - The application will close.");

                CloseAppRequested?.Invoke(this, EventArgs.Empty);
            }
        }

        private static IEnumerable<Uri> GetProtocolRequests(IEnumerable<string> args)
        {
            foreach (string arg in args)
            {
                if (Uri.TryCreate(arg, UriKind.Absolute, out Uri uri) && !uri.IsFile)
                {
                    yield return uri;
                }
            }
        }

        private static bool IsApprovedRequest(Uri uri)
        {
            return string.Equals(uri.Scheme, ProtocolScheme, StringComparison.OrdinalIgnoreCase);
        }

        private static string Obfuscate(string value)
        {
            int queryStart = value.IndexOf('?');

            if (queryStart < 0 || !GetProtocolRequests(new[] { value }).Any(IsApprovedRequest))
            {
                return value;
            }

            // Keeps each parameter's name and masks its value.
            IEnumerable<string> parameters = value.Substring(queryStart + 1).Split('&')
                .Select(parameter => parameter.Contains("=") ? $"{parameter.Substring(0, parameter.IndexOf('=') + 1)}***" : parameter);

            return $"{value.Substring(0, queryStart + 1)}{string.Join("&", parameters)}";
        }
    }
}
