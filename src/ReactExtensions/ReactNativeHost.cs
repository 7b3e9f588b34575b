using ReactNative;
using System;

namespace SeldaNix.ReactExtensions
{
    /// <summary>
    /// Hosts the application's React Native content: starts and stops the React runtime and tells
    /// when its content has loaded and when it went away.
    /// </summary>
    public sealed class ReactNativeHost
    {
        private readonly ReactInstance reactInstance = new ReactInstance();

        /// <summary>
        /// ReactNativeHost
        /// </summary>
        public ReactNativeHost()
        {
            reactInstance.ContentLoaded += (sender, e) => ReactContentLoaded?.Invoke(this, e);
            reactInstance.ContentUnloaded += (sender, e) => ReactContentUnloaded?.Invoke(this, e);
        }

        /// <summary>Raised when the React content has loaded.</summary>
        public event EventHandler ReactContentLoaded;

        /// <summary>Raised when the React content went away.</summary>
        public event EventHandler ReactContentUnloaded;

        /// <summary>Starts the React runtime, which loads the content.</summary>
        public void Start()
        {
            reactInstance.Start();
        }

        /// <summary>Stops the React runtime, which unloads the content.</summary>
        public void Stop()
        {
            reactInstance.Stop();
        }
    }
}
