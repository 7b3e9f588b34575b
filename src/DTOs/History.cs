using SeldaNix.Common.App.Config;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace SeldaNix.DTOs
{
    /// <summary>
    /// A list of entries kept in an XML file under BaseDataPath.
    /// </summary>
    /// <typeparam name="TEntry">The entry type.</typeparam>
    public abstract class History<TEntry> : List<TEntry>
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(List<TEntry>));

        private readonly string fileName;

        /// <summary>
        /// History
        /// </summary>
        /// <param name="fileName">The file name under BaseDataPath.</param>
        protected History(string fileName)
        {
            this.fileName = fileName;
        }

        private string FilePath => Path.Combine(ApplicationConstants.BaseDataPath, fileName);

        /// <summary>Adds the saved entries; with no file the list stays as it is.</summary>
        public void Load()
        {
            if (!File.Exists(FilePath))
            {
                return;
            }

            using (FileStream stream = File.OpenRead(FilePath))
            {
                AddRange((List<TEntry>)Serializer.Deserialize(stream));
            }
        }

        /// <summary>Writes the entries to the file.</summary>
        public void Save()
        {
            Directory.CreateDirectory(ApplicationConstants.BaseDataPath);

            using (FileStream stream = File.Create(FilePath))
            {
                Serializer.Serialize(stream, new List<TEntry>(this));
            }
        }
    }
}
