/*
 * Checks territory lookups by id, staff-to-territory dispatch lookups by profit centre, and paged,
 * sorted territory listings against the shared PACS test database. Each test starts from Reset,
 * seeds three territories whose name, description and dates give different orders, and then reads
 * through a fresh context.
 */
using Talmerex.PACS.Data.Models;

namespace Talmerex.PACS.Data.Tests;

/// <summary>
/// Tests in one xUnit collection run one after another, so the Reset in each constructor cannot
/// wipe rows that another test is still reading.
/// </summary>
[Collection(PACSDatabaseCollection.Name)]
public class SalesTerritoryTests
{
    private readonly PACSDatabaseFixture database;

    public SalesTerritoryTests(PACSDatabaseFixture database)
    {
        this.database = database;
        database.Reset();
    }

    private void SeedTerritories()
    {
        using var db = database.Open();
        // Each tuple is name, description, creation day in January and modification day in
        // February. Ascending, creation gives East, West, North, name gives East, North, West, and
        // modification gives North, West, East.
        foreach (var (name, description, created, modified) in new[] { ("North", "c", 3, 1), ("East", "a", 1, 3), ("West", "b", 2, 2) })
            db.SellTerritories.Add(new SellTerritory { Name = name, Description = description, CreatedDate = new DateTime(2024, 1, created), ModifiedDateTime = new DateTime(2024, 2, modified) });
        db.SaveChanges();
    }

    [Fact]
    public void TerritoryAndStaffDispatchAreFoundById()
    {
        SeedTerritories();
        using (var db = database.Open())
        {
            db.DispachStaffToTerritories.Add(new DispachStaffToTerritory { StaffId = 7, ProfitCentreId = 10, SellTerritoryId = 2 });
            db.DispachStaffToTerritories.Add(new DispachStaffToTerritory { StaffId = 8, ProfitCentreId = 11, SellTerritoryId = 3 });
            db.SaveChanges();
        }

        using var context = database.Open();
        // Ids follow insertion order from the reset table, so id 2 is East; an unknown id gives
        // null.
        Assert.Equal("East", context.SellTerritories.GetById(2).Name);
        Assert.Null(context.SellTerritories.GetById(9));
        Assert.Equal((8, 3), (context.DispachStaffToTerritories.GetByProfitCentreId(11).StaffId, context.DispachStaffToTerritories.GetByProfitCentreId(11).SellTerritoryId));
        Assert.Null(context.DispachStaffToTerritories.GetByProfitCentreId(12));
    }

    [Theory]
    [InlineData(SellTerritorySortBy.CreatedDate, PACSSortOrderType.Ascending, "West,North")]
    [InlineData(SellTerritorySortBy.CreatedDate, PACSSortOrderType.Descending, "West,East")]
    [InlineData(SellTerritorySortBy.Name, PACSSortOrderType.Ascending, "North,West")]
    [InlineData(SellTerritorySortBy.Name, PACSSortOrderType.Descending, "North,East")]
    [InlineData(SellTerritorySortBy.Description, PACSSortOrderType.Ascending, "West,North")]
    [InlineData(SellTerritorySortBy.Description, PACSSortOrderType.Descending, "West,East")]
    [InlineData(SellTerritorySortBy.ModifiedDateTime, PACSSortOrderType.Ascending, "West,East")]
    [InlineData(SellTerritorySortBy.ModifiedDateTime, PACSSortOrderType.Descending, "West,North")]
    public void TerritoriesArePagedInEachSort(SellTerritorySortBy sortBy, PACSSortOrderType order, string expected)
    {
        SeedTerritories();
        using var db = database.Open();
        // The first argument is the number of rows to skip and the second the number to take. By
        // creation ascending the rows are East, West, North, so skipping 1 and taking 2 gives
        // West, North, while total still counts all 3.
        var page = db.SellTerritories.GetAll(1, 2, sortBy, order, out int total);
        Assert.Equal((3, expected), (total, string.Join(",", page.Select(t => t.Name))));
    }
}
