using System;
using System.IO;

namespace Talmerex.VisualExpert.Engine.Tools
{
    public static class VETraceHelper
    {
        private static readonly object _lock = new object();

        public static string LogFile { get; private set; }

        public static void SetLogFile(string value)
        {
            LogFile = value;
        }

        /// <summary>
        /// Appends a timestamped line to the log file; does nothing before SetLogFile. Never throws:
        /// a line that cannot be written is lost.
        /// </summary>
        public static void Write(string message)
        {
            if (string.IsNullOrEmpty(LogFile))
            {
                return;
            }

            lock (_lock)
            {
                try
                {
                    File.AppendAllText(LogFile, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {message}{Environment.NewLine}");
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        /// <summary>
        /// Writes the message and stack of the exception and of each inner exception.
        /// </summary>
        public static void WriteException(Exception ex)
        {
            for (var e = ex; e != null; e = e.InnerException)
            {
                Write($"{(e == ex ? "Exception" : "Inner exception")} {e.GetType().FullName}: {e.Message}{Environment.NewLine}{e.StackTrace}");
            }
        }
    }
}
