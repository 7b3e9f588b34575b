using SeldaNix.Interfaces;
using System;
using System.Collections.Generic;

namespace SeldaNix.Managers
{
    /// <summary>
    /// Hands each command line to the registered watchers.
    /// </summary>
    public sealed class CommandLineManager : ICommandLineManager, IDisposable
    {
        private readonly List<ICommandLineWatcher> watchers = new List<ICommandLineWatcher>();

        /// <summary>Registers a watcher once.</summary>
        /// <param name="watcher">watcher</param>
        public void AddWatcher(ICommandLineWatcher watcher)
        {
            if (!watchers.Contains(watcher))
            {
                watchers.Add(watcher);
            }
        }

        /// <summary>Unregisters a watcher.</summary>
        /// <param name="watcher">watcher</param>
        public void RemoveWatcher(ICommandLineWatcher watcher)
        {
            watchers.Remove(watcher);
        }

        /// <summary>Hands a command line to every watcher.</summary>
        /// <param name="args">args</param>
        public void ProcessCommandLine(string[] args)
        {
            // A copy, so a watcher may unregister while it handles the command line.
            foreach (ICommandLineWatcher watcher in watchers.ToArray())
            {
                watcher.OnCommandLine(args);
            }
        }

        /// <summary>Drops the watchers.</summary>
        public void Dispose()
        {
            watchers.Clear();
        }
    }
}
