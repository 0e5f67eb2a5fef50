using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.Extensions.Logging;
using Talmerex.Notification.Email.Common.Model;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;

namespace Talmerex.Notification.Email.Common.Helper
{
    public static class LogHelper
    {
        public static string? ContentRootPath { get; set; } = null;

        private static string? LogFolderPath { get; set; } = null;

        /// <summary>
        /// To check folder exists or not for logging and create if not exists
        /// </summary>
        private static void CheckLogsDirectoryExistOrNot()
        {
            //To check log directory is created or not
            if (string.IsNullOrEmpty(LogFolderPath) ||
                !Directory.Exists(LogFolderPath))
            {
                LogFolderPath = Path.Combine(ContentRootPath!, "Logs");

                //To check folder is created or not, to write logs into log file,
                //if folder is not created, we need to create
                if (!Directory.Exists(LogFolderPath))
                    Directory.CreateDirectory(LogFolderPath!);
            }
        }

        /// <summary>
        /// Log message for error
        /// </summary>
        /// <param name="operationOrMethodName"></param>
        /// <param name="titleOrClassName"></param>
        /// <param name="message"></param>
        /// <param name="exception"></param>
        public static void LogMessage(string operationOrMethodName, string titleOrClassName, string message = "", Exception? exception = null)
        {
            try
            {
                CheckLogsDirectoryExistOrNot();
                var logFilePath = GetLogFileName();
                var strBuilder = GetLogString(titleOrClassName, operationOrMethodName, message);

                // If there is exception, then get message and append with log string
                if (exception != null)
                {
                    var exceptionMessage = GetExceptionMessage(exception);
                    strBuilder.AppendLine(exceptionMessage);
                }

                // Create log file and write message into file, sharing it as LogWrite does.
                using (FileStream fs = new FileStream(logFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (StreamWriter w = new StreamWriter(fs))
                    {
                        w.WriteLine(strBuilder.ToString());
                    }
                }
            }
            catch
            {
                //We need to discard all errors while writing logs
            }
        }

        private static string GetExceptionMessage(Exception exception)
        {
            if (exception == null)
                return $"Exception";

            //To read exception message, if it has only one exception
            var exceptionMessage = $"Exception: {exception.Message}{Environment.NewLine}";

            var stackTraceMessage = string.Empty;
            if (!string.IsNullOrEmpty(exception.StackTrace))
                stackTraceMessage = $"{exception.StackTrace}";

            //To read the message from inner exception till the end
            var innerException = exception;
            while (innerException.InnerException != null)
            {
                exceptionMessage += $"Inner Message: {innerException.InnerException.Message}{Environment.NewLine}.";

                if (!string.IsNullOrEmpty(innerException.InnerException.StackTrace))
                    stackTraceMessage += innerException.InnerException.StackTrace;

                innerException = innerException.InnerException;
            }

            exceptionMessage += $"Stack Trace: {stackTraceMessage}.";

            return exceptionMessage;
        }

        private static StringBuilder GetLogString(string titleOrClassName, string operationOrMethodName, string message)
        {
            string[] logString =
            [
                DateTime.UtcNow.ToString("yyyy-MM-dd HH/mm/ss"),
                " - ",
                titleOrClassName,
                "->",
                operationOrMethodName,
                " ",
                message
            ];

            return new StringBuilder(string.Concat(logString));
        }

        private static string GetLogFileName()
        {
            var logFileName = $"Notification_EmailService_{DateTime.UtcNow:yyyy_MM_dd}.txt";
            return Path.Combine(LogFolderPath!, logFileName);
        }


        /// <summary>
        /// To log in normal flow- For security need to handled this as same as the LogMessage function
        /// </summary>
        /// <param name="logLevel"></param>
        /// <param name="request"></param>
        /// <param name="message"></param>
        /// <param name="eventId"></param>
        public static void LogWrite(LogLevel logLevel, NotificationContextRequest? request, string message, EventId eventId)
        {
            try
            {
                CheckLogsDirectoryExistOrNot();
                var logFilePath = GetLogFileName();
                var time = TimeSpan.Zero;

                if (request != null)
                {
                    if (request.Logs.Any())
                        time = request.Stopwatch.Elapsed - request.Logs.Last().Time;
                    else
                        time = request.Stopwatch.Elapsed;

                    var log = new NotificationLog()
                    {
                        LogLevel = logLevel,
                        EventId = eventId,
                        Message = message,
                        Time = request.Stopwatch.Elapsed
                    };

                    request.Logs.Add(log);
                }

                var logString = GetLogString(logLevel, request, message, time);

                // Create log file and write message into file.
                // Added FileShare.ReadWrite in the stream to allow parallel logging operations
                using (FileStream fs = new FileStream(logFilePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                {
                    using StreamWriter w = new StreamWriter(fs);
                    w.WriteLine(logString.ToString());
                }
            }
            catch
            {
                //We need to discard all errors while writing logs
            }
        }

        /// <summary>
        /// Creates a formatted log string containing the date and time and Method Name for the log entry
        /// </summary>
        /// <param name="logLevel"></param>
        /// <param name="request"></param>
        /// <param name="message"></param>
        /// <param name="time"></param>
        /// <returns></returns>
        private static string GetLogString(LogLevel logLevel, NotificationContextRequest? request, string message, TimeSpan time)
        {
            string logString;

            if (request == null)
            {
                logString = string.Concat(
                    DateTime.UtcNow.ToString("yyyy-MM-dd HH/mm/ss"),
                    " ",
                    logLevel,
                    " ",
                    message
                );
            }
            else
            {
                logString = string.Concat(
                    DateTime.UtcNow.ToString("yyyy-MM-dd HH/mm/ss"),
                    " ",
                    request.RequestId,
                    " ",
                    logLevel,
                    " (",
                    request.Stopwatch.ElapsedMilliseconds,
                    "ms) (",
                    (int)time.TotalMilliseconds,
                    "ms) ",
                    message
                );
            }

            return logString.Replace("\n", "").Replace("\r", "");

        }
        
        
        /// <summary>
        /// //To Set EventId to log the exceptions
        /// </summary>
        /// <param name="errorNo"></param>
        /// <param name="callerName"></param>
        /// <param name="callerMemberName"></param>
        /// <returns></returns>
        private static EventId GetEventId(int errorNo, string callerName, string callerMemberName)
        {
            //To Set EventId to log the exceptions
            return new(errorNo, callerName + "->" + callerMemberName);
        }

        public static void LogInformation(this ILogger logger, string callerName, string? message = null, [CallerMemberName] string callerMemberName = "", Exception? exception = null, int errorNo = 0, params object[] args)
        {
            logger.LogInformation(GetEventId(errorNo, callerName, callerMemberName), exception, message, args);
        }

        public static void LogWarning(this ILogger logger, string callerName, string? message = null, [CallerMemberName] string callerMemberName = "", Exception? exception = null, int errorNo = 0, params object[] args)
        {
            logger.LogWarning(GetEventId(errorNo, callerName, callerMemberName), exception, message, args);
        }

        public static void LogError(this ILogger logger, string callerName, string? message = null, [CallerMemberName] string callerMemberName = "", Exception? exception = null, int errorNo = 0, params object[] args)
        {
            logger.LogError(GetEventId(errorNo, callerName, callerMemberName), exception, message, args);
        }

        public static void LogCritical(this ILogger logger, string callerName, string? message = null, [CallerMemberName] string callerMemberName = "", Exception? exception = null, int errorNo = 0, params object[] args)
        {
            logger.LogCritical(GetEventId(errorNo, callerName, callerMemberName), exception, message, args);
        }

        public static void LogDebug(this ILogger logger, string callerName, string? message = null, [CallerMemberName] string callerMemberName = "", Exception? exception = null, int errorNo = 0, params object[] args)
        {
            logger.LogDebug(GetEventId(errorNo, callerName, callerMemberName), exception, message, args);
        }

        public static void LogTrace(this ILogger logger, string callerName, string? message = null, [CallerMemberName] string callerMemberName = "", Exception? exception = null, int errorNo = 0, params object[] args)
        {
            logger.LogTrace(GetEventId(errorNo, callerName, callerMemberName), exception, message, args);
        }
    }
}
