/*
 * Checks that saving an e-mail unsubscribe inserts a row the first time and updates that row when
 * a later save describes the same subscription. Save is given the context it runs in, replaces the
 * entity's Id when it inserts, and stamps the unsubscribe date.
 */
namespace Talmerex.PACS.Data.Tests;

[Collection(PACSDatabaseCollection.Name)]
public class UnsubscribesTests
{
    private readonly PACSDatabaseFixture database;

    public UnsubscribesTests(PACSDatabaseFixture database)
    {
        this.database = database;
        database.Reset();
    }

    [Fact]
    public void SaveInsertsThenUpdatesTheSameSubscription()
    {
        Guid email = Guid.NewGuid(), workflow = Guid.NewGuid();
        // Every unsubscribe shares the one e-mail and profit centre 7, so only the sender and
        // sender type decide whether a save matches a stored row.
        EC_EmailUnsubscribe Unsubscribe(Guid sender, UnSubscribeReason reason, string comment, EmailSenderType type = EmailSenderType.LeadWorkflow) =>
            new(email, type, sender, 7, comment, reason, EmailMarketingType.News) { Id = Guid.NewGuid() };

        var first = Unsubscribe(workflow, UnSubscribeReason.TooManyMessages, "too many");
        var callerId = first.Id;
        using (var db = database.Open())
            db.EC_EmailUnsubscribe.Save(db, first);
        // The Id set by the caller is replaced on insert, so afterwards first.Id names the stored
        // row.
        Assert.NotEqual(callerId, first.Id);

        using (var db = database.Open())
        {
            // Same profit centre, e-mail, sender type and sender: the stored row is updated.
            db.EC_EmailUnsubscribe.Save(db, Unsubscribe(workflow, UnSubscribeReason.NeverSignedUp, "never"));
            // Another sender, or another sender type, makes another row.
            db.EC_EmailUnsubscribe.Save(db, Unsubscribe(Guid.NewGuid(), UnSubscribeReason.NotConcerned, "other"));
            db.EC_EmailUnsubscribe.Save(db, Unsubscribe(workflow, UnSubscribeReason.NotConcerned, "campaign", EmailSenderType.Campaing));
        }

        using var read = database.Open();
        // The rows are the updated first row plus the rows for the other sender and the other
        // sender type.
        Assert.Equal(3, read.EC_EmailUnsubscribe.Count());
        var stored = read.EC_EmailUnsubscribe.GetById(first.Id);
        Assert.Equal((UnSubscribeReason.NeverSignedUp, "never", email, 7), (stored.UnSubscribeReasons, stored.OtherReason, stored.EC_EmailId.Value, stored.ProfitCentreId.Value));
        // The date is set in UTC at save time, so it falls within the last five minutes.
        Assert.InRange(stored.UnsubscribedDate.Value, DateTime.UtcNow.AddMinutes(-5), DateTime.UtcNow);
        Assert.Null(read.EC_EmailUnsubscribe.GetById(callerId));
    }
}
