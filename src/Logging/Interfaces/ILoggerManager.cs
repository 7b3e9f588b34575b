namespace SeldaNix.Logging.Interfaces
{
    /// <summary>
    /// Owns the logging configuration of the application.
    /// </summary>
    public interface ILoggerManager
    {
        /// <summary>Gets the LoggerFacade.</summary>
        ILoggerFacade LoggerFacade { get; }
    }
}
