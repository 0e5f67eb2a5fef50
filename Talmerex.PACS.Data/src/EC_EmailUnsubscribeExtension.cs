/*
 * Looks up unsubscribe records by Id, and inserts or updates one record per combination of profit
 * centre, e-mail, sender type and sender, then commits through the passed context.
 */
using System;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace Talmerex.PACS.Data
{
    public static class EC_EmailUnsubscribeExtension
    {
        public static EC_EmailUnsubscribe GetById(this DbSet<EC_EmailUnsubscribe> unsubscribeEmails, Guid id)
        {
            return unsubscribeEmails.Where(ue => ue.Id == id).FirstOrDefault();
        }
        public static void Save(this DbSet<EC_EmailUnsubscribe> unsubscribe, PACSContext context, EC_EmailUnsubscribe unsubscribeEmail)
        {
            // Matches on ProfitCentreId, EC_EmailId, EmailSenderTypeEnum and EmailSenderId; if
            // several rows match, only the first one returned is updated.
            EC_EmailUnsubscribe old = unsubscribe.Where(x => x.ProfitCentreId == unsubscribeEmail.ProfitCentreId
                                                                    && x.EC_EmailId == unsubscribeEmail.EC_EmailId
                                                                    && x.EmailSenderTypeEnum == unsubscribeEmail.EmailSenderTypeEnum
                                                                    && x.EmailSenderId == unsubscribeEmail.EmailSenderId).FirstOrDefault();

            if (old == null)
            {
                // With no match, the incoming entity itself is added under a fresh Guid, so the
                // copies below assign it its own values.
                old = unsubscribeEmail;
                old.Id = Guid.NewGuid();
                unsubscribe.Add(old);
            }
            else
            {
                // Marking the found row Modified makes EF write every column, not only the ones
                // changed below.
                context.Entry(old).State = System.Data.Entity.EntityState.Modified;
            }

            old.SubscribedEmailMarketingTypeEnum = unsubscribeEmail.SubscribedEmailMarketingTypeEnum;
            old.UnSubscribeReasonsEnum = unsubscribeEmail.UnSubscribeReasonsEnum;
            old.OtherReason = unsubscribeEmail.OtherReason;
            // The date is reset to the current UTC time on both insert and update.
            old.UnsubscribedDate = DateTime.UtcNow;
            context.SaveChanges();
        }
    }
}
