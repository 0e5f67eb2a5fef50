namespace Talmerex.VisualExpert.Engine
{
    public class VEEngine
    {
        public VENotificationEngine Notification { get; private set; }

        /// <summary>
        /// An engine working on the master database given by its connection string.
        /// </summary>
        public static VEEngine GetBackGroundEngine(string cnxString)
        {
            return new VEEngine { Notification = new VENotificationEngine(cnxString) };
        }
    }
}
