/*
 * Query helpers on the template DbSet that look up marketing email templates by their own id, by
 * the owning marketing id, or by marketing id plus language. Ids are matched with
 * OrdinalIgnoreCase, and the single-row lookups return null when nothing matches.
 */
namespace Talmerex.PACS.Data
{
	using System;
	using System.Collections.Generic;
	using System.Data.Entity;
	using System.Linq;

	public static class EC_EmailMarketingTemplateExtension
	{
		public static EC_EmailMarketingTemplate Get(this DbSet<EC_EmailMarketingTemplate> marketingTemplates, string templateId)
		{
			return marketingTemplates.Where(templ => templ.Id.Equals(templateId, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
		}

		public static List<EC_EmailMarketingTemplate> GetByEmailMarketingId(this DbSet<EC_EmailMarketingTemplate> marketingTemplates, string emailMarketingId)
		{
			return marketingTemplates.Where(templ => templ.EmailMarketingId.Equals(emailMarketingId, StringComparison.OrdinalIgnoreCase)).ToList();
		}

		public static EC_EmailMarketingTemplate Get(this DbSet<EC_EmailMarketingTemplate> marketingTemplates, string emailMarketingId, int languageId)
		{
			// No ordering is applied, so if several templates share this marketing id and
			// language, the query does not fix which one is returned.
			return marketingTemplates.Where(templ => templ.EmailMarketingId.Equals(emailMarketingId, StringComparison.OrdinalIgnoreCase) && templ.LanguageId.Equals(languageId)).FirstOrDefault();
		}

		public static List<EC_EmailMarketingTemplate> GetAll(this DbSet<EC_EmailMarketingTemplate> marketingTemplates, string emailMarketingId)
		{
			// Same filter as GetByEmailMarketingId, but sorted so the most recently modified
			// template comes first.
			return marketingTemplates.Where(templ => templ.EmailMarketingId.Equals(emailMarketingId, StringComparison.OrdinalIgnoreCase)).OrderByDescending(templ => templ.ModificationDate).ToList();
		}
	}
}
