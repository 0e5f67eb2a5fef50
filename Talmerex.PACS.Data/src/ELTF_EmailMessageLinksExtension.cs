/*
 * Fetches one ELTF_EmailMessageLinks row by its integer Id, or null when no row has that Id.
 */
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace Talmerex.PACS.Data
{
    public static class ELTF_EmailMessageLinksExtension
    {
        public static ELTF_EmailMessageLinks GetById(this DbSet<ELTF_EmailMessageLinks> emailingMessageLinks, int id)
        {
            return emailingMessageLinks.Where(emailingMessageLink => emailingMessageLink.Id == id).FirstOrDefault();
        }
    }
}
