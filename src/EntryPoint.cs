using SeldaNix.ApplicationCore.DTOs;
using SeldaNix.Bootstrapper;
using SeldaNix.Common.App.Config;
using SeldaNix.Common.App.Managers;
using SeldaNix.Common.App.Utilities;
using SeldaNix.Config;
using SeldaNix.DTOs;
using SeldaNix.Logging.Interfaces;
using SeldaNix.Managers;
using SeldaNix.Updater.DTOs;
using SeldaNix.Utilities;
using SeldaNix.Windows.Common.Native;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using static SeldaNix.Properties.Settings;

namespace SeldaNix
{
    /// <summary>
    /// EntryPoint
    /// </summary>
    public sealed class EntryPoint
    {
        /// <summary>
        /// Name of the machine-wide single-instance lock; every build that should count as the same
        /// app has to share this exact value.
        /// </summary>
        private const string SingleInstanceUniqueKey = "C81D4654-E94B-48E8-9055-08A69FF37DF0";
        /// <summary>
        /// A single other instance that responds, shows its main window and has more than this many
        /// threads is treated as healthy.
        /// </summary>
        private const int ThreadsCountThreshold = 40;

        /// <summary>
        /// An instance younger than this is assumed to be still starting up, so it is never
        /// reported as hung.
        /// </summary>
        private static readonly TimeSpan ExpectedApplicationStartTime = TimeSpan.FromSeconds(10);
        /// <summary>
        /// If the last hang entry is newer than this, no new one is written, so rapid relaunches
        /// add at most one entry per five seconds.
        /// </summary>
        private static readonly TimeSpan HangDetectionAntiSpamDelay = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Both histories are capped so the saved files stay bounded; the oldest entries are
        /// dropped first.
        /// </summary>
        private const int MaxHungHistoryLength = 100;
        private const int MaxCrashHistoryLength = 100;

        /// <summary>Gets the Logger.</summary>
        private static ILogger Logger { get; set; }

        /// <summary>Gets the Container.</summary>
        private static BlueContainer Container { get; } = new BlueContainer();

        /// <summary>
        /// Stays null unless the app set restart parameters before its run loop ended; null means
        /// no restart.
        /// </summary>
        private static RestartParams RestartParams { get; set; }

        /// <summary>
        /// Held for the whole life of the first instance and released on every exit path through
        /// Deinitialize.
        /// </summary>
        private static Mutex asyncStorageMutex;

        /// <summary>
        /// Runs before Main, so settings, constants, the logger and the installer settings are
        /// ready before the first log call in Main.
        /// </summary>
        static EntryPoint()
        {
            // Static initialization of the configuration manager.
            ApplicationSettingsHelper.CheckApplicationSettings(ConfigurationUserLevel.PerUserRoamingAndLocal);
            // Must run before Initialize, because the logger name and the installer settings read
            // values from ApplicationConstants.
            ApplicationConstants.Initialize();

            // The logger is created here, which is why Main can log without any setup of its own.
            Initialize();
        }

