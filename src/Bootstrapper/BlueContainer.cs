using SeldaNix.Diagnostics.Managers;
using SeldaNix.Interfaces;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Managers;
using SeldaNix.Protocol.Managers;

namespace SeldaNix.Bootstrapper
{
    /// <summary>
    /// Holds the application's managers, set once at start-up by EntryPoint.
    /// </summary>
    public sealed class BlueContainer
    {
        /// <summary>Gets the LoggerManager.</summary>
        public ILoggerManager LoggerManager => LoggerManagerImpl;

        /// <summary>Gets the LoggerManagerImpl.</summary>
        public LoggerManager LoggerManagerImpl { get; private set; }

        /// <summary>Gets the CommandLineManager.</summary>
        public ICommandLineManager CommandLineManager => CommandLineManagerImpl;

        /// <summary>Gets the CommandLineManagerImpl.</summary>
        public CommandLineManager CommandLineManagerImpl { get; private set; }

        /// <summary>Gets the ProtocolHandlerManagerImpl.</summary>
        public ProtocolHandlerManager ProtocolHandlerManagerImpl { get; private set; }

        /// <summary>Sets the LoggerManager.</summary>
        /// <param name="loggerManager">loggerManager</param>
        public void SetLoggerManager(LoggerManager loggerManager)
        {
            LoggerManagerImpl = loggerManager;
        }

        /// <summary>Sets the CommandLineManager.</summary>
        /// <param name="commandLineManager">commandLineManager</param>
        public void SetCommandLineManager(CommandLineManager commandLineManager)
        {
            CommandLineManagerImpl = commandLineManager;
        }

        /// <summary>Sets the ProtocolHandlerManager.</summary>
        /// <param name="protocolHandlerManager">protocolHandlerManager</param>
        public void SetProtocolHandlerManager(ProtocolHandlerManager protocolHandlerManager)
        {
            ProtocolHandlerManagerImpl = protocolHandlerManager;
        }
    }
}
