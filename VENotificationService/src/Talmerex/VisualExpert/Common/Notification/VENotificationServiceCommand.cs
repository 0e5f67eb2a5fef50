namespace Talmerex.VisualExpert.Common.Notification
{
    public static class VENotificationServiceCommand
    {
        /// <summary>
        /// Name the service is installed under; also the event log source.
        /// </summary>
        public const string ServiceName = "VENotificationService";
    }
}
