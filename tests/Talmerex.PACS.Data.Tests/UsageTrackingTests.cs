/*
 * Checks the tracking queries for clients, events and event logs: paging by skip count and page
 * size with a total, sorting on each column both ways, sorting a query that the caller builds, and
 * the TrackClientModel view of a client. Seed helpers store rows tagged with one letter, with
 * column values chosen so that each column orders the rows differently. Tags joins the tags of a
 * result into a string such as "BAC". ClientA and ClientB are fixed ids, so tests can read a
 * client back and tie event logs to it.
 */
using Talmerex.PACS.Data.Models;

namespace Talmerex.PACS.Data.Tests;

[Collection(PACSDatabaseCollection.Name)]
public class UsageTrackingTests
{
    private static readonly Guid ClientA = new Guid("00000000-0000-0000-0000-00000000000a");
    private static readonly Guid ClientB = new Guid("00000000-0000-0000-0000-00000000000b");
    private readonly PACSDatabaseFixture database;

    public UsageTrackingTests(PACSDatabaseFixture database)
    {
        this.database = database;
        database.Reset();
    }

    private static DateTime Day(int day) => new DateTime(2024, 2, day);

    private static string Tags<T>(IEnumerable<T> rows, Func<T, string> tag) => string.Concat(rows.Select(tag));

    /// <summary>
    /// Reversing gives the descending expectation only where no two rows tie on the sorted column.
    /// The event-log theory uses patterns instead because its columns tie.
    /// </summary>
    private static string Reversed(string order) => new string(order.Reverse().ToArray());

    /// <summary>Three clients A, B, C of three versions; A and B have a licence key, C has none.</summary>
    private void SeedClients()
    {
        using var db = database.Open();
        var family = new ProductFamily { DisplayName = "Guard" };
        // All clients share one product family but each gets its own version. A licence key, when
        // given, is tied to that same version.
        Track_Client Client(string tag, string version, int lastActivities, int install, int frequency, long duration, int lastUpdate, KeyLicenceInfo key)
        {
            var productVersion = new ProductVersion { PublicName = version, ProductFamily = family };
            if (key != null) key.ProductVersion = productVersion;
            return new Track_Client
            {
                Id = Guid.NewGuid(), VariableKey = tag, ProductVersion = productVersion, KeyLicenceInfo = key,
                LastActivities = Day(lastActivities), InstallDate = Day(install), UsingFrequency = frequency, UsingDuration = duration, LastUpdate = Day(lastUpdate),
            };
        }
        // Columns are version, last activity day, install day, frequency, duration, last update
        // day and key. C has no key and sorts as empty text, so by company it comes before Alpha
        // (B) and Beta (A), giving CBA.
        db.Track_Client.AddRange(new[]
        {
            Client("A", "v2", 3, 1, 5, 30, 2, new KeyLicenceInfo { CompanyName = "Beta", EmailAddress = "a@example.org" }),
            Client("B", "v3", 1, 3, 1, 20, 1, new KeyLicenceInfo { CompanyName = "Alpha", EmailAddress = "z@example.org" }),
            Client("C", "v1", 2, 2, 9, 10, 3, null),
        });
        db.SaveChanges();
    }

