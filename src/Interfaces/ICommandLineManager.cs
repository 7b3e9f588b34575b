namespace SeldaNix.Interfaces
{
    /// <summary>
    /// Hands each command line to the registered watchers.
    /// </summary>
    public interface ICommandLineManager
    {
        /// <summary>Registers a watcher.</summary>
        /// <param name="watcher">watcher</param>
        void AddWatcher(ICommandLineWatcher watcher);

        /// <summary>Unregisters a watcher.</summary>
        /// <param name="watcher">watcher</param>
        void RemoveWatcher(ICommandLineWatcher watcher);

        /// <summary>Hands a command line to every watcher.</summary>
        /// <param name="args">args</param>
        void ProcessCommandLine(string[] args);
    }
}
