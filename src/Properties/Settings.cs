using System.Configuration;

namespace SeldaNix.Properties
{
    /// <summary>
    /// The user settings of the application.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>Gets the Default settings.</summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>Gets or sets whether Debug builds pause on start-up so a debugger can attach.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AllowDebuggerToAttach
        {
            get { return (bool)this[nameof(AllowDebuggerToAttach)]; }
            set { this[nameof(AllowDebuggerToAttach)] = value; }
        }

        /// <summary>Gets or sets whether the settings of a previous version still have to be carried over.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            get { return (bool)this[nameof(UpgradeRequired)]; }
            set { this[nameof(UpgradeRequired)] = value; }
        }
    }
}
