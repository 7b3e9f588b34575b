namespace SeldaNix.Utilities
{
    /// <summary>
    /// An application that receives the command lines of later instances.
    /// </summary>
    public interface ISingleInstanceApp
    {
        /// <summary>Handles the command line of a later instance, on the UI thread.</summary>
        /// <param name="args">args</param>
        void ProcessCommandLine(string[] args);
    }
}
