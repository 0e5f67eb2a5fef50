/*
 * Holds a shared constant naming the HTTP header for a request id.
 */
namespace Talmerex.Notification.Email.Common.Helper
{
    public class Constant
    {
        public const string REQUESTID_HEADER_NAME = "X-Request-Id";

    }
}
