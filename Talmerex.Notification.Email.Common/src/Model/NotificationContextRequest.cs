/*
 * Defines the models the email notification code exchanges: a per-request context, license and
 * token data, the email request with its validation, and response wrappers.
 * NotificationContextRequest starts timing when it is constructed and collects the NotificationLog
 * entries that LogHelper.LogWrite appends. LogWrite uses the stopwatch to stamp each entry and to
 * measure the gap since the previous one. Results are returned either as NotificationEmailResponse
 * or through the generic wrapper's Success and Failure factories.
 */
using System.Diagnostics;
using Microsoft.Extensions.Logging;

namespace Talmerex.Notification.Email.Common.Model
{
    public class NotificationContextRequest
    {
        /// <summary>
        /// The stopwatch starts here, so elapsed times in the logs count from object creation.
        /// RequestId stays Guid.Empty until it is set.
        /// </summary>
        public NotificationContextRequest()
        {
            Stopwatch = Stopwatch.StartNew();
            Logs = new List<NotificationLog>();
        }

        public Stopwatch Stopwatch { get; set; }
        public Guid RequestId { get; set; }
        /// <summary>
        /// LogWrite logs the difference between the current elapsed time and the last entry's Time,
        /// e.g. entries at 120 ms and 150 ms log a 30 ms step.
        /// </summary>
        public List<NotificationLog> Logs { get; set; }
    }

    public class NotificationEmailAuthorizationTokens
    {
        /// <summary>
        /// API secret key
        /// </summary>
        public string? SecretKeyApi { get; set; }
        public LicenseHeaderInfo? LicenseInfo { get; set; }
    }

    /// <summary>
    /// PACSHelper sends all four fields as request headers and in the JSON body.
    /// </summary>
    public class LicenseHeaderInfo
    {
        public string? LicenseKey { get; set; }

        public string? ComputerId { get; set; }

        public string? RepositoryId { get; set; }

        public string? RequestIdentifier { get; set; }
    }

    public class NotificationEmailErrorResponse
    {
        public string? ErrorMessage { get; set; }

        /// <summary>
        /// A null exception yields a generic message; otherwise the full ex.ToString() text,
        /// including the stack trace and inner exceptions, becomes the message.
        /// </summary>
        public static NotificationEmailErrorResponse GetNotificationEmailErrorResponse(Exception? ex = null)
        {
            var errorMessage = string.Empty;
            if (ex == null)
                errorMessage = "Internal server error!";
            else
                errorMessage = ex.ToString();

            return new NotificationEmailErrorResponse { ErrorMessage = errorMessage };
        }
    }

    public class NotificationEmailRequest
    {
        // ================= SINGLE EMAIL =================
        public string FromDisplayName { get; set; } = string.Empty;

        /// <summary>
        /// Single sender email (for non-bulk usage)
        /// </summary>
        public string From { get; set; } = string.Empty;

        /// <summary>
        /// Recipient email addresses
        /// </summary>
        public List<string> To { get; set; } = new();

        public string Subject { get; set; } = string.Empty;

        public string Body { get; set; } = string.Empty;

        public List<EmailAttachment> Attachments { get; set; } = new();

        public bool IsHtml { get; set; }

        // ================= VALIDATION =================
        public void Validate()
        {
            // Checks run in order and stop at the first failure, throwing ArgumentException with
            // the property name as ParamName. Only presence is checked, not address format.
            if (string.IsNullOrWhiteSpace(From))
                throw new ArgumentException("From email is required.", nameof(From));

            if (To == null || To.Count == 0)
                throw new ArgumentException(
                    "At least one recipient email address is required.",
                    nameof(To));

            // A single blank entry fails the whole request, e.g. a list holding one valid address
            // and one string of spaces still throws.
            if (To.Any(x => string.IsNullOrWhiteSpace(x)))
                throw new ArgumentException("Recipient email cannot be empty.", nameof(To));

            if (string.IsNullOrWhiteSpace(Subject))
                throw new ArgumentException("Subject is required.", nameof(Subject));

            // Attachments, IsHtml and FromDisplayName are not checked, so a request with no
            // attachments passes.
            if (string.IsNullOrWhiteSpace(Body))
                throw new ArgumentException("Body is required.", nameof(Body));
        }

        //For further use
        public string? Product { get; set; }
        public string? Tag { get; set; }
    }

    public class NotificationEmailResponse
    {
        public string? Message { get; set; }

        public List<string>? EmailIds { get; set; }

        public bool IsSuccess { get; set; }

        /// <summary>
        /// This is the only constructor, and it needs all three values.
        /// </summary>
        public NotificationEmailResponse(string message, List<string>? emailIds, bool isSuccess)
        {
            Message = message;
            EmailIds = emailIds;
            IsSuccess = isSuccess;
        }
    }

    public class NotificationEmailResponseBase<T>
    {
        public NotificationEmailResponseBase() { }

        public bool IsSuccess { get; set; } = false;

        public T? Data { get; set; }

        public static NotificationEmailResponseBase<T> Success(T data)
        {
            return new NotificationEmailResponseBase<T>(true, data);
        }

        public static NotificationEmailResponseBase<T> Failure(T data)
        {
            return new NotificationEmailResponseBase<T>(false, data);
        }

        /// <summary>
        /// This overload ignores T and always builds a wrapper around
        /// NotificationEmailErrorResponse, so the T it is called through does not change the result
        /// type.
        /// </summary>
        public static NotificationEmailResponseBase<NotificationEmailErrorResponse> Failure(Exception? ex = null)
        {
            return new NotificationEmailResponseBase<NotificationEmailErrorResponse>(
                false,
                NotificationEmailErrorResponse.GetNotificationEmailErrorResponse(ex));
        }

        private NotificationEmailResponseBase(bool isSuccess, T data, Exception? ex = null)
        {
            this.IsSuccess = isSuccess;
            this.Data = data;
        }
    }

    public class NotificationLog
    {
        public LogLevel LogLevel { get; set; }
        public string? Message { get; set; }
        public EventId EventId { get; set; }
        /// <summary>
        /// Holds the request stopwatch's total elapsed time when the entry was added, not the step
        /// length.
        /// </summary>
        public TimeSpan Time { get; set; }
    }

    /// <summary>
    /// Has the same four fields as LicenseHeaderInfo.
    /// </summary>
    public class ProductLicenseInfo
    {
        public string? LicenseKey { get; set; }

        public string? ComputerId { get; set; }

        public string? RepositoryId { get; set; }

        public string? RequestIdentifier { get; set; }
    }
}
