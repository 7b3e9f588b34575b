using SeldaNix.Common.App.Config;
using System.IO;

namespace SeldaNix.Common.App.Managers
{
    /// <summary>
    /// Owns the folder of the async storage.
    /// </summary>
    public static class StorageManager
    {
        /// <summary>Gets the StoragePath.</summary>
        public static string StoragePath { get; private set; }

        /// <summary>Sets the StoragePath under BaseDataPath.</summary>
        /// <param name="createStorage">Whether to create the folder.</param>
        public static void Initialize(bool createStorage)
        {
            StoragePath = Path.Combine(ApplicationConstants.BaseDataPath, "AsyncStorage");

            if (createStorage)
            {
                Directory.CreateDirectory(StoragePath);
            }
        }
    }
}
