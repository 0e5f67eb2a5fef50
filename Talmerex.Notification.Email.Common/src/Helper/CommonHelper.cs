/*
 * Adds an extension that reports whether a Guid equals Guid.Empty.
 */
namespace Talmerex.Notification.Email.Common.Helper
{
    public static class CommonHelper
    {
        public static bool IsNullOrEmpty(this Guid guid)
        {
            return guid == Guid.Empty;
        }
    }
}
