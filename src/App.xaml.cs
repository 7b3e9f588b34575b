using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.Bootstrapper;
using System.Windows;

namespace SeldaNix
{
    /// <summary>
    /// The WPF application, created and run by EntryPoint.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// App
        /// </summary>
        /// <param name="container">The container that EntryPoint has set up.</param>
        public App(BlueContainer container)
        {
            Container = container;
        }

        /// <summary>
        /// Gets or sets the restart parameters; null, the default, means no restart.
        /// </summary>
        public RestartParams RestartParams { get; set; }

        /// <summary>Gets the Container.</summary>
        private BlueContainer Container { get; }
    }
}
