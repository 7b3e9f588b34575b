namespace SeldaNix.Updater.DTOs
{
    /// <summary>
    /// What the installer and updater need to know about the application.
    /// </summary>
    public sealed class InstallUpdateSettings
    {
        /// <summary>Gets or sets the full path of the application's exe.</summary>
        public string AppPath { get; set; }

        /// <summary>Gets or sets the AppName.</summary>
        public string AppName { get; set; }

        /// <summary>Gets or sets the Start menu shortcut.</summary>
        public string AppShortcut { get; set; }

        /// <summary>Gets or sets the folder of the application data.</summary>
        public string AppDataPath { get; set; }

        /// <summary>Gets or sets the installer's upgrade code.</summary>
        public string AppUpgradeCode { get; set; }
    }
}
