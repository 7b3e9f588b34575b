using System;

namespace SeldaNix.ApplicationCore.Interfaces
{
    /// <summary>
    /// Runs work on the UI thread.
    /// </summary>
    public interface IDispatcher
    {
        /// <summary>Gets whether the calling thread is the UI thread.</summary>
        bool HasThreadAccess { get; }

        /// <summary>Queues the action on the UI thread.</summary>
        /// <param name="action">action</param>
        void Run(Action action);
    }
}