        /// <summary>
        /// Main
        /// </summary>
        /// <param name="args">args</param>
        /// <returns>int</returns>
        [STAThread]
        public static int Main(string[] args)
        {
            WaitForDebuggerToAttach();

            // Exits before anything is logged; the static constructor has already run by this
            // point.
            if (!DotNetVersionChecker.CheckDotNetVersion())
            {
                // Returns directly with no Deinitialize, so the logger is not disposed on this
                // path.
                return -1;
            }

            LogApplicationStart(args);

            // Run the first phase of run checks first - if we fail, no need to go on any further.
            if (RunApplicationPreLaunchChecks(args))
            {
                Logger.Info("Application instance is okay to launch...");

                // Update the crash history as soon as possible to prevent recording our own crashes.
                UpdateCrashHistory();

                // Check if this is the first instance of our run process
                if (SingleInstance<App>.InitializeAsFirstInstance(SingleInstanceUniqueKey))
                {
                    Logger.Info("Application instance is the first instance...");

                    // Register unhandled exception handler
                    AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;

                    // Only writes warnings to the log; its result never stops the launch.
                    CheckForKnownAntagonists();

                    // Waits up to 15 seconds, which gives a previous instance that is still
                    // shutting down time to release the storage lock.
                    if (!InitializeAsyncStorageMutex())
                    {
                        Logger.Info("Application instance is exiting because the async storage mutex could not be obtained...");

                        // Environment.Exit never returns, so the code below does not run when the
                        // lock could not be obtained.
                        ExitApplication(4);
                    }

                    // Storage initialization and settings migration happen only here, after the
                    // single-instance lock and the storage mutex are both held.
                    if (RunApplicationFirstInstanceChecks(args))
                    {
                        App app = new App(Container);

                        // Register dispatcher unhandled exception handler
                        Logger.Info("Application is preparing to run...");
                        // Must be attached before Run so that exceptions on the UI thread reach
                        // HandleException from the first dispatched message.
                        Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
                        app.InitializeComponent();
                        // Blocks until the WPF application shuts down.
                        app.Run();

                        // Unregister unhandled exception handler
                        AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;

                        // At this point, the application "Run" loop has exited and we can retrieve the restart parameters.
                        RestartParams = app.RestartParams;

                        // Releases the single-instance claim before the restart check so that a
                        // relaunched process can become the first instance.
                        SingleInstance<App>.Cleanup();

                        Logger.Info("Application instance is exiting...");
                    }
                    else
                    {
                        Logger.Info("Application instance is exiting because a first instance check/condition has failed...");

                        // Close any already launched instances.
                        ExitApplication(3);
                    }

                    // Releases the mutex before the restart, and sets it to null so the second
                    // release in Deinitialize does nothing.
                    ReleaseAsyncStorageMutex();

                    // Runs after both locks are released, so a restarted process can take them.
                    CheckForRestart();
                }
                else
                {
                    // Before exiting, check if any of the instances is hung, and collect info on it.
                    CheckHangInstances();

                    Logger.Info("Application instance is exiting because another instance is already running...");

                    // This is a subsequent instance - We need to exit or inform the first instance.
                    ExitApplication(2);
                }
            }
            else
            {
                Logger.Info("Application instance is exiting because a pre-launch check/condition has failed...");

                ExitApplication(1);
            }

            // Only the normal path reaches this point; every other branch ends inside
            // ExitApplication.
            Deinitialize(0);

            return 0;
        }

        /// <summary>
        /// Initiates a clean shutdown of the application.
        /// This can either be shutdown forced via <paramref name="exitCode"/> or one of the exit codes provided internally.
        /// </summary>
        /// <param name="exitCode">The exit code.</param>
        public static void ExitApplication(int exitCode)
        {
            // Cleanup WPF resources
            Deinitialize(exitCode);

            // Surrender control to the OS.
            Environment.Exit(exitCode);
        }

        /// <summary>Pause on startup to allow a debugger to attach.</summary>
        [Conditional("DEBUG")]
        private static void WaitForDebuggerToAttach()
        {
            if (Default.AllowDebuggerToAttach)
            {
                MessageBox.Show("Try attaching debugger manually and then close this message to continue");
            }
        }

