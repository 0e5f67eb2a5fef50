using Talmerex.PACS.Data.Models;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Talmerex.PACS.Data
{
    /// <summary>
    /// SMTP extensions
    /// </summary>
    public static class SmtpExtension
    {
        /// <summary>
        /// Get smtp list
        /// </summary>
        /// <param name="smtps">SMTP table</param>
        /// <returns>List of SMTP</returns>
        public static IEnumerable<Smtp> GetAll(this DbSet<Smtp> smtps)
        {
            // Loads every row into memory at once.
            return smtps.Select(smtp => smtp).ToList();
        }

        /// <summary>
        /// Get smtp by Id
        /// </summary>
        /// <returns>SMTP if exists</returns>
        public static Smtp GetById(this DbSet<Smtp> smtps, Guid smtpId)
        {
            return smtps.Where(smtp => smtp.Id.Equals(smtpId)).FirstOrDefault();
        }

        /// <summary>
        /// Get smtp by staff Id
        /// </summary>
        /// <returns>SMTP if exists</returns>
        public static Smtp GetByStaffId(this DbSet<Smtp> smtps, int staffId)
        {
            try
            {
                using (PACSContext context = new PACSContext())
                {
                    // Several servers can belong to one staff member; the one with the lowest
                    // Priority value is taken.
                    Smtp smtp = context.Smtps.Where(x => x.StaffId == staffId).OrderBy(x => x.Priority).FirstOrDefault();
                    if (smtp == null)
                    {
                        return null;
                    }

                    // Data is turned back into SMTPData here; the other lookups in this class
                    // leave SMTPData unset.
                    smtp.SMTPData = (SMTPData)CommonHelper.DerializeObject(smtp.Data);
                    return smtp;
                }
            }
            catch (Exception)
            {

                throw;
            }
        }


        public static List<Smtp> GetByType(this DbSet<Smtp> smtps, SMTPType smtpType)
        {
            // True when every bit of smtpType is also set on the server (as HasFlag, on the mapped
            // column), so servers with combined types match too.
            return smtps.Where(smtp => (smtp.SMTPTypeEnum & (int)smtpType) == (int)smtpType).ToList();
        }
    }
}
