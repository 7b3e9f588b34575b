using System;
using System.Collections.Generic;

namespace SeldaNix.DTOs
{
    /// <summary>
    /// The hangs of other instances seen so far, oldest first.
    /// </summary>
    public sealed class HangHistory : History<HangEntry>
    {
        /// <summary>
        /// HangHistory
        /// </summary>
        public HangHistory()
            : base("HangHistory.xml")
        {
        }
    }

    /// <summary>
    /// The instances found hung at one time.
    /// </summary>
    public sealed class HangEntry
    {
        /// <summary>Gets or sets the UtcTime.</summary>
        public DateTime UtcTime { get; set; }

        /// <summary>Gets or sets the LocalTime.</summary>
        public DateTime LocalTime { get; set; }

        /// <summary>Gets or sets the HangProcesses.</summary>
        public List<HangProcess> HangProcesses { get; set; }
    }

    /// <summary>
    /// One instance that looked hung.
    /// </summary>
    public sealed class HangProcess
    {
        /// <summary>Gets or sets the ProcessId.</summary>
        public int ProcessId { get; set; }

        /// <summary>Gets or sets the ThreadsCount.</summary>
        public int ThreadsCount { get; set; }

        /// <summary>Gets or sets the IsProcessResponding.</summary>
        public bool IsProcessResponding { get; set; }

        /// <summary>Gets or sets the IsMainWindowVisible.</summary>
        public bool IsMainWindowVisible { get; set; }

        /// <summary>Names the values, for the log.</summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            return $"ProcessId: {ProcessId}, ThreadsCount: {ThreadsCount}, IsProcessResponding: {IsProcessResponding}, IsMainWindowVisible: {IsMainWindowVisible}";
        }
    }
}
