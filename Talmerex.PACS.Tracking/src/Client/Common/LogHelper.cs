using System;
using System.IO;

namespace Talmerex.PACS.Tracking.Client.Common
{
    /// <summary>
    /// A class to log all errors and exeptions.
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// Check log directory exisit or not
        /// </summary>
        /// <param name="logFolderPath"></param>
        /// <returns></returns>
        public static string CheckLogsDirectoryExistOrNot(string logFolderPath)
        {
            // A null, empty or missing folder is replaced by the fallback under
            // CommonApplicationData; a supplied folder that does not exist is never created.
            if (string.IsNullOrEmpty(logFolderPath) || !Directory.Exists(logFolderPath))
            {
                var allusers = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                logFolderPath = Path.Combine(allusers, "Talmerex", "PACS", "Obs", "Logs");

                if (!FileHelper.DirectoryExists(logFolderPath))
                {
                    Directory.CreateDirectory(logFolderPath);
                }
            }

            return logFolderPath;
        }

        /// <summary>
        /// Log Exceptions
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <param name="methodName">Method Name</param>
        /// <param name="title">Title</param>
        /// <param name="logFolderPath">Folder path</param>
        public static void LogException(Exception ex, string methodName, string title, string logFolderPath = null)
        {
            // Every failure, including an invalid folder path or a failed write, is swallowed, so
            // logging never throws to the caller.
            try
            {
                logFolderPath = CheckLogsDirectoryExistOrNot(logFolderPath);

                // Each call writes its own UTC-stamped file. Two calls in the same microsecond get
                // the same name, and FileMode.Create overwrites the earlier one.
                var fileName = "PACS_" + DateTime.UtcNow.ToString("yyyy_MM_dd--HH_mm_ss.ffffff") + ".txt";
                var filePath = Path.Combine(logFolderPath, fileName);
                var log = GetExceptionMessage(ex, title, methodName);

                using (var filestream = new FileStream(filePath, FileMode.Create))
                {
                    using (var writer = new StreamWriter(filestream))
                    {
                        writer.WriteLine(log);
                    }
                }
            }
            catch
            {
                //do not implement any action here
                //If there is an exception in LogHelper than we do not need to log that also because this is lowest level function which is used by us to log exception and if there is an exception in this function then anyhow its required to fix.
            }
        }

        public static string GetExceptionMessage(Exception ex, string title, string methodName = null)
        {
            // A null exception gives an empty string, so LogException still creates an empty file.
            if (ex == null)
                return string.Empty;

            if (string.IsNullOrEmpty(methodName))
            {
                methodName = string.Empty;
            }

            var message = string.Format("Title: {0}{1}Method Name: {2}{3}Message: {4}{5}.",
                title,
                Environment.NewLine,
                methodName,
                Environment.NewLine,
                ex.Message,
                Environment.NewLine);

            string stacktrace = string.Empty;

            if (!string.IsNullOrEmpty(ex.StackTrace))
            {
                stacktrace = ex.StackTrace;
            }

            // This walks the whole inner chain. Stack traces are joined outermost first with no
            // separator between them.
            for (var newEx = ex; newEx.InnerException != null; newEx = newEx.InnerException)
            {
                message += string.Format("Inner Message: {0}{1}.", newEx.InnerException.Message, Environment.NewLine);
                if (!string.IsNullOrEmpty(newEx.InnerException.StackTrace))
                {
                    stacktrace += newEx.InnerException.StackTrace;
                }
            }
            message += string.Format("Stack Trace: {0}.", stacktrace);

            return message;
        }
    }
}