    [Fact]
    public void ClientsArePagedAndShownWithTheirKeyAndCurrentEvent()
    {
        using (var db = database.Open())
        {
            // ClientA's EventStatus 4 equals the Installed event's tracking id, while ClientB's
            // EventStatus 1 matches neither event.
            var family = new ProductFamily { DisplayName = "Guard" };
            family.Track_Event.Add(new Track_Event { TrackingEventId = 4, Title = "Installed", Description = "Setup finished" });
            family.Track_Event.Add(new Track_Event { TrackingEventId = 5, Title = "Used" });
            var version = new ProductVersion { PublicName = "Guard 2024", ProductFamily = family };
            // Both clients share this lead, but only ClientA also has a licence key.
            var lead = new Lead { CompanyName = "Lead Co", Email = "lead@example.org" };
            db.Track_Client.Add(new Track_Client
            {
                Id = ClientA, ProductVersion = version, EventStatus = 4, ClientType = ClientTypeEnum.Trial, UsingDuration = 3600, UsingFrequency = 12,
                InstallDate = Day(1), LastActivities = Day(5), LastUpdate = Day(6), IPAddress = "10.0.0.1",
                KeyLicenceInfo = new KeyLicenceInfo { CompanyName = "Acme", EmailAddress = "it@acme.example", Status = KeyLicenseStatus.Installed },
                Lead = lead,
            });
            db.Track_Client.Add(new Track_Client { Id = ClientB, ProductVersion = version, EventStatus = 1, LastUpdate = Day(2), Lead = lead });
            db.SaveChanges();
        }

        using (var db = database.Open())
        {
            var page = db.Track_Client.GetAll(0, 1, TrackClientSortBy.None, PACSSortOrderType.Descending, out var total);
            Assert.Equal(2, total);
            var model = new TrackClientModel(Assert.Single(page));
            Assert.Equal((ClientA, "Guard 2024", "Trial", 3600L, 12), (model.Id, model.DisplayName, model.ClientTypeName, model.UsingDuration, model.UsingFrequency));
            Assert.Equal((Day(1), Day(5), Day(6)), (model.InstallDate, model.LastActivities, model.LastUpdate));
            // The licence key wins over the lead; the event is found by its tracking id.
            Assert.Equal(("Acme", "it@acme.example", "Installed"), (model.CompanyName, model.EmailAddress, model.KeyStatus));
            Assert.Equal((4, "Installed", "Setup finished", "10.0.0.1"), (model.EventStatus, model.Title, model.Description, model.IPAddress));

            var fromLead = new TrackClientModel(db.Track_Client.Find(ClientB));
            // ClientB has no key, so its company and e-mail come from the lead, and KeyStatus and
            // IPAddress are empty text. With no event of tracking id 1, Title and Description stay
            // null.
            Assert.Equal(("Lead Co", "lead@example.org", "", null, null, ""), (fromLead.CompanyName, fromLead.EmailAddress, fromLead.KeyStatus, fromLead.Title, fromLead.Description, fromLead.IPAddress));

            // Event ids follow insertion order, so skipping one event reaches Used, which is also
            // id 2. Id 3 does not exist and gives null.
            var events = db.Track_Event.GetAll(1, 1, TrackEventSortBy.None, PACSSortOrderType.ASC, out var eventCount);
            Assert.Equal((2, "Used", "Used", null), (eventCount, events.Single().Title, db.Track_Event.GetById(2).Title, db.Track_Event.GetById(3)));
            // SortTrackClient sorts and pages whatever query it is given; here the filter has
            // already dropped ClientB.
            var sorted = db.Track_Client.SortTrackClient(db.Track_Client.Where(c => c.Id != ClientB), 0, 5, TrackClientSortBy.LastUpdate, PACSSortOrderType.ASC);
            Assert.Equal(ClientA, sorted.Single().Id);
        }
    }

    [Fact]
    public void ClientModelWithoutKeyOrLeadKeepsEmptyTextsAndNeedsAVersion()
    {
        var client = new Track_Client { Id = ClientA, ProductVersion = new ProductVersion { ProductFamily = new ProductFamily() }, ClientTypeEnum = 9 };
        var model = new TrackClientModel(client);
        // Without a key or a lead the texts are empty, and a type value with no name comes out as
        // its number, 9.
        Assert.Equal(("", "", "", "9"), (model.CompanyName, model.EmailAddress, model.KeyStatus, model.ClientTypeName));

        // The model reads the product version, so a client without one throws.
        Assert.Throws<NullReferenceException>(() => new TrackClientModel(new Track_Client()));
    }

    [Theory]
    [InlineData(TrackClientSortBy.ProductVersionPublicName, "CAB")]
    [InlineData(TrackClientSortBy.LastActivities, "BCA")]
    [InlineData(TrackClientSortBy.InstallDate, "ACB")]
    [InlineData(TrackClientSortBy.UsingFrequency, "BAC")]
    [InlineData(TrackClientSortBy.UsingDuration, "CBA")]
    [InlineData(TrackClientSortBy.LastUpdate, "BAC")]
    [InlineData(TrackClientSortBy.CompanyName, "CBA")]
    [InlineData(TrackClientSortBy.EmailAddress, "CAB")]
    public void ClientsSortOnEachColumnBothWaysAKeylessClientAsAnEmptyName(TrackClientSortBy sortBy, string ascending)
    {
        SeedClients();

        using var db = database.Open();
        string Order(PACSSortOrderType order) => Tags(db.Track_Client.GetAll(0, 3, sortBy, order, out _), c => c.VariableKey);
        Assert.Equal(ascending, Order(PACSSortOrderType.ASC));
        Assert.Equal(Reversed(ascending), Order(PACSSortOrderType.Descending));
    }

    /// <summary>Events A, B, C (ids 1 to 3) of three families.</summary>
    private void SeedEvents()
    {
        using var db = database.Open();
        Track_Event Event(string tag, string family, string title, string description, int trackingId) => new Track_Event
        {
            Category = tag, ProductFamily = new ProductFamily { DisplayName = family }, Title = title, Description = description, TrackingEventId = trackingId,
        };
        // Saving after each add stores the events one at a time, so ids run A, B, C, which the
        // unsorted case expects as ABC.
        foreach (var e in new[] { Event("A", "F2", "2", "3", 10), Event("B", "F3", "1", "2", 30), Event("C", "F1", "3", "1", 20) })
        {
            db.Track_Event.Add(e);
            db.SaveChanges();
        }
    }

