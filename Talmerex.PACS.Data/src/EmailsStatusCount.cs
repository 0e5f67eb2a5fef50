/*
 * A plain holder of five email counts, none of which is derived from or checked against another.
 */
namespace Talmerex.PACS.Data
{
	public class EmailsStatusCount
	{
		public int EmailsToBeSentCount { get; set; }
		public int NeedNewEmailCount { get; set; }
		public int TotalEmailsCount { get; set; }
		public int ActiveEmailsCount { get; set; }
		public int InActiveEmailsCount { get; set; }
	}
}
