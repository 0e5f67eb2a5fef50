using System;
using System.Linq;
using System.Text.Json;
using Newtonsoft.Json;
using Talmerex.Notification.Email.Common.Helper;
using Talmerex.Notification.Email.Common.Model;

namespace Talmerex.Notification.Email.Common.Manager
{
    /// <summary>
    /// Key and IV are both derived from the request id, so Decrypt only succeeds with the same Guid
    /// that Encrypt used.
    /// </summary>
    public class NotificationEmailCapsulesManager
    {
        /// <summary>
        /// To Protect the transferred data to server from client by encrypting its objects
        /// </summary>
        /// <param name="requestId"></param>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static EmailCapsulesMessage Encrypt(Guid requestId, object obj)
        {
            var capsuleData = JsonConvert.SerializeObject(obj);
            var requestIdString = requestId.ToString();
            var length = requestIdString.Length;

            // The default Guid text is 36 characters. The key is characters 0 to 15 and the IV is
            // characters 20 to 35 (36 - 16 = 20), each 16 UTF-8 bytes, which gives AES-128.
            var firstPart = requestIdString.Substring(0, 16);
            var initialVector = requestIdString.Substring(length - 16);

            var encryptedCapsulesData = EncryptionHelper.EncryptFIPSCompliance(capsuleData, firstPart, initialVector);

            return new EmailCapsulesMessage()
            {
                RequestData = encryptedCapsulesData
            };
        }

        /// <summary>
        /// To get the data from server and convert into the its objects
        /// </summary>
        /// <param name="requestId"></param>
        /// <param name="capsulesMessage"></param>
        /// <returns></returns>
        public static T Decrypt<T>(Guid requestId, EmailCapsulesMessage capsulesMessage)
        {
            var requestIdString = requestId.ToString();
            var length = requestIdString.Length;

            var firstPart = requestIdString.Substring(0, 16);
            var initialVector = requestIdString.Substring(length - 16);

            var decryptedCapsulesData = EncryptionHelper.DecryptFIPSCompliance(capsulesMessage.RequestData!, firstPart, initialVector);

            // A payload of JSON null yields default(T); the ! operator performs no check at run
            // time.
            return JsonConvert.DeserializeObject<T>(decryptedCapsulesData)!;
        }
    }
}
