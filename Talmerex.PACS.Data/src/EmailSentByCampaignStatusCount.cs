/*
 * Per-campaign delivery tallies: the campaign id is fixed when the object is built, while the four
 * counters stay settable for filling in.
 */
namespace Talmerex.PACS.Data
{
	public class EmailSentByCampaignStatusCount
	{
		public EmailSentByCampaignStatusCount(string emailMarketingId)
		{
			EmailMarketingId = emailMarketingId;
		}

		public string EmailMarketingId { get; private set; }

		public int SuccessCount { get; set; }

		public int FailedCount { get; set; }

		public int OpenedCount { get; set; }

		public int ClickedCount { get; set; }
	}
}
