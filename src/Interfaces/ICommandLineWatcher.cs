namespace SeldaNix.Interfaces
{
    /// <summary>
    /// Receives the command lines that reach the application.
    /// </summary>
    public interface ICommandLineWatcher
    {
        /// <summary>Handles a command line.</summary>
        /// <param name="args">args</param>
        void OnCommandLine(string[] args);
    }
}
