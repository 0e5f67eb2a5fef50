namespace Talmerex.PACS.Data
{
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;

    /// <summary>
    /// The email marketing extensions.
    /// </summary>
    public static class EC_EmailMarketingExtension
    {
        /// <summary>
        /// Gets the by id.
        /// </summary>
        /// <param name="EmailMarketings">The EmailMarketings.</param>
        /// <param name="EmailMarketingId">The email marketing identifier.</param>
        /// <returns>The emailMarketing</returns>
        public static EC_EmailMarketing GetById(this DbSet<EC_EmailMarketing> EmailMarketings, string EmailMarketingId)
        {
            // Cancelled campaigns are never returned; the id is compared without regard to case.
            return
                EmailMarketings.Where(camp => camp.Id.Equals(EmailMarketingId.ToString(), System.StringComparison.OrdinalIgnoreCase) && camp.StatusEnum != (int)EmailMarketingStatus.Cancel).FirstOrDefault();
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <param name="EmailMarketings">The EmailMarketings.</param>
        /// <returns>A list of EC_EmailMarketing</returns>
        public static List<EC_EmailMarketing> GetAll(this DbSet<EC_EmailMarketing> EmailMarketings)
        {
            // Every campaign except those in Cancel status.
            return
                EmailMarketings.Where(camp => camp.StatusEnum != (int)EmailMarketingStatus.Cancel).ToList();
        }
    }
}
