using System;
using System.Threading.Tasks;
using System.Windows;
using SeldaNix.Interfaces;
using SeldaNix.Logging;
using SeldaNix.Logging.Attributes;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Windows;

namespace SeldaNix.Managers
{
    [Logger(Name = "ExceptionManager")]
    internal abstract class ExceptionManager : IExceptionManager
    {
        private bool isDisposed;

        private readonly ILogger logger = new LazyLogger<ExceptionManager>();

        protected ExceptionManager()
        {
            // Handlers go live here, before a derived constructor body runs, so the abstract
            // handlers can be called on a partly built object.
            SubscribeToUnhandledExceptionEvents();
        }

        #region Abstract methods

        public abstract void HandleGenericException(Exception ex);
        public abstract void HandleNativeException(Exception ex);
        public abstract void HandleJavascriptException(Exception ex);

        #endregion

        #region IExceptionManager Dispose Interface Implementation

        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls are ignored.
            if (isDisposed)
            {
                return;
            }

            // Event unsubscription happens only on an explicit Dispose; the finalizer path skips
            // it.
            if (disposing)
            {
                UnsubscribeFromUnhandledExceptionEvents();
            }

            isDisposed = true;
        }

        ~ExceptionManager()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }
        #endregion

        #region Public properties

        public int CrashesCount { get; }

        #endregion

        #region IExceptionManager Interface Implementation

        /// <summary>
        /// Enable or disable locally the crash reporting service.
        /// </summary>
        public virtual Task EnableCrashReportingAsync(bool enable)
        {
            // The default ignores the flag; derived classes override to act on it.
            return Task.CompletedTask;
        }
        #endregion

        #region Unhandled Exceptions Logging

        /// <summary>
        /// Subscribes to all unhandled exception events.
        ///
        /// <remarks>
        /// AppDomain exceptions are triggered whenever an exception is thrown, and not caught,
        /// in any thread of the current AppDomain.
        ///
        /// AppDispatcher exceptions are triggered whenever there is an unhandled exception in the foreground thread
        ///
        /// TaskScheduler exceptions are thrown whenever there is an unobserved exception in a Task's finalizer
        /// </remarks>
        /// </summary>
        private void SubscribeToUnhandledExceptionEvents()
        {
            // Removing first keeps a second call from attaching each handler twice; removing a
            // handler that was never attached does nothing.
            UnsubscribeFromUnhandledExceptionEvents();

            AppDomain.CurrentDomain.UnhandledException += OnCurrentDomainUnhandledException;
            // Application.Current must already exist when this runs, which ties creation of the
            // manager to after the WPF application starts.
            Application.Current.DispatcherUnhandledException += OnAppDispatcherUnhandledException;
            TaskScheduler.UnobservedTaskException += OnTaskSchedulerUnobservedTaskException;
        }

        /// <summary>
        /// Unsubscribes from all unhandled exceptions events.
        /// </summary>
        private void UnsubscribeFromUnhandledExceptionEvents()
        {
            AppDomain.CurrentDomain.UnhandledException -= OnCurrentDomainUnhandledException;
            Application.Current.DispatcherUnhandledException -= OnAppDispatcherUnhandledException;
            TaskScheduler.UnobservedTaskException -= OnTaskSchedulerUnobservedTaskException;
        }

        /// <summary>
        /// Handles the exception.
        ///
        /// <remarks>
        /// An exception not caught in any thread of the current AppDomain.
        /// </remarks>
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">The event's arguments.</param>
        private void OnCurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject may be a non-Exception object, in which case the handler receives
            // null.
            HandleNativeException(e.ExceptionObject as Exception);
        }

        /// <summary>
        ///  Handles the exception.
        ///
        /// <remarks>
        /// The one in the foreground thread.
        /// </remarks>
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">The event's arguments.</param>
        private void OnAppDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Handled is left false, so after this call the dispatcher error still counts as
            // unhandled.
            HandleNativeException(e.Exception);
        }

        /// <summary>
        /// Handles the exception.
        ///
        /// <remarks>
        /// The one happened in a finalize block.
        /// </remarks>
        /// </summary>
        /// <param name="sender">The sender of this event.</param>
        /// <param name="e">The event's arguments.</param>
        private void OnTaskSchedulerUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // The exception is only logged; SetObserved is not called, so the runtime's handling
            // of unobserved task errors stays as configured.
            logger.Fatal(string.Format("Unobserved Task Exception[Native]: {0}", e.Exception));
        }
        #endregion
    }
}
