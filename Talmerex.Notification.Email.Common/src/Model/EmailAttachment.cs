/*
 * Carries one attachment's raw bytes, plus an optional file name and inline-embedding settings.
 */
namespace Talmerex.Notification.Email.Common.Model
{
    public class EmailAttachment
    {
        public required byte[] Content { get; set; }
        public string? FileName { get; set; }
        public bool IsInline { get; set; }
        public string? ContentId { get; set; }
    }
}
