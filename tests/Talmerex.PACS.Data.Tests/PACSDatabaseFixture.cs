using System.Globalization;
using Talmerex.PACS.Data.Models;
using Talmerex.PACS.Data.Sqlite;

namespace Talmerex.PACS.Data.Tests;

/// <summary>
/// A fresh SQLite database made from the DDL shipped with Talmerex.PACS.Data, reached through the PACSContext
/// connection string of testhost.dll.config (data source |DataDirectory|PACS.db). Shared by the tests of the
/// <see cref="PACSDatabaseCollection"/>, which run one at a time because |DataDirectory| is process-wide.
/// </summary>
public sealed class PACSDatabaseFixture : IDisposable
{
    private readonly string root = Path.Combine(Path.GetTempPath(), "pacs-tests-" + Guid.NewGuid().ToString("N"));
    private int generation;

    public PACSDatabaseFixture() => Reset();

    /// <summary>Path of the current database file.</summary>
    public string DatabasePath { get; private set; }

    /// <summary>Points |DataDirectory| at a new directory holding an empty database.</summary>
    public void Reset()
    {
        var directory = Directory.CreateDirectory(Path.Combine(root, (++generation).ToString())).FullName;
        DatabasePath = Path.Combine(directory, "PACS.db");
        PACSDatabase.Create(DatabasePath);
        AppDomain.CurrentDomain.SetData("DataDirectory", directory);
    }

    /// <summary>PACSContext opened by name, as the library's own code opens it.</summary>
    public PACSContext Open() => new PACSContext();

    public void Dispose()
    {
        try { Directory.Delete(root, recursive: true); } catch (IOException) { }
    }
}

[CollectionDefinition(Name)]
public sealed class PACSDatabaseCollection : ICollectionFixture<PACSDatabaseFixture>
{
    public const string Name = "PACS database";
}

/// <summary>Dates and chart points as the chart tests write and read them.</summary>
internal static class ChartValues
{
    public static DateTime At(string date) => DateTime.Parse(date, CultureInfo.InvariantCulture);

    /// <summary>"MM-dd Series=Y" for each point, in order.</summary>
    public static string Points(IEnumerable<IGraphDataPoint> points) =>
        string.Join(" ", points.Cast<GraphDataPoint<DateTime, double>>().Select(p => $"{p.X:MM-dd} {p.Series}={p.Y}"));
}
