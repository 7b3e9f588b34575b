using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.ApplicationCore.Managers;
using SeldaNix.Bootstrapper;
using SeldaNix.ReactExtensions;
using SeldaNix.Utilities;
using SeldaNix.ViewModels;
using System;
using System.Windows;

namespace SeldaNix
{
    /// <summary>
    /// The WPF application, created and run by EntryPoint.
    /// </summary>
    public partial class App : Application, ISingleInstanceApp
    {
        private ReactNativeHost reactNativeHost;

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

        /// <summary>Hands the command line of a later instance to the command line manager.</summary>
        /// <param name="args">args</param>
        public void ProcessCommandLine(string[] args)
        {
            Container.CommandLineManager.ProcessCommandLine(args);
        }

        /// <summary>Shows the shell window and starts the React host.</summary>
        /// <param name="e">e</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            Container.ProtocolHandlerManagerImpl.CloseAppRequested += OnCloseAppRequested;

            reactNativeHost = new ReactNativeHost();
            MainWindow = new Shell(new ShellViewModel(new ApplicationManager(Dispatcher), reactNativeHost));
            MainWindow.Show();

            reactNativeHost.Start();
        }

        /// <summary>Stops the React host.</summary>
        /// <param name="e">e</param>
        protected override void OnExit(ExitEventArgs e)
        {
            Container.ProtocolHandlerManagerImpl.CloseAppRequested -= OnCloseAppRequested;

            reactNativeHost?.Stop();

            base.OnExit(e);
        }

        private void OnCloseAppRequested(object sender, EventArgs e)
        {
            // Shutting down ends Run, so Main's normal exit path runs.
            Dispatcher.BeginInvoke(new Action(() => Shutdown()));
        }
    }
}
