using System.Threading;
using System.Windows;

namespace SeldaNix.Utilities
{
    /// <summary>
    /// Keeps one instance of the application running per machine.
    /// </summary>
    /// <typeparam name="TApplication">The application type.</typeparam>
    public static class SingleInstance<TApplication>
        where TApplication : Application
    {
        private static Mutex singleInstanceMutex;

        /// <summary>Takes the named mutex of the key.</summary>
        /// <param name="uniqueKey">uniqueKey</param>
        /// <returns>Whether this process is the first instance.</returns>
        public static bool InitializeAsFirstInstance(string uniqueKey)
        {
            singleInstanceMutex = new Mutex(true, uniqueKey, out bool isFirstInstance);

            return isFirstInstance;
        }

        /// <summary>Releases the mutex.</summary>
        public static void Cleanup()
        {
            singleInstanceMutex?.ReleaseMutex();
            singleInstanceMutex?.Dispose();
            singleInstanceMutex = null;
        }
    }
}
