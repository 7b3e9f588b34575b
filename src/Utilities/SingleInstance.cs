using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading;
using System.Windows;

namespace SeldaNix.Utilities
{
    /// <summary>
    /// Keeps one instance of the application running per machine; a later instance hands its
    /// arguments to the first through a named pipe named after the key.
    /// </summary>
    /// <typeparam name="TApplication">The application type.</typeparam>
    public static class SingleInstance<TApplication>
        where TApplication : Application, ISingleInstanceApp
    {
        /// <summary>How long a later instance waits for the first one to take its arguments.</summary>
        private const int SignalTimeoutMilliseconds = 5000;

        private static Mutex singleInstanceMutex;

        private static NamedPipeServerStream pipeServer;

        /// <summary>
        /// Takes the named mutex of the key. The first instance listens for the arguments of later
        /// ones until Cleanup; a later instance sends its arguments to the first.
        /// </summary>
        /// <param name="uniqueKey">uniqueKey</param>
        /// <returns>Whether this process is the first instance.</returns>
        public static bool InitializeAsFirstInstance(string uniqueKey)
        {
            singleInstanceMutex = new Mutex(true, uniqueKey, out bool isFirstInstance);

            if (isFirstInstance)
            {
                ListenForCommandLines(uniqueKey);
            }
            else
            {
                SignalFirstInstance(uniqueKey, Environment.GetCommandLineArgs().Skip(1));
            }

            return isFirstInstance;
        }

        /// <summary>Stops listening and releases the mutex.</summary>
        public static void Cleanup()
        {
            singleInstanceMutex?.ReleaseMutex();
            singleInstanceMutex?.Dispose();
            singleInstanceMutex = null;

            pipeServer?.Dispose();
        }

        private static void ListenForCommandLines(string pipeName)
        {
            pipeServer = new NamedPipeServerStream(pipeName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            pipeServer.BeginWaitForConnection(OnCommandLineConnected, pipeName);
        }

        private static void OnCommandLineConnected(IAsyncResult result)
        {
            string[] args = new string[0];

            try
            {
                pipeServer.EndWaitForConnection(result);

                using (StreamReader reader = new StreamReader(pipeServer))
                {
                    args = reader.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            catch (ObjectDisposedException)
            {
                // Cleanup has closed the pipe.
                return;
            }
            catch (IOException)
            {
                // The later instance went away before it had sent its arguments.
            }
            finally
            {
                // One connection per pipe instance: the next one listens on a new instance.
                pipeServer.Dispose();
            }

            Application.Current?.Dispatcher.BeginInvoke(new Action(() => ((TApplication)Application.Current).ProcessCommandLine(args)));

            if (singleInstanceMutex is not null)
            {
                ListenForCommandLines((string)result.AsyncState);
            }
        }

        private static void SignalFirstInstance(string pipeName, IEnumerable<string> args)
        {
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
                {
                    client.Connect(SignalTimeoutMilliseconds);

                    using (StreamWriter writer = new StreamWriter(client))
                    {
                        writer.Write(string.Join(Environment.NewLine, args));
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is TimeoutException)
            {
                // The first instance does not answer; this instance exits all the same.
            }
        }
    }
}
