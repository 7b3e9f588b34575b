namespace SeldaNix.Logging.Interfaces
{
    /// <summary>
    /// Hands out named loggers to the components that log.
    /// </summary>
    public interface ILoggerFacade
    {
        /// <summary>Gets the logger of the given name.</summary>
        /// <param name="name">name</param>
        /// <returns>ILogger</returns>
        ILogger GetLogger(string name);
    }
}
