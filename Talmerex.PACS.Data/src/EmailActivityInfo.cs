/*
 * Holds one row of e-mail activity: dates, type, title, response text, and a status stored as a
 * nullable int with enum views over it.
 */
using Talmerex.PACS.Data.Models;
using System;
using System.Web;

namespace Talmerex.PACS.Data
{
    public class EmailActivityInfo
    {
        public string Id { get; set; }
        public DateTime SentDate { get; set; }
        public DateTime? ClickedDate { get; set; }
        public DateTime? UnSubscribeDate { get; set; }
        public int? StatusEnum { get; set; }
        public string ResponseMessage { get; set; }
        public string TypeOfEmail { get; set; }
        public Guid EmailId { get; set; }
        public string TitleOfEmail { get; set; }
        public DateTime? ExecutionDate { get; set; }
        public string MoreDetailsURL { get; set; }


        public EmailSentStatus EmailStatus
        {
            // Reads StatusEnum.Value, so it throws InvalidOperationException while StatusEnum is
            // null.
            get { return (EmailSentStatus)StatusEnum.Value; }
            set
            {
                StatusEnum = (int)value;
            }
        }

        public string StatusValue
        {
            // Gives the enum member name, or the number as text for an undefined value such as 99.
            get { return EmailStatus.ToString(); }
        }
        public string StatusName { get; set; }

    }
}
