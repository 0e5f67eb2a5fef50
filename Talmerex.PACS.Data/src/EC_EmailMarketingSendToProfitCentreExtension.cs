namespace Talmerex.PACS.Data
{
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;

    /// <summary>
    /// The email marketing send to profit centre extensions.
    /// </summary>
    public static class EC_EmailMarketingSendToProfitCentreExtension
    {

        /// <summary>
        /// Gets the by EmailMarketing identifier.
        /// </summary>
        /// <param name="profitCentres">The profit centres.</param>
        /// <param name="emailMarketingId">The EmailMarketing Id</param>
        /// <returns>A list of EC_EmailMarketingSendToProfitCentre</returns>
        public static List<EC_EmailMarketingSendToProfitCentre> GetByEmailMarketingId(this DbSet<EC_EmailMarketingSendToProfitCentre> profitCentres, string emailMarketingId)
        {
            // The id is compared without regard to case; returns an empty list when nothing
            // matches.
            return profitCentres.Where(campProCent => campProCent.EmailMarketingId.Equals(emailMarketingId, System.StringComparison.OrdinalIgnoreCase)).ToList();
        }
    }
}
