using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Talmerex.PACS.Data
{
    public static class CountryExtension
    {
        /// <summary>
        /// Returns every country ordered by Name, fully materialised and tracked by the context.
        /// </summary>
        public static List<Country> GetAll(this DbSet<Country> countries)
        {
            var result = countries.Select(country => country).OrderBy(x => x.Name).ToList();
            return result;
        }

        /// <summary>
        /// Both sides are trimmed and lowered, so " France " and "france" match; a null name throws
        /// before the query runs.
        /// </summary>
        public static Country GetCountryByName(this DbSet<Country> countries, string name)
        {
            var country = countries.Where(country => country.Name.Trim().ToLower() == name.Trim().ToLower()).FirstOrDefault();
            return country;
        }

        /// <summary>
        /// Case-insensitive match on Domain; a null domain throws when ToLower is called.
        /// </summary>
        public static Country GetCountryByDomain(this DbSet<Country> countries, string domain)
        {
            var country = countries.Where(country => country.Domain.ToLower() == domain.ToLower()).FirstOrDefault();
            return country;
        }

        /// <summary>
        /// AsNoTracking means changes to the returned country are not saved by this context's
        /// SaveChanges.
        /// </summary>
        public static Country GetCountryById(this DbSet<Country> countries, int countryId)
        {
            var country = countries.Where(country => country.Id == countryId).AsNoTracking().FirstOrDefault();
            return country;
        }

        /// <summary>
        /// Id -1 is the row used as the undefined country; returns null if that row is absent.
        /// </summary>
        public static Country GetUndefinedCountry(this DbSet<Country> countries)
        {
            var country = countries.Where(country => country.Id == -1).FirstOrDefault();
            return country;
        }
    }
}
