// Stand-in for the React Native runtime (a JavaScript engine and renderer), which can't be had
// here. It runs no JavaScript and renders nothing: Start reports the content as loaded and Stop
// reports it as unloaded, which is all that ReactNativeHost calls.
using System;

namespace ReactNative
{
    /// <summary>
    /// Stand-in for one React Native instance.
    /// </summary>
    public sealed class ReactInstance
    {
        private bool isRunning;

        /// <summary>Raised when the content has loaded.</summary>
        public event EventHandler ContentLoaded;

        /// <summary>Raised when the content has unloaded.</summary>
        public event EventHandler ContentUnloaded;

        /// <summary>Starts the instance, which loads the content.</summary>
        public void Start()
        {
            if (!isRunning)
            {
                isRunning = true;
                ContentLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Stops the instance, which unloads the content.</summary>
        public void Stop()
        {
            if (isRunning)
            {
                isRunning = false;
                ContentUnloaded?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
