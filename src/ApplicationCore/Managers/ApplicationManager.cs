using SeldaNix.ApplicationCore.Interfaces;
using System;

namespace SeldaNix.ApplicationCore.Managers
{
    /// <summary>
    /// The running application, with the WPF dispatcher of its UI thread.
    /// </summary>
    public sealed class ApplicationManager : IApplicationManager, IDispatcher
    {
        private readonly System.Windows.Threading.Dispatcher uiDispatcher;

        /// <summary>
        /// ApplicationManager
        /// </summary>
        /// <param name="uiDispatcher">The dispatcher of the UI thread.</param>
        public ApplicationManager(System.Windows.Threading.Dispatcher uiDispatcher)
        {
            this.uiDispatcher = uiDispatcher;
        }

        /// <summary>Gets the dispatcher of the UI thread.</summary>
        public IDispatcher Dispatcher => this;

        /// <summary>Gets whether the calling thread is the UI thread.</summary>
        public bool HasThreadAccess => uiDispatcher.CheckAccess();

        /// <summary>Queues the action on the UI thread.</summary>
        /// <param name="action">action</param>
        public void Run(Action action)
        {
            uiDispatcher.BeginInvoke(action);
        }
    }
}
