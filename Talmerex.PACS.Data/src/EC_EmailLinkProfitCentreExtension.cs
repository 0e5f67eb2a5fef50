namespace Talmerex.PACS.Data
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;

    /// <summary>
    /// The email link profit centre extensions.
    /// </summary>
    public static class EC_EmailLinkProfitCentreExtension
    {
        /// <summary>
        /// Gets the by email id.
        /// </summary>
        /// <param name="profitCentres">The profit centres.</param>
        /// <param name="emailId">The email identifier.</param>
        /// <returns>The list of EC_EmailLinkProfitCentre</returns>
        public static List<EC_EmailLinkProfitCentre> GetByEmailId(this DbSet<EC_EmailLinkProfitCentre> profitCentres, Guid emailId)
        {
            // Returns an empty list when the email has no links.
            return profitCentres.Where(campProCent => campProCent.EmailId.Equals(emailId)).ToList();
        }

        /// <summary>
        /// Determines whether the link between the specified email and profit centre exists.
        /// </summary>
        /// <param name="profitCentres">The profit centres.</param>
        /// <param name="emailId">The email identifier.</param>
        /// <param name="profitCentreId">The profit Centre identifier.</param>
        /// <returns>The indicator</returns>
        public static bool Exists(this DbSet<EC_EmailLinkProfitCentre> profitCentres, Guid emailId, int profitCentreId)
        {
            // True when at least one link joins this email to this profit centre.
            return profitCentres.Where(campProCent => campProCent.EmailId.Equals(emailId) && campProCent.ProfitCentreId.Equals(profitCentreId))
                .Count() > 0;
        }

        /// <summary>
        /// Gets all distinct by profit centre.
        /// </summary>
        /// <param name="profitCentres">The profit centres.</param>
        /// <returns>A list of EC_EmailLinkProfitCentre</returns>
        public static List<EC_EmailLinkProfitCentre> GetAllDistinctByProfitCentre(this DbSet<EC_EmailLinkProfitCentre> profitCentres)
        {
            // One link per profit centre: for each ProfitCentreId only the first row of its group
            // is kept, so which email it carries is not fixed by any ordering.
            return profitCentres
                .Select(proCentres => proCentres)
                .GroupBy(x => x.ProfitCentreId)
                .Select(x => x.FirstOrDefault())
                .ToList();
        }
    }
}
