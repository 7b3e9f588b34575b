/*
 * Exposes a bindable splash flag that starts visible, hides when the React host reports its
 * content loaded and shows again when that content unloads. The constructor rejects null
 * dependencies, then attaches handlers to the host's two events. Both handlers go through
 * SetSplashVisibility, which writes the property directly on the dispatcher's thread and otherwise
 * passes the write to the dispatcher.
 */
using SeldaNix.ApplicationCore.Interfaces;
using SeldaNix.ReactExtensions;
using System;
using System.ComponentModel;

namespace SeldaNix.ViewModels
{
    /// <summary>
    /// Shell view model definition
    /// </summary>
    public sealed class ShellViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts true so the splash stays up until the first ReactContentLoaded arrives.
        /// </summary>
        private bool isSplashVisible = true;

        public ShellViewModel(IApplicationManager applicationManager, ReactNativeHost reactNativeHost)
        {
            ApplicationManager = applicationManager ?? throw new ArgumentNullException(nameof(applicationManager), "Failed to create shell view model");
            ReactNativeHost = reactNativeHost ?? throw new ArgumentNullException(nameof(reactNativeHost), "Failed to create shell view model");

            SubscribeToReactNativeHostEvents();
        }

        /// <summary>
		/// PropertyChanged
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Method to notify property changes to all bound properties in UI
        /// </summary>
        /// <param name="info"></param>
        private void NotifyPropertyChanged(string info)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(info));
        }

        /// <summary>
        /// Gets the ReactNativeHost.
        /// </summary>
        public ReactNativeHost ReactNativeHost { get; }

        /// <summary>
        /// Gets or sets the splash visibility.
        /// </summary>
        /// <value>
        /// The splash visibility.
        /// </value>
        public bool SplashVisibility
        {
            get
            {
                return isSplashVisible;
            }
            set
            {
                isSplashVisible = value;
                // Raised on every set, even when the value is unchanged, so bindings refresh on
                // repeated events.
                NotifyPropertyChanged(nameof(SplashVisibility));
            }
        }

        /// <summary>Gets the application manager.</summary>
        private IApplicationManager ApplicationManager { get; }

        private void SubscribeToReactNativeHostEvents()
        {
            // Detaching first means a repeated subscribe call leaves one handler per event instead
            // of two; removing a handler that was never added does nothing.
            UnsubscribeFromReactNativeHostEvents();

            ReactNativeHost.ReactContentLoaded += OnReactContentLoaded;
            ReactNativeHost.ReactContentUnloaded += OnReactContentUnloaded;
        }

        private void UnsubscribeFromReactNativeHostEvents()
        {
            if (ReactNativeHost is null)
            {
                return;
            }

            ReactNativeHost.ReactContentLoaded -= OnReactContentLoaded;
            ReactNativeHost.ReactContentUnloaded -= OnReactContentUnloaded;
        }

        private void OnReactContentLoaded(object sender, EventArgs e)
        {
            SetSplashVisibility(false);
        }

        private void OnReactContentUnloaded(object sender, EventArgs e)
        {
            SetSplashVisibility(true);
        }

        /// <summary>Sets the splash visibility.</summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        private void SetSplashVisibility(bool value)
        {
            // With no dispatcher the change is dropped and the splash keeps its current state.
            if (ApplicationManager.Dispatcher is not null)
            {
                // Events raised on the dispatcher's own thread update the property at once.
                if (ApplicationManager.Dispatcher.HasThreadAccess)
                {
                    SplashVisibility = value;
                }
                else
                {
                    // Events from other threads route the setter, and the PropertyChanged it
                    // raises, through the dispatcher instead of the raising thread.
                    ApplicationManager.Dispatcher.Run(() => { SplashVisibility = value; });
                }
            }
        }
    }
}
