/*
 * Checks startup services against a private temporary folder: crash and hang histories surviving a
 * save and load, the log file written by LoggerManager, EntryPoint's storage mutex when another
 * owner holds it, the first-run switch, and the copying of video-effects files into the data
 * folder. xUnit builds a new instance per test, so each test gets its own folder, and Dispose
 * deletes it with all its contents. ApplicationConstants.BaseDataPath is static, so a test that
 * sets it points every later reader at its own folder.
 */
using SeldaNix.Common.App.Config;
using SeldaNix.Common.App.Managers;
using SeldaNix.Config;
using SeldaNix.Diagnostics.Managers;
using SeldaNix.DTOs;
using SeldaNix.Updater.DTOs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace SeldaNix.Tests
{
    public class StartupServicesTests : IDisposable
    {
        private readonly string tempPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public void Dispose()
        {
            Directory.Delete(tempPath, true);
        }

        [Fact]
        public void HistoriesSavedAndLoadedHoldTheSameEntries()
        {
            ApplicationConstants.BaseDataPath = tempPath;
            DateTime time = new DateTime(2026, 12, 14, 10, 0, 0, DateTimeKind.Utc);

            CrashHistory crashHistory = new CrashHistory();
            // Loading with no saved file is expected to give an empty history.
            crashHistory.Load();
            Assert.Empty(crashHistory);
            crashHistory.Add(new CrashEntry { UtcTime = time, LocalTime = time.ToLocalTime(), FileName = "a.dmp", IsRecentCrashDump = true });
            crashHistory.Save();

            HangHistory hangHistory = new HangHistory();
            hangHistory.Add(new HangEntry { UtcTime = time, HangProcesses = new List<HangProcess> { new HangProcess { ProcessId = 7, ThreadsCount = 41, IsMainWindowVisible = true } } });
            hangHistory.Save();

            CrashHistory loadedCrashes = new CrashHistory();
            loadedCrashes.Load();
            HangHistory loadedHangs = new HangHistory();
            loadedHangs.Load();

            CrashEntry crash = Assert.Single(loadedCrashes);
            // LocalTime is not compared; only the UTC time, the file name and the flag must
            // round-trip.
            Assert.Equal((time, "a.dmp", true), (crash.UtcTime, crash.FileName, crash.IsRecentCrashDump));
            HangProcess hang = Assert.Single(Assert.Single(loadedHangs).HangProcesses);
            // Saved and loaded hang processes are compared through their ToString output.
            Assert.Equal(hangHistory[0].HangProcesses[0].ToString(), hang.ToString());
        }

        [Fact]
        public void LoggedLineIsInTheLogFileAfterDispose()
        {
            ApplicationConstants.Initialize();
            // BaseDataPath is assigned after Initialize, so the log goes under tempPath whatever
            // value Initialize gives it.
            ApplicationConstants.BaseDataPath = tempPath;
            LoggerManager loggerManager = new LoggerManager();
            loggerManager.Initialize(new ApplicationLogConfiguration());

            loggerManager.GetLogger("SeldaNix(1)").Warn("storage lock is busy");
            // Dispose comes before the read because the line is expected in the file once the
            // logger has been disposed.
            loggerManager.Dispose();

            Assert.Contains("[WARN] SeldaNix(1) - storage lock is busy", File.ReadAllText(Path.Combine(tempPath, "Logs", "SeldaNix.log")));
        }

        [Fact]
        public void StorageMutexThatTimedOutIsNotReleased()
        {
            using (ManualResetEventSlim held = new ManualResetEventSlim(), done = new ManualResetEventSlim())
            {
                // The mutex is created owned on its own thread and released there, since only the
                // owning thread can release a mutex; held signals that it is owned, and done keeps
                // it held until both calls below have run.
                Thread owner = new Thread(() =>
                {
                    // The test relies on this name being the one that EntryPoint's storage mutex
                    // takes.
                    using (Mutex mutex = new Mutex(true, "986CAE46-F47F-4C93-9375-EB7DB4C1D149"))
                    {
                        held.Set();
                        done.Wait();
                        mutex.ReleaseMutex();
                    }
                });
                owner.Start();
                held.Wait();

                bool obtained = (bool)typeof(EntryPoint).GetMethod("InitializeAsyncStorageMutex", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                // Releasing after a timed-out wait must not throw; Record.Exception would catch
                // the TargetInvocationException that Invoke wraps around any error.
                Exception releaseError = Record.Exception(() => typeof(EntryPoint).GetMethod("ReleaseAsyncStorageMutex", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null));
                done.Set();
                owner.Join();

                Assert.False(obtained);
                Assert.Null(releaseError);
            }
        }

        [Fact]
        public void FirstRunIsMarkedByItsSwitch()
        {
            Assert.True(InstallUpdateManager.IsFirstRun(new[] { "/FirstRun" }));
            // Only the switch marks a first run; the same word sent as a protocol request does
            // not.
            Assert.False(InstallUpdateManager.IsFirstRun(new[] { "seldanix://firstrun" }));
        }

        [Fact]
        public void VideoEffectsModuleCopiesMissingAndOlderFilesOnly()
        {
            string shippedPath = Directory.CreateDirectory(Path.Combine(tempPath, "app", "VideoEffects")).FullName;
            string installedPath = Directory.CreateDirectory(Path.Combine(tempPath, "data", "VideoEffects")).FullName;
            // The test expects the shipped files in the VideoEffects folder beside AppPath's exe
            // and the installed copies under AppDataPath.
            InstallUpdateManager.SetSettings(new InstallUpdateSettings { AppPath = Path.Combine(tempPath, "app", "SeldaNix.exe"), AppDataPath = Path.Combine(tempPath, "data") });
            DateTime shippedTime = DateTime.UtcNow.AddDays(-1);
            foreach (string name in new[] { "missing.dll", "older.dll", "current.dll" })
            {
                File.WriteAllText(Path.Combine(shippedPath, name), "new");
                File.SetLastWriteTimeUtc(Path.Combine(shippedPath, name), shippedTime);
            }

            // Worked case: missing.dll is absent from data, so it is copied; the installed
            // older.dll is an hour older than the shipped one, so it is replaced; current.dll is
            // written now, so it is newer than the day-old shipped copy and is kept.
            File.WriteAllText(Path.Combine(installedPath, "older.dll"), "old");
            File.SetLastWriteTimeUtc(Path.Combine(installedPath, "older.dll"), shippedTime.AddHours(-1));
            File.WriteAllText(Path.Combine(installedPath, "current.dll"), "kept");

            InstallUpdateManager.CheckUpdateVideoEffectsModule();

            Assert.Equal(new[] { "new", "new", "kept" }, new[] { "missing.dll", "older.dll", "current.dll" }.Select(name => File.ReadAllText(Path.Combine(installedPath, name))));
        }
    }
}
