namespace Talmerex.PACS.Data
{
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;

    /// <summary>
    /// The email extensions.
    /// </summary>
    public static class EC_EmailExtension
    {
        /// <summary>
        /// Gets the by email address.
        /// </summary>
        /// <param name="Emails">The emails.</param>
        /// <param name="emailAddress">The email address.</param>
        /// <returns>The email</returns>
        public static EC_Email GetByEmailAddress(this DbSet<EC_Email> Emails, string emailAddress)
        {
            // Both sides are trimmed and lower-cased, so addresses differing only in case or
            // surrounding spaces match; the first row found is returned, or null when none
            // matches.
            return Emails.Where(em => em.Email.Trim().ToLower() == emailAddress.Trim().ToLower()).FirstOrDefault();
        }

        /// <summary>
        /// Gets the by id.
        /// </summary>
        /// <param name="Emails">The emails.</param>
        /// <param name="emailId">The email id.</param>
        /// <returns>The email</returns>
        public static EC_Email GetById(this DbSet<EC_Email> Emails, System.Guid emailId)
        {
            // Returns null when no email has this id.
            return Emails.Where(em => em.Id.Equals(emailId)).FirstOrDefault();
        }

        /// <summary>
        /// Gets the next emails.
        /// </summary>
        /// <param name="Emails">The emails.</param>
        /// <param name="takeCount">The email quantity to be taken.</param>
        /// <returns>The email list</returns>
        public static List<EC_Email> GetNextEmails(this DbSet<EC_Email> Emails, int takeCount)
        {
            int needNextEmailStatusId = (int) EmailStatus.NeedNextEmail;
            // Oldest NextActionDate first, so the longest-waiting active emails are taken first;
            // at most takeCount rows are returned.
            return Emails.Where(em => em.StatusEnum == needNextEmailStatusId && em.IsActive).OrderBy(X => X.NextActionDate).Take(takeCount).ToList();
        }

        /// <summary>
        /// Gets the emails.
        /// </summary>
        /// <param name="Emails">The emails.</param>
        /// <param name="emailAddresses">The email addresses.</param>
        /// <param name="loadProfitCentres">if set to <c>true</c> [load for linked profit centres].</param>
        /// <returns>A list of EC_Email</returns>
        public static List<EC_Email> GetEmails(this DbSet<EC_Email> Emails, List<string> emailAddresses, bool loadProfitCentres)
        {
            // Only the stored address is lower-cased, so the caller must pass the addresses
            // already lower-cased and trimmed, or they will not match.
            var emails = Emails
                .Where(em => emailAddresses.Contains(em.Email.ToLower()))
                .OrderBy(X => X.CreationDate);
            if (loadProfitCentres)
            {
                // Include loads the profit centre links in the same query instead of on later
                // access.
                return emails
                    .Include(x => x.EC_EmailLinkProfitCentre)
                    .ToList();
            }

            return emails
                .ToList();
        }

        /// <summary>
        /// Gets the email.
        /// </summary>
        /// <param name="Emails">The emails.</param>
        /// <param name="emailAddress">The email address.</param>
        /// <returns>The email</returns>
        public static EC_Email GetEmail(this DbSet<EC_Email> Emails, string emailAddress)
        {
            // Both sides are lower-cased and compared whole. The oldest match by CreationDate is
            // returned.
            return
                Emails.Where(em => em.Email.ToLower() == emailAddress.ToLower()).OrderBy(X => X.CreationDate)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Indicace if the email exists.
        /// </summary>
        /// <param name="Emails">les emails.</param>
        /// <param name="emailAddress">l'adresse mail.</param>
        /// <returns>Un indiacateur </returns>
        public static bool Exists(this DbSet<EC_Email> Emails, string emailAddress)
        {
            // Same match as GetEmail; the ordering has no effect on the count.
            return Emails.Where(em => em.Email.ToLower() == emailAddress.ToLower()).OrderBy(X => X.CreationDate).Count() > 0;
        }

        /// <summary>
        /// Gets the email status count.
        /// </summary>
        /// <param name="emails">El emails.</param>
        /// <returns>The summary infos</returns>
        public static EmailsStatusCount GetEmailStatusCount(this DbSet<EC_Email> emails)
        {
            EmailsStatusCount emailCountOperation = new EmailsStatusCount();
            int needNextEmailStatusId = (int) EmailStatus.NeedNextEmail;
            int waitingSendingStatusId = (int)EmailStatus.WaitingSending;

            // Grouping every row under the constant key 1 makes all four counts come from one
            // query; on an empty table there is no group and the result is null.
            var collection = emails
                .Select(email=> email)
                .GroupBy(i => 1)
                .Select(s => new
                    {
                        NeedNextEmailCount = s
                            .Where(x => x.StatusEnum == needNextEmailStatusId && x.IsActive)
                            .Count(),
                        WaitingSendingCount = s
                            .Where(x => x.StatusEnum == waitingSendingStatusId && x.IsActive)
                            .Count(),
                        ActiveEmailsCount = s
                            .Where(x => x.IsActive)
                            .Count(),
                        InActiveEmailsCount = s
                            .Where(x => !x.IsActive)
                            .Count()
                    }).FirstOrDefault();
            // With no rows the counts all stay at their defaults.
            if (collection != null)
            {
                emailCountOperation.ActiveEmailsCount = collection.ActiveEmailsCount;
                emailCountOperation.InActiveEmailsCount = collection.InActiveEmailsCount;
                emailCountOperation.NeedNewEmailCount = collection.NeedNextEmailCount;
                emailCountOperation.EmailsToBeSentCount = collection.WaitingSendingCount;
                // Total is active plus inactive, so it covers every row; e.g. 40 active and 5
                // inactive give 45.
                emailCountOperation.TotalEmailsCount = emailCountOperation.ActiveEmailsCount + emailCountOperation.InActiveEmailsCount;
            }
           
            return emailCountOperation;
        }
    }
}
