using Talmerex.PACS.Data.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Talmerex.PACS.Data
{
    /// <summary>
    /// Email sent by campaign extension methods class.
    /// </summary>
    public static class EC_EmailSentByCampaignExtension
    {
        /// <summary>
        /// Returns a list of email sent for the similar Email Id.
        /// Filtered by statuses [Success, Failed]
        /// </summary>
        /// <param name="emailSent">Entities reference.</param>
        /// <param name="emailId">Email Identifier to filter list.</param>       
        /// <returns>List of emails sent for the similar Email Id.</returns>
        public static List<EC_EmailSentByCampaign> GetSentCampaignByEmailId(this DbSet<EC_EmailSentByCampaign> emailSent, Guid emailId)
        {
            var successStatus = (int)CampaignEmailStatus.Success;
            var failedStatus = (int)CampaignEmailStatus.Failed;

            // Rows with no status are left out. The list is ordered newest execution first.
            return emailSent.Where(es =>
                es.EmailId.Equals(emailId) && es.StatusEnum != null &&
                (es.StatusEnum.Value == successStatus || es.StatusEnum.Value == failedStatus)
                ).OrderByDescending(x => x.ExecutionDate).ToList();
        }

        /// <summary>
        /// Returns a list of email sent for the similar Email Id.        
        /// </summary>
        /// <param name="emailSent">Entities reference.</param>
        /// <param name="emailId">Email Identifier to filter list.</param>        
        /// <returns>List of emails sent for the similar Email Id.</returns>
        public static IEnumerable<EC_EmailSentByCampaign> GetByEmailId(this DbSet<EC_EmailSentByCampaign> emailSent, Guid emailId)
        {
            // Runs the query at once and returns a materialised list, so later enumeration does
            // not hit the database again.
            return emailSent.Where(es => es.EmailId == emailId).ToList();
        }

        /// <summary>
        /// Returns the daily count of successfully sent emails per profit centre for a specific date period.
        /// Filtered with startDate, endDate and success status.
        /// </summary>
        /// <param name="supervision">Email sent by campaign entity.</param>
        /// <param name="startDate">Chart period start date</param>
        /// <param name="endDate">Chart period end date</param>
        /// <returns>Data point list per day and profit centre.</returns>
        public static List<IGraphDataPoint> GetMonitoringChartDataDaily(this DbSet<EC_EmailSentByCampaign> supervision, DateTime startDate, DateTime endDate)
        {
            // Pushes the end date to the next midnight, so an end date given at midnight takes in
            // that whole day, its last minute included. For example, 3 Mar 00:00 becomes 4 Mar
            // 00:00.
            endDate = endDate.AddDays(1);

            List<IGraphDataPoint> graphDataPoints = new List<IGraphDataPoint>();
            var successStatusEnum = (int)CampaignEmailStatus.Success;

            // Only successful rows created strictly between the start date and the widened end
            // date are grouped, by calendar day and profit centre display name.
            var emailSentGrouped = supervision.Where(tmp =>
                        tmp.StatusEnum.Value == successStatusEnum
                        && tmp.CreationDate > startDate
                        && tmp.CreationDate < endDate)
                    .GroupBy(x =>
                        new
                        {
                            Day = DbFunctions.TruncateTime(x.CreationDate).Value,
                            ProfitCentre = x.EC_EmailMarketing.ProfitCentre.DisplayName,
                        });

            // Every row in a group already has success status, so this count equals the group
            // size.
            var emailSuccessCount = emailSentGrouped.Select(s =>
                new
                {
                    s.Key.Day,
                    SuccessCount = s.Count(x => x.StatusEnum.Value == successStatusEnum),
                    s.Key.ProfitCentre,
                }).OrderBy(X => X.Day).ToList();

            // Profit centres come only from rows found in the period. A centre with no successful
            // email in the range gets no series at all, not a zero series.
            var profitCentreCollection = emailSuccessCount.Select(x => x.ProfitCentre).Distinct();

            var date = new DateTime(startDate.Year, startDate.Month, startDate.Day);

            // After the one-day widening, this is true only when the end date falls more than a
            // day before the start date.
            if ((endDate - startDate) < TimeSpan.Zero)
            {
                return graphDataPoints;
            }

            while (date < endDate)
            {
                foreach (var proCentre in profitCentreCollection)
                {
                    // The match is on the exact day value. This works because the loop date and
                    // TruncateTime both sit at midnight.
                    var daySuccessCount = emailSuccessCount.FirstOrDefault(X => X.Day == date && X.ProfitCentre.Equals(proCentre, StringComparison.OrdinalIgnoreCase));

                    if (daySuccessCount == null)
                    {
                        // The fallback must list the same member names and types, in the same
                        // order, as the projection above. Otherwise it is a different anonymous
                        // type and the assignment does not compile.
                        daySuccessCount = new
                        {
                            Day = new DateTime(date.Year, date.Month, date.Day),
                            SuccessCount = 0,
                            ProfitCentre = proCentre
                        };
                    }
                    IGraphDataPoint point = new GraphDataPoint<DateTime, double>(daySuccessCount.Day, daySuccessCount.SuccessCount, proCentre);
                    graphDataPoints.Add(point);
                }
                date = date.AddDays(1);
            }
            return graphDataPoints;
        }

        /// <summary>
        /// Returns the monthly count of successfully sent emails per profit centre for a specific date period.
        /// Filtered with startDate, endDate and success status.
        /// </summary>
        /// <param name="supervision">Email sent by campaign entity.</param>
        /// <param name="startDate">Chart period start date</param>
        /// <param name="endDate">Chart period end date</param>
        /// <returns>Data point list per month and profit centre.</returns>
        public static List<IGraphDataPoint> GetMonitoringChartDataMonthly(this DbSet<EC_EmailSentByCampaign> supervision, DateTime startDate, DateTime endDate)
        {

            endDate = endDate.AddDays(1);

            List<IGraphDataPoint> graphDataPoints = new List<IGraphDataPoint>();
            var successStatusEnum = (int)CampaignEmailStatus.Success;

            // Groups by the first day of the creation month plus profit centre. For example, any
            // row created in a given March falls under March 1st at 00:00.
            var emailSentGrouped = supervision.Where(tmp =>
                tmp.StatusEnum.Value == successStatusEnum
                && tmp.CreationDate > startDate
                && tmp.CreationDate < endDate)
            .GroupBy(x =>
                    new
                    {
                        Date = DbFunctions.CreateDateTime(x.CreationDate.Year, x.CreationDate.Month, 1, 0, 0, 0).Value,
                        ProfitCentre = x.EC_EmailMarketing.ProfitCentre.DisplayName
                    });

            var emailSuccessCount = emailSentGrouped.Select(s =>
                new
                {
                    s.Key.Date,
                    SuccessCount = s.Count(x => x.StatusEnum.Value == successStatusEnum),
                    s.Key.ProfitCentre,
                }).OrderBy(X => X.Date).ToList();

            var profitCentreCollection = emailSuccessCount.Select(x => x.ProfitCentre).Distinct();

            // The loop date keeps the start date's day of month. Zero-filled months are therefore
            // keyed on that day, while months found in the data are keyed on day 1. The loop runs
            // up to the end date's month even when its day is earlier than the start day.
            var date = new DateTime(startDate.Year, startDate.Month, startDate.Day);

            if ((endDate - startDate) < TimeSpan.Zero)
            {
                return graphDataPoints;
            }

            while (new DateTime(date.Year, date.Month, 1) < endDate)
            {
                foreach (var proCentre in profitCentreCollection)
                {
                    // Matching is by year and month only, so the day of the loop date does not
                    // affect the lookup.
                    var monthSuccessCount = emailSuccessCount.FirstOrDefault(X =>
                        ((X.Date.Year.Equals(date.Year))
                        && ((X.Date.Month.Equals(date.Month)))
                        && X.ProfitCentre.Equals(proCentre, StringComparison.OrdinalIgnoreCase))
                        );

                    if (monthSuccessCount == null)
                    {
                        monthSuccessCount = new
                        {
                            Date = new DateTime(date.Year, date.Month, date.Day),
                            SuccessCount = 0,
                            ProfitCentre = proCentre
                        };
                    }
                    // The success count is passed as a double because the point's value type is
                    // double.
                    IGraphDataPoint point = new GraphDataPoint<DateTime, double>(monthSuccessCount.Date, monthSuccessCount.SuccessCount, proCentre);
                    graphDataPoints.Add(point);
                }
                // AddMonths clamps to the month's last day. Starting on the 31st gives the 31st,
                // then the 28th or 29th, then the 28th or 29th from then on.
                date = date.AddMonths(1);
            }
            return graphDataPoints;
        }

        /// <summary>
        /// Returns email activity data points per day for a specific date period.
        /// Filtered with startDate, endDate and success/failed/clicked states.
        /// </summary>
        /// <param name="supervision">Email sent by campaign entity.</param>
        /// <param name="startDate">Chart period start date</param>
        /// <param name="endDate">Chart period end date</param>
        /// <returns>Email activity data point list per day.</returns>
        public static List<IGraphDataPoint> GetChartDataDaily(this DbSet<EC_EmailSentByCampaign> supervision, DateTime startDate, DateTime endDate)
        {
            endDate = endDate.AddDays(1);

            int successStatusEnum = (int)CampaignEmailStatus.Success;
            int failedStatusEnum = (int)CampaignEmailStatus.Failed;

            List<IGraphDataPoint> graphDataPoints = new List<IGraphDataPoint>();

            // No status filter here, so rows of every status fall in the groups. Only the counts
            // below pick out success and failure.
            var query =
            supervision.Where(tmp => tmp.CreationDate > startDate && tmp.CreationDate < endDate)
            .GroupBy(x => DbFunctions.TruncateTime(x.CreationDate).Value);

            var emailSentGrouped =
            query.Select(s =>
                new
                {
                    s.Key,
                    SuccessCount = s.Where(x => x.StatusEnum == successStatusEnum).Count(),
                    FailureCount = s.Where(x => x.StatusEnum == failedStatusEnum).Count(),
                    ClickedCount = s.Where(x => x.ClickedDate != null).Count()
                }).OrderBy(X => X.Key).ToList();

            var date = new DateTime(startDate.Year, startDate.Month, startDate.Day);
            // Returns an empty list only when the end date falls more than a day before the start
            // date.
            if ((endDate - startDate) < TimeSpan.Zero)
            {
                return graphDataPoints;
            }

            // Series labels are the enum member names, so renaming a ChartSeries member changes
            // the labels consumers receive.
            string success = ChartSeries.Success.ToString();
            string failed = ChartSeries.Failed.ToString();
            string clicked = ChartSeries.Clicked.ToString();
            string ratioClicked = ChartSeries.RatioClicked.ToString();

            double ratio = 0;
            // One iteration per calendar day from the start date's midnight up to the widened end
            // date. Days without rows still produce zero points.
            while (date < endDate)
            {
                var day = emailSentGrouped.FirstOrDefault(X => X.Key == date);
                if (day == null)
                {
                    day = new
                    {
                        Key = new DateTime(date.Year, date.Month, date.Day),
                        SuccessCount = 0,
                        FailureCount = 0,
                        ClickedCount = 0
                    };
                }
                // Each day adds exactly four points in this fixed order: success, failed, clicked,
                // ratio.
                IGraphDataPoint data = new GraphDataPoint<DateTime, double>(day.Key, day.SuccessCount, success);
                graphDataPoints.Add(data);

                data = new GraphDataPoint<DateTime, double>(day.Key, day.FailureCount, failed);
                graphDataPoints.Add(data);

                data = new GraphDataPoint<DateTime, double>(day.Key, day.ClickedCount, clicked);
                graphDataPoints.Add(data);

                ratio = GetRatioClicked(day.SuccessCount, day.ClickedCount);
                data = new GraphDataPoint<DateTime, double>(day.Key, ratio, ratioClicked);
                graphDataPoints.Add(data);

                date = date.AddDays(1);
            }
            return graphDataPoints;
        }        

        /// <summary>
        /// Returns email activity data points per month for a specific date period.
        /// Filtered with startDate, endDate and success/failed/clicked states.
        /// </summary>
        /// <param name="supervision">Email sent by campaign entity.</param>
        /// <param name="startDate">Chart period start date</param>
        /// <param name="endDate">Chart period end date</param>
        /// <returns>Email activity data point list per month.</returns>
        public static List<IGraphDataPoint> GetChartDataMonthly(this DbSet<EC_EmailSentByCampaign> supervision, DateTime startDate, DateTime endDate)
        {

            endDate = endDate.AddDays(1);

            int successStatusEnum = (int)CampaignEmailStatus.Success;
            int failedStatusEnum = (int)CampaignEmailStatus.Failed;

            List<IGraphDataPoint> graphDataPoints = new List<IGraphDataPoint>();

            // Same month key as the monthly profit centre chart: the year and month of creation,
            // on day 1 at midnight.
            var query = supervision.Where(tmp => (tmp.CreationDate > startDate && tmp.CreationDate < endDate))
                     .GroupBy(x => DbFunctions.CreateDateTime(x.CreationDate.Year, x.CreationDate.Month, 1, 0, 0, 0).Value);

            var emailSentGrouped =
            query.Select(s =>
                new
                {
                    s.Key,
                    SuccessCount = s.Where(x => x.StatusEnum == successStatusEnum).Count(),
                    FailureCount = s.Where(x => x.StatusEnum == failedStatusEnum).Count(),
                    ClickedCount = s.Where(x => x.ClickedDate != null).Count()
                }).OrderBy(X => X.Key).ToList();

            // Unlike the daily version, an empty result returns no points rather than a
            // zero-filled series.
            if ((endDate - startDate) < TimeSpan.Zero || emailSentGrouped.Count == 0)
            {
                return graphDataPoints;
            }

            // Starts from the start date's day, so keys for months with no data carry that day
            // rather than the 1st; runs up to the end date's month even when its day is earlier.
            var date = new DateTime(startDate.Year, startDate.Month, startDate.Day);
            double ratio = 0;
            string success = ChartSeries.Success.ToString();
            string failed = ChartSeries.Failed.ToString();
            string clicked = ChartSeries.Clicked.ToString();
            string ratioClicked = ChartSeries.RatioClicked.ToString();

            while (new DateTime(date.Year, date.Month, 1) < endDate)
            {
                var month = emailSentGrouped.FirstOrDefault(X =>
                    (X.Key.Year.Equals(date.Year)) && ((X.Key.Month.Equals(date.Month)))
                    );
                if (month == null)
                {
                    month = new
                    {
                        Key = new DateTime(date.Year, date.Month, date.Day, 0, 0, 0),
                        SuccessCount = 0,
                        FailureCount = 0,
                        ClickedCount = 0
                    };
                }
                IGraphDataPoint data = new GraphDataPoint<DateTime, double>(month.Key, month.SuccessCount, success);
                graphDataPoints.Add(data);

                data = new GraphDataPoint<DateTime, double>(month.Key, month.FailureCount, failed);
                graphDataPoints.Add(data);

                data = new GraphDataPoint<DateTime, double>(month.Key, month.ClickedCount, clicked);
                graphDataPoints.Add(data);

                ratio = GetRatioClicked(month.SuccessCount, month.ClickedCount);
                data = new GraphDataPoint<DateTime, double>(month.Key, ratio, ratioClicked);
                graphDataPoints.Add(data);

                date = date.AddMonths(1);
            }
            return graphDataPoints;
        }        

        /// <summary>
        /// Returns clicks as a percentage of successes. With no successes it returns 0 instead of
        /// dividing by zero.
        /// </summary>
        private static double GetRatioClicked(double sent, double clicked)
        {
            if (sent == 0)
            {
                return 0;
            }
            // For example, 5 clicks out of 20 successes gives 25.
            double calculation = (clicked / sent) * 100;
            // Clicks are counted over every row of the period, whatever its status, so they can
            // exceed successes. The value is held at 100.
            if (calculation > 100)
            {
                return 100;
            }
            return calculation;
        }

        /// <summary>
        /// Returns a list of email sent by campaign to be sent.
        /// Filtered with send date not null, exucution date within the current time 
        /// and status waiting for the email to be sent.
        /// </summary>
        /// <param name="emailToSend">Email sent by campaign to be sent entity</param>
        /// <param name="takeItems">Items to be take from query</param>
        /// <returns>List of email sent by campaign to be sent.</returns>
        public static List<EC_EmailSentByCampaign> GetToSendEmail(this DbSet<EC_EmailSentByCampaign> emailToSend, int takeItems)
        {
            var waitingSendingEnum = (int)CampaignEmailStatus.WaitingSending;
            // Picks rows still waiting, not yet sent, whose execution time has passed.
            // ExecutionDate is compared against UTC now, so it is treated as UTC.
            return emailToSend.Where(lstToSend => (lstToSend.SendDate == null) && (lstToSend.ExecutionDate < DateTime.UtcNow) && (lstToSend.StatusEnum == waitingSendingEnum))
                .OrderBy(x => x.ExecutionDate)
                .Take(takeItems)
                .ToList();
        }

        /// <summary>
        /// Returns a email sent by campaign by Id.Primary key from DB
        /// </summary>
        /// <param name="emailSent">Email sent by campaign reference.</param>
        /// <param name="id">Email sent by campaing identifier.</param>
        /// <returns>Return an EmailSentByCampaign from DB</returns>
        public static EC_EmailSentByCampaign GetById(this DbSet<EC_EmailSentByCampaign> emailSent, Guid id)
        {
            // Returns null when no row has this id.
            return emailSent.Where(es => es.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Returns a list of email sent statuses.
        /// </summary>
        /// <param name="emails">Entities reference</param>
        /// <returns>List of status counts per email marketing.</returns>
        public static List<EmailSentByCampaignStatusCount> GetStatusCount(this DbSet<EC_EmailSentByCampaign> emails)
        {
            var waitingSending = (int)CampaignEmailStatus.WaitingSending;
            var success = (int)CampaignEmailStatus.Success;
            var failed = (int)CampaignEmailStatus.Failed;
            var lstEmailSentStatus = new List<EmailSentByCampaignStatusCount>();

            // Rows with no status, or still waiting to send, are excluded. A campaign appears only
            // if it has at least one row in another status.
            var emailSentsGrouped = emails.Where(email => (email.StatusEnum.HasValue && email.StatusEnum.Value != waitingSending)).GroupBy(x => x.EmailMarketingId);
            var statusCount = emailSentsGrouped.Select(s => new
            {
                s.Key,
                SuccessCount = s.Where(x => (x.StatusEnum == success) && (x.EmailMarketingId == s.Key)).Count(),
                FailedCount = s.Where(x => (x.StatusEnum == failed) && (x.EmailMarketingId == s.Key)).Count(),
                ClickedCount = s.Where(x => (x.EmailMarketingId == s.Key) && (x.StatusEnum == success) && (x.ClickedDate.HasValue)).Count(),
            });

            if (statusCount == null)
            {
                throw new InvalidOperationException("Could not process to calculate email status count.");
            }

            EmailSentByCampaignStatusCount data = null;
            // Enumerating the query runs it against the database. Each group yields one status
            // count keyed by the email marketing id.
            foreach (var campaignStatusCount in statusCount)
            {
                data = new EmailSentByCampaignStatusCount(campaignStatusCount.Key)
                {
                    SuccessCount = campaignStatusCount.SuccessCount,
                    FailedCount = campaignStatusCount.FailedCount,
                    ClickedCount = campaignStatusCount.ClickedCount
                };

                lstEmailSentStatus.Add(data);
            }

            return lstEmailSentStatus;
        }
    }
}
