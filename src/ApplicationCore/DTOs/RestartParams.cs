namespace SeldaNix.ApplicationCore.DTOs
{
    /// <summary>
    /// How the application is to be started again.
    /// </summary>
    public sealed class RestartParams
    {
        /// <summary>Gets or sets the arguments of the restarted process.</summary>
        public string Arguments { get; set; }
    }
}
