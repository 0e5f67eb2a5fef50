/*
 * Holds the Base64 ciphertext that the capsules manager's Encrypt produces.
 */
namespace Talmerex.Notification.Email.Common.Model
{
    public class EmailCapsulesMessage
    {
        /// <summary>
        /// Capsules Data
        /// </summary>
        public string? RequestData { get; set; }
    }
}
