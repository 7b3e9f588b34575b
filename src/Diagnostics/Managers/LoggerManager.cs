using SeldaNix.Config;
using SeldaNix.Logging.Interfaces;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using log4net.Repository;
using System;

namespace SeldaNix.Diagnostics.Managers
{
    /// <summary>
    /// Logging over log4net: one repository of its own that appends to the configured file.
    /// </summary>
    public sealed class LoggerManager : ILoggerManager, ILoggerFacade, IDisposable
    {
        private readonly ILoggerRepository repository = LogManager.CreateRepository(Guid.NewGuid().ToString());

        /// <summary>Gets the LoggerFacade.</summary>
        public ILoggerFacade LoggerFacade => this;

        /// <summary>
        /// Configures log4net to append to the configured log file. Several instances can write to
        /// the same file, so it is only held open while a line is written.
        /// </summary>
        /// <param name="configuration">configuration</param>
        public void Initialize(ApplicationLogConfiguration configuration)
        {
            PatternLayout layout = new PatternLayout(configuration.LayoutPattern);
            layout.ActivateOptions();

            FileAppender appender = new FileAppender
            {
                File = configuration.LogFilePath,
                AppendToFile = true,
                Layout = layout,
                LockingModel = new FileAppender.MinimalLock()
            };
            appender.ActivateOptions();

            BasicConfigurator.Configure(repository, appender);
        }

        /// <summary>Gets the logger of the given name.</summary>
        /// <param name="name">name</param>
        /// <returns>ILogger</returns>
        public ILogger GetLogger(string name)
        {
            return new Logger(LogManager.GetLogger(repository.Name, name));
        }

        /// <summary>Shuts log4net down, which flushes and closes the log file.</summary>
        public void Dispose()
        {
            repository.Shutdown();
        }

        /// <summary>
        /// An ILogger over one log4net logger.
        /// </summary>
        private sealed class Logger : ILogger
        {
            private readonly ILog log;

            public Logger(ILog log)
            {
                this.log = log;
            }

            public void Info(string message) => log.Info(message);

            public void Warn(string message) => log.Warn(message);

            public void Error(string message) => log.Error(message);
        }
    }
}
