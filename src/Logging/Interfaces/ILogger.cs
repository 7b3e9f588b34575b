namespace SeldaNix.Logging.Interfaces
{
    /// <summary>
    /// Writes messages of one named logger.
    /// </summary>
    public interface ILogger
    {
        /// <summary>Logs an information message.</summary>
        /// <param name="message">message</param>
        void Info(string message);

        /// <summary>Logs a warning message.</summary>
        /// <param name="message">message</param>
        void Warn(string message);

        /// <summary>Logs an error message.</summary>
        /// <param name="message">message</param>
        void Error(string message);
    }
}