        /// <summary>
        /// Runs only in a second instance; it records details about older instances that may be
        /// hung and never throws.
        /// </summary>
        private static void CheckHangInstances()
        {
            try
            {
                HangHistory history = new HangHistory();
                history.Load();

                if (history.Any() && (DateTime.UtcNow - history.Last().UtcTime) < HangDetectionAntiSpamDelay)
                {
                    return;
                }

                Process currentProcess = Process.GetCurrentProcess();
                // Matches on the full executable path as well as the name, so copies installed
                // elsewhere are ignored.
                IEnumerable<Process> otherProcesses = Process.GetProcessesByName(currentProcess.ProcessName).Where(p => p.MainModule.FileName == currentProcess.MainModule.FileName && p.Id != currentProcess.Id);
                if (!otherProcesses.Any())
                {
                    // There are no other processes.
                    return;
                }

                List<HangProcess> hungProcesses = new List<HangProcess>();

                foreach (Process otherProcess in otherProcesses)
                {
                    try
                    {
                        // Check that the other process has been running for more than the allowed time.
                        if ((DateTime.Now - otherProcess.StartTime) > ExpectedApplicationStartTime)
                        {
                            hungProcesses.Add(new HangProcess
                            {
                                ProcessId = otherProcess.Id,
                                ThreadsCount = otherProcess.Threads.Count,
                                IsProcessResponding = otherProcess.Responding,
                                IsMainWindowVisible = WindowNativeMethods.IsWindowVisible(otherProcess.MainWindowHandle),
                            });
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn($"Failed to collect information about hang process with ID: {otherProcess.Id} - {ex}");
                    }
                }

                // Skips recording when there are no candidates, or when exactly one candidate
                // looks healthy. Two or more candidates are always recorded.
                if (!hungProcesses.Any() || (hungProcesses.Count == 1 && hungProcesses.Any(p => p.IsProcessResponding && p.IsMainWindowVisible && p.ThreadsCount > ThreadsCountThreshold)))
                {
                    // We are either not hang, or we think that other instance is not hung.
                    return;
                }

                Logger.Warn($"Found hung processes:\n{string.Concat(hungProcesses.Select(p => $"{{{p}}}\n"))}");

                HangEntry entry = new HangEntry
                {
                    UtcTime = DateTime.UtcNow,
                    LocalTime = DateTime.Now,
                    HangProcesses = hungProcesses
                };

                history.Add(entry);

                if (history.Count > MaxHungHistoryLength)
                {
                    // Removes only one entry because each call adds only one, which keeps the
                    // count at 100 or below.
                    history.RemoveAt(0);
                }

                history.Save();
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to check hang instances - {ex}");
            }
        }

        /// <summary>
        /// Adds dump files created after the newest recorded crash. It runs before this instance
        /// can crash, so its own dumps are not picked up yet.
        /// </summary>
        private static void UpdateCrashHistory()
        {
            try
            {
                // Load our crash history.
                CrashHistory history = new CrashHistory();
                history.Load();

                // Now that we have the list of existing crashes, fetch all crash dumps.
                DateTime lastCrashUtcTime = history.Any() ? history.Last().UtcTime : DateTime.MinValue;

                if (!Directory.Exists(ApplicationConstants.CrashDumpPath))
                {
                    return;
                }

                // Creation times are compared in UTC; a dump copied in with an older timestamp is
                // skipped.
                List<CrashEntry> crashEntries = Directory.EnumerateFiles(ApplicationConstants.CrashDumpPath, "*.dmp", SearchOption.TopDirectoryOnly)
                    .Select(path => new CrashEntry
                    {
                        UtcTime = File.GetCreationTimeUtc(path),
                        LocalTime = File.GetCreationTime(path),
                        FileName = Path.GetFileName(path),
                        IsRecentCrashDump = true
                    })
                    .Where(entry => entry.UtcTime > lastCrashUtcTime)
                    .OrderBy(entry => entry.UtcTime)
                    .ToList();

                int crashDumpsSize = crashEntries.Count;

                if (crashDumpsSize > 0)
                {
                    Logger.Info($"Found {crashDumpsSize} new crash dumps.");

                    history.AddRange(crashEntries);

                    if (history.Count > MaxCrashHistoryLength)
                    {
                        // Keeps only the newest 100 entries; for example, 95 existing plus 10 new
                        // removes the 5 oldest.
                        history.RemoveRange(0, history.Count - MaxCrashHistoryLength);
                    }

                    history.Save();
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to update crash history - {ex}");
            }
        }

        /// <summary>
        /// Results only go to the log; nothing here changes how startup proceeds.
        /// </summary>
        private static void CheckForKnownAntagonists()
        {
            bool shouldCheckVerifierDll = false;

            // Check for the presence of known antagonists such as debuggers by traversing through the registry and looking for the 
            // presence of the appropriate keys.
            shouldCheckVerifierDll |= CheckForImageFileExecutionOptions("seldanix.exe");
            // Any single hit is enough to scan the loaded modules for verifier.dll.
            shouldCheckVerifierDll |= CheckForImageFileExecutionOptions("seldaNix.detector.exe");
            shouldCheckVerifierDll |= CheckForImageFileExecutionOptions("ralsatixAppCapture64.exe");

            // Only check for verifier.dll if we have some signs of facing an antagonist.
            if (shouldCheckVerifierDll)
            {
                // Looks at this process only, so it finds verifier.dll only when it is loaded
                // here.
                CheckForVerifierDLL();
            }
        }

        private static void CheckForVerifierDLL()
        {
            try
            {
                ProcessModuleCollection modules = Process.GetCurrentProcess().Modules;
                foreach (ProcessModule mod in modules)
                {
                    if (String.Compare(mod.ModuleName, "verifier.dll", StringComparison.OrdinalIgnoreCase) == 0) //Process module name might be in native format(lower-case) or non-native format(up), using invariant case comparison for that
                    {
                        Logger.Warn("Verifier.dll was found as a module to this application with FileName[" + mod.FileName + "] and Version[" + mod.FileVersionInfo.FileVersion + "]");
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to check for verifier.dll - {ex}");
            }
        }

        private static bool CheckForImageFileExecutionOptions(string exeName)
        {
            try
            {
                // OpenSubKey returns null when the key is missing, which is the normal case and
                // yields false.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey($@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Image File Execution Options\{exeName}"))
                {
                    if (key != null)
                    {
                        Logger.Warn($"{exeName} found in Image File Execution Options with {key.ValueCount} values...");

                        foreach (string valueName in key.GetValueNames())
                        {
                            // A value name can have no data, so null is logged as an empty string.
                            object value = key.GetValue(valueName) ?? string.Empty;
                            Logger.Warn($"{valueName}: {value}");
                        }

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to query Image File Execution Options register for [{exeName}] - {ex}");
            }

            return false;
        }

        /// <summary>
        /// The logger has to come first because InitializeInstallerUpdater and everything after it
        /// may log.
        /// </summary>
        private static void Initialize()
        {
            InitializeContainer();
            InitializeInstallerUpdater();
        }

        /// <summary>
        /// Order matters: the mutex and container are released while the logger still works, and
        /// the logger is disposed last.
        /// </summary>
        private static void Deinitialize(int exitCode)
        {
            ReleaseAsyncStorageMutex();

            DestroyContainer();

            LogApplicationExit(exitCode);

            DeinitializeLoggerManager();
        }

        /// <summary>
        /// A false result stops the launch. The first run after install is handled by
        /// InstallUpdateManager and exits early.
        /// </summary>
        private static bool RunApplicationPreLaunchChecks(string[] args)
        {
            if (InstallUpdateManager.IsFirstRun(args))
            {
                Logger.Info("Application instance is very first launch...");

                return false;
            }

            // Runs before the protocol checks; its effect on the process is decided inside
            // InstallUpdateManager.
            InstallUpdateManager.Run(args);

            if (!RunProtocolHandlerPreLaunchChecks(args))
            {
                Logger.Warn("Application instance was launched with a non-approved protocol - Application will be shutdown.");

                return false;
            }

            return true;
        }

        private static bool RunProtocolHandlerPreLaunchChecks(string[] args)
        {
            // Launches without a protocol request always pass; only requests that fail validation
            // are rejected.
            if (Container.ProtocolHandlerManagerImpl.ContainsProtocolRequest(args) && !Container.ProtocolHandlerManagerImpl.ValidateProtocolRequest(args))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A second instance never gets here; this only affects a first instance started with a
        /// close request.
        /// </summary>
        private static bool RunProtocolHandlerFirstInstanceChecks(string[] args)
        {
            // For First Instance, if it contains closeapp protocol, we should not attempt to even Launch the App
            if (Container.ProtocolHandlerManagerImpl.ContainsProtocolRequest(args) &&
                Container.ProtocolHandlerManagerImpl.HasProtocolRequestWithPart(args, "closeapp"))
            {
                // A close request with no running instance has nothing to close, so this instance
                // exits instead of starting the UI.
                Logger.Warn("The \"closeapp\" protocol was invoked for an application first instance - The application will exit normally.");

                // Do not allow the subsequent instance to launch the app.
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Each step runs before the UI exists and in this order: storage is initialized before
        /// migration and the module update.
        /// </summary>
        private static bool RunApplicationFirstInstanceChecks(string[] args)
        {
            // Initialize the storage manager for this application instance
            StorageManager.Initialize(true);

            InstallUpdateManager.MigrateApplicationSettings();

            InstallUpdateManager.CheckUpdateVideoEffectsModule();

            if (!RunProtocolHandlerFirstInstanceChecks(args))
            {
                return false;
            }

            return true;
        }

        private static bool InitializeAsyncStorageMutex()
        {
            // This lock is separate from the single-instance lock and is named for the async
            // storage it protects.
            asyncStorageMutex = new Mutex(false, "986CAE46-F47F-4C93-9375-EB7DB4C1D149");

            if (asyncStorageMutex.WaitOne(TimeSpan.FromSeconds(15)))
            {
                return true;
            }

            // The wait timed out, so this process does not own the mutex and must not release it.
            asyncStorageMutex.Dispose();
            asyncStorageMutex = null;

            return false;
        }

        private static void ReleaseAsyncStorageMutex()
        {
            // Set only after a successful WaitOne, so the mutex released here is owned.
            asyncStorageMutex?.ReleaseMutex();
            asyncStorageMutex?.Dispose();
            asyncStorageMutex = null;
        }

        /// <summary>
        /// Runs after the run loop has ended and the locks are released, so the new process can
        /// become the first instance.
        /// </summary>
        private static void CheckForRestart()
        {
            if (RestartParams is null)
            {
                return;
            }

            try
            {
                Logger.Info("Attempting to restart application...");

                // There should be no other running instances of this application at this point in time, so we can safely just use the application path only.
                ApplicationRestartHelper.Restart(RestartParams);
            }
            catch (Exception ex)
            {
                Logger.Error($"Failed to restart application - {ex}");
            }
        }

        private static void InitializeContainer()
        {
            /* IMPORTANT:
             * Do not use any logging that depends on the logger from within these initialize methods
             * because the LoggerManager will not have been set on the container yet.  It will need to be
             * the first method called in the the InitializeContainer method.
             * 
             * DO NOT reorganize these calls. 
             */
            InitializeLoggerManager();
            // Must come before InitializeProtocolHandlerManager, which adds itself as a watcher on
            // this manager.
            InitializeCommandLineManager();
            // Uses LoggerManager.LoggerFacade, so it must run after InitializeLoggerManager.
            InitializeProtocolHandlerManager();
        }

        /// <summary>
        /// Runs in the reverse order of setup; the logger manager is disposed separately by
        /// Deinitialize.
        /// </summary>
        private static void DestroyContainer()
        {
            DeinitializeProtocolHandlerManager();
            DeinitializeCommandLineManager();
        }

        /// <summary>
        /// InitializeLoggerManager
        /// </summary>
        private static void InitializeLoggerManager()
        {
            /* IMPORTANT: 
            * Do not use 'Logger.<Level>' within this method at anytime since the logger is not initialised until
            * the last line of this method.
            * 
            * This method should be the first to be called within the InitializeContainer method.
            */
            Container.SetLoggerManager(new Diagnostics.Managers.LoggerManager());

            // Setup the log4net configuration settings.
            ApplicationLogConfiguration logConfiguration = new ApplicationLogConfiguration();

            // Setup 'log4net' with the configuration we just loaded.
            Container.LoggerManagerImpl.Initialize(logConfiguration);

            // Setup the logger.
            string appName = ApplicationConstants.AppName;
            // The process ID is part of the logger group so that lines from several instances in
            // one log can be told apart.
            string loggerGroup = $"{appName}({Process.GetCurrentProcess().Id})";
            // From this point on, Logger can be used.
            Logger = Container.LoggerManagerImpl.GetLogger(loggerGroup);
        }

        /// <summary>
        /// Deinitializes the logger manager by releasing any resources associated with log4net.
        /// </summary>
        private static void DeinitializeLoggerManager()
        {
            try
            {
                // Always release log4net resources at the end of run, regardless of the outcome.
                Container.LoggerManagerImpl?.Dispose();

                // Invalidate the cached Logger.
                Logger = null;
            }
            catch (Exception ex)
            {
                // The logger may be broken at this point, so the failure is written to the trace
                // output and the event log instead.
                Trace.WriteLine($"Failed while deinitializing the logger manager - {ex}");
                EventLog.WriteEntry("Application", $"Failed while deinitializing the logger manager - {ex}", EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Method to handle logging application start as a standard information message
        /// </summary>
        /// <param name="args">Represents the array of command line arguments to the application</param>
        private static void LogApplicationStart(IReadOnlyCollection<string> args)
        {
            // Log application start marker
            Logger.Info($@"=============================================================================== ");
            Logger.Info($@"==================================== START ==================================== ");
            Logger.Info($@"=============================================================================== ");

            string appPath = ApplicationConstants.AppDirectory;

            if (args != null && args.Count > 0)
            {
                // Arguments can carry protocol links with sensitive values, so they are masked
                // before they are logged.
                string[] obfuscatedArgs = ObfuscationHelper.ObfuscateSensitiveValues(args.ToArray());
                string arguments = string.Join(",", obfuscatedArgs);
                Logger.Info($"Application instance [{appPath}] is launching with arguments [{arguments}]");
            }
            else
            {
                Logger.Info($"Application instance [{appPath}] is launching with no arguments...");
            }
        }

        /// <summary>
        /// Method to handle logging application exit as a standard information message
        /// </summary>
        /// <param name="exitCode">Represents the exit code the application is exiting with</param>
        private static void LogApplicationExit(int exitCode)
        {
            Logger.Info($"Application has exited with code [{exitCode}].");

            // Log application exit marker.
            Logger.Info($@"=============================================================================== ");
            Logger.Info($@"===================================== END ===================================== ");
            Logger.Info($@"=============================================================================== ");
        }

        /// <summary>
        /// Method to handle initializing the command line argument functionality
        /// </summary>
        private static void InitializeCommandLineManager()
        {
            // Create an implementation of our command line manager interface and all all watchers and handlers to it.  
            // This ensures these changes propagate across the entire application since we want to allow all components to register themselves with the command line manager 
            // as receivers of specific commands with their respective handlers.  
            Container.SetCommandLineManager(new CommandLineManager());
        }

        /// <summary>
        /// Method handle deinitializing the command line argument functionality
        /// </summary>
        private static void DeinitializeCommandLineManager()
        {
            if (Container.CommandLineManagerImpl is not null)
            {
                Container.CommandLineManagerImpl.Dispose();
            }
        }

        /// <summary>
        /// Method to handle initializing the protocol handler functionality
        /// </summary>
        private static void InitializeProtocolHandlerManager()
        {
            Container.SetProtocolHandlerManager(new Protocol.Managers.ProtocolHandlerManager(Container.LoggerManager.LoggerFacade));

            Container.CommandLineManager.AddWatcher(Container.ProtocolHandlerManagerImpl);

            ObfuscationHelper.AddPlugin(Container.ProtocolHandlerManagerImpl.Obfuscator);
        }

        /// <summary>
        /// Method to handle deinitializing the protocol handler functionality
        /// </summary>
        private static void DeinitializeProtocolHandlerManager()
        {
            // The manager is detached from the watcher list but not disposed here.
            Container.CommandLineManager.RemoveWatcher(Container.ProtocolHandlerManagerImpl);
        }

        /// <summary>
        /// Every unhandled exception ends the process with code 100, including the WPF ones, which
        /// are never marked as handled.
        /// </summary>
        private static void HandleException(Exception ex)
        {
            Logger.Error($"Application instance is exiting because of an unhandled exception\n\r{ex}");

            // Exit with a special exit code to let any upstream handler that this was an unhandled exception
            ExitApplication(100);
        }

        /// <summary>
        /// OnUnhandledException
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject can be something other than an Exception; the cast then throws
            // inside the handler.
            HandleException((Exception)e.ExceptionObject);
        }

        /// <summary>
        /// OnDispatcherUnhandledException
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private static void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            HandleException(e.Exception);
        }

        private static void InitializeInstallerUpdater()
        {
            // Setup the configuration settings.
            InstallUpdateSettings installerSettings = new InstallUpdateSettings
            {
                AppPath = ApplicationConstants.AppPath,
                AppName = ApplicationConstants.AppFileName,
                AppShortcut = ApplicationConstants.AppShortcut,
                AppDataPath = ApplicationConstants.BaseDataPath,
                AppUpgradeCode = "{46113380-F9B9-4D59-BBF7-39333B26960A}"
            };

            // Initialize the controller.
            InstallUpdateManager.SetSettings(installerSettings);
        }
    }
}
