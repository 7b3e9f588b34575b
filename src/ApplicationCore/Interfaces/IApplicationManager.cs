namespace SeldaNix.ApplicationCore.Interfaces
{
    /// <summary>
    /// What the view models need of the running application.
    /// </summary>
    public interface IApplicationManager
    {
        /// <summary>Gets the dispatcher of the UI thread.</summary>
        IDispatcher Dispatcher { get; }
    }
}