    /// <summary>
    /// In ascending order, families F1 (C), F2 (A) and F3 (B) give CAB, and tracking ids 10 (A), 20
    /// (C) and 30 (B) give ACB.
    /// </summary>
    [Theory]
    [InlineData(TrackEventSortBy.None, "ABC")]
    [InlineData(TrackEventSortBy.ProductFamilyName, "CAB")]
    [InlineData(TrackEventSortBy.Title, "BAC")]
    [InlineData(TrackEventSortBy.Description, "CBA")]
    [InlineData(TrackEventSortBy.TrackingEventId, "ACB")]
    public void EventsSortOnEachColumnBothWays(TrackEventSortBy sortBy, string ascending)
    {
        SeedEvents();

        using var db = database.Open();
        string Order(PACSSortOrderType order) => Tags(db.Track_Event.GetAll(0, 3, sortBy, order, out _), e => e.Category);
        Assert.Equal(ascending, Order(PACSSortOrderType.ASC));
        Assert.Equal(Reversed(ascending), Order(PACSSortOrderType.Descending));
    }

    /// <summary>Logs A, B, C of client A and D of client B, on events whose titles and ids order differently.</summary>
    private void SeedEventLogs()
    {
        using var db = database.Open();
        // Started is saved before Opened, so it gets the lower id and tracking id while its title
        // sorts after Opened. Event order and title order therefore disagree.
        var second = new Track_Event { Title = "Opened", TrackingEventId = 2 };
        var first = new Track_Event { Title = "Started", TrackingEventId = 1 };
        db.Track_Event.Add(first);
        db.SaveChanges();
        db.Track_Event.Add(second);
        db.SaveChanges();
        Track_EventLog Log(string tag, Guid client, Track_Event e, int day) => new Track_EventLog { Id = Guid.NewGuid(), Value = tag, TrackClientId = client, TrackEventId = e.Id, CreateDate = Day(day) };
        // Client A has A on Opened at day 1, B on Started at day 3 and C on Opened at day 2.
        // Client B has D on Started at day 4.
        db.Track_EventLog.AddRange(new[] { Log("A", ClientA, second, 1), Log("B", ClientA, first, 3), Log("C", ClientA, second, 2), Log("D", ClientB, first, 4) });
        db.SaveChanges();
    }

    [Fact]
    public void EventLogsOfAClientAreCountedAndPagedInEventOrderByDefault()
    {
        SeedEventLogs();

        using var db = database.Open();
        // With no sort column the logs follow their events, so B on Started comes first and the
        // second row is on Opened. The total counts only client A's three logs.
        var logs = db.Track_EventLog.GetAllByTrackClientId(ClientA, 0, 2, TrackEventLogSortBy.None, PACSSortOrderType.ASC, out var total);
        Assert.Equal((3, "B"), (total, Tags(logs.Take(1), l => l.Value)));
        Assert.Equal("Opened", logs[1].Track_Event.Title);

        // By creation descending the order is B, C, A; skipping one leaves C, A.
        logs = db.Track_EventLog.GetAllByTrackClientId(ClientA, 1, 5, TrackEventLogSortBy.CreateDate, PACSSortOrderType.Descending, out total);
        Assert.Equal((3, "CA"), (total, Tags(logs, l => l.Value)));

        logs = db.Track_EventLog.GetAllTrackEventLog(0, 1, TrackEventLogSortBy.None, PACSSortOrderType.ASC, out total);
        Assert.Equal((4, 1), (total, logs.Single().Track_Event.TrackingEventId));

        var query = db.Track_EventLog.Where(l => l.Value != "A");
        // The caller's query drops A, leaving C at day 2, B at day 3 and D at day 4.
        Assert.Equal("CBD", Tags(db.Track_EventLog.SortTrackEventLog(query, 0, 5, TrackEventLogSortBy.CreateDate, PACSSortOrderType.ASC), l => l.Value));
    }

    /// <summary>
    /// Rows on the same event tie on event and title, so the patterns accept either order inside a
    /// pair. The reversed descending result must match the same pattern.
    /// </summary>
    [Theory]
    [InlineData(TrackEventLogSortBy.EventStatusId, "^[BD]{2}[AC]{2}$")]
    [InlineData(TrackEventLogSortBy.CreateDate, "^ACBD$")]
    [InlineData(TrackEventLogSortBy.Title, "^[AC]{2}[BD]{2}$")]
    public void EventLogsSortOnEachColumn(TrackEventLogSortBy sortBy, string ascending)
    {
        SeedEventLogs();

        using var db = database.Open();
        Assert.Matches(ascending, Tags(db.Track_EventLog.GetAllTrackEventLog(0, 4, sortBy, PACSSortOrderType.ASC, out _), l => l.Value));
        Assert.Matches(ascending, Reversed(Tags(db.Track_EventLog.GetAllTrackEventLog(0, 4, sortBy, PACSSortOrderType.Descending, out _), l => l.Value)));
    }
}
