using System;
using System.Collections.Generic;
using System.Linq;

namespace SeldaNix.Utilities
{
    /// <summary>
    /// Masks sensitive values before they are logged, through the obfuscators that components add.
    /// </summary>
    public static class ObfuscationHelper
    {
        private static readonly List<Func<string, string>> Plugins = new List<Func<string, string>>();

        /// <summary>Adds an obfuscator.</summary>
        /// <param name="obfuscator">obfuscator</param>
        public static void AddPlugin(Func<string, string> obfuscator)
        {
            Plugins.Add(obfuscator);
        }

        /// <summary>Runs every obfuscator over every value.</summary>
        /// <param name="values">values</param>
        /// <returns>the masked values</returns>
        public static string[] ObfuscateSensitiveValues(string[] values)
        {
            return values.Select(value => Plugins.Aggregate(value, (masked, plugin) => plugin(masked))).ToArray();
        }
    }
}
