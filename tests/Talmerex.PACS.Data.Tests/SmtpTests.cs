/*
 * Checks lookups of stored SMTP servers, whose connection settings are kept as BinaryFormatter
 * bytes in Data. Settings builds those bytes. The test stores four servers that differ in type
 * flags, staff and priority, then reads them by id, by type flags and by staff. Only the staff
 * lookup is expected to decode the bytes into SMTPData.
 */
using System.Runtime.Serialization.Formatters.Binary;

namespace Talmerex.PACS.Data.Tests;

[Collection(PACSDatabaseCollection.Name)]
public class SmtpTests
{
    private readonly PACSDatabaseFixture database;

    public SmtpTests(PACSDatabaseFixture database)
    {
        this.database = database;
        database.Reset();
    }

    private static byte[] Settings(string host)
    {
        using var stream = new MemoryStream();
#pragma warning disable SYSLIB0011 // The library stores SMTPData with BinaryFormatter.
        new BinaryFormatter().Serialize(stream, new SMTPData { Host = host, Port = 587, UserName = "mailer", Password = "secret", EnableSSL = true });
#pragma warning restore SYSLIB0011
        return stream.ToArray();
    }

    [Fact]
    public void ServersAreFoundByIdTypeAndStaffWithTheirStoredSettings()
    {
        // Each host is the server name plus a domain, so a decoded host shows whose bytes were
        // read.
        Smtp Server(string name, SMTPType type, int? staffId = null, int? priority = null) =>
            new() { Id = Guid.NewGuid(), UniqueName = name, SMTPType = type, StaffId = staffId, Priority = priority, Data = Settings(name + ".example.org") };
        // This server combines two flags and has no staff, so it appears under a lookup of either
        // flag.
        var autoSpam = Server("auto-spam", SMTPType.Auto | SMTPType.Spam);
        var spam = Server("spam", SMTPType.Spam, staffId: 5, priority: 2);
        var pay = Server("pay", SMTPType.Pay, staffId: 5, priority: 1);
        using (var db = database.Open())
        {
            db.Smtps.AddRange([autoSpam, spam, pay, Server("other", SMTPType.Regular, staffId: 6, priority: 0)]);
            db.SaveChanges();
        }

        using var read = database.Open();
        Assert.Equal(4, read.Smtps.GetAll().Count());
        var byId = read.Smtps.GetById(spam.Id);
        // GetById leaves SMTPData null, because the bytes are not decoded on this path.
        Assert.Equal(("spam", null), (byId.UniqueName, byId.SMTPData));
        Assert.Null(read.Smtps.GetById(Guid.NewGuid()));

        // Every server having all the asked flags.
        Assert.Equal(["auto-spam", "spam"], read.Smtps.GetByType(SMTPType.Spam).Select(s => s.UniqueName).OrderBy(n => n));
        Assert.Equal("auto-spam", Assert.Single(read.Smtps.GetByType(SMTPType.Auto | SMTPType.Spam)).UniqueName);
        // Asking for no flag yields nothing rather than every server.
        Assert.Empty(read.Smtps.GetByType(SMTPType.None));

        // The staff member's server of lowest priority, its settings decoded.
        var mine = read.Smtps.GetByStaffId(5);
        // Staff 5 has spam at priority 2 and pay at priority 1, so pay is picked. The priority 0
        // server belongs to staff 6 and plays no part.
        Assert.Equal((pay.Id, "pay.example.org", 587, "mailer", "secret", true),
            (mine.Id, mine.SMTPData.Host, mine.SMTPData.Port, mine.SMTPData.UserName, mine.SMTPData.Password, mine.SMTPData.EnableSSL));
        Assert.Null(read.Smtps.GetByStaffId(7));
    }
}
