using System;

namespace SeldaNix.DTOs
{
    /// <summary>
    /// The crash dumps found so far, oldest first.
    /// </summary>
    public sealed class CrashHistory : History<CrashEntry>
    {
        /// <summary>
        /// CrashHistory
        /// </summary>
        public CrashHistory()
            : base("CrashHistory.xml")
        {
        }
    }

    /// <summary>
    /// One crash dump.
    /// </summary>
    public sealed class CrashEntry
    {
        /// <summary>Gets or sets the UtcTime.</summary>
        public DateTime UtcTime { get; set; }

        /// <summary>Gets or sets the LocalTime.</summary>
        public DateTime LocalTime { get; set; }

        /// <summary>Gets or sets the FileName of the dump.</summary>
        public string FileName { get; set; }

        /// <summary>Gets or sets the IsRecentCrashDump.</summary>
        public bool IsRecentCrashDump { get; set; }
    }
}
