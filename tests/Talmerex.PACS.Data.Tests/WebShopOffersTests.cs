/*
 * Checks the listings of standard offers and offer details. Deleted rows are left out of GetAll
 * and of the offers-by-detail listing, pages come from a skip count and page size with a total,
 * and each sort column orders both ways. A query the caller builds is sorted and paged as given.
 * The last test checks that Clone copies values into a new offer while the detail collection stays
 * shared.
 */
using Talmerex.PACS.Data.Models;

namespace Talmerex.PACS.Data.Tests;

[Collection(PACSDatabaseCollection.Name)]
public class WebShopOffersTests
{
    private readonly PACSDatabaseFixture database;

    public WebShopOffersTests(PACSDatabaseFixture database)
    {
        this.database = database;
        database.Reset();
    }

    private static DateTime Day(int day) => new DateTime(2024, 1, day);

    [Fact]
    public void OffersAreListedByNameAndByLinkedDetailLeavingDeletedOnesOut()
    {
        using (var db = database.Open())
        {
            var seat = new StandardOfferDetail { Name = "Seat" };
            // Each offer gets one link to a detail. A, C and the deleted D share Seat, and B has
            // its own Support detail.
            StandardOffer Offer(string name, StandardOfferDetail linked, bool deleted = false)
            {
                var offer = new StandardOffer { Name = name, IsDeleted = deleted };
                offer.StandardOfferLinks.Add(new StandardOfferLink { StandardOfferDetail = linked });
                return offer;
            }
            db.StandardOffers.AddRange(new[] { Offer("A", seat), Offer("B", new StandardOfferDetail { Name = "Support" }), Offer("C", seat), Offer("D", seat, deleted: true) });
            db.SaveChanges();
        }

        using (var db = database.Open())
        {
            // Without D the names are A, B, C, so skipping one and taking two gives BC with a
            // total of 3.
            var page = db.StandardOffers.GetAll(1, 2, StandardOfferSortBy.Name, PACSSortOrderType.Asc, out var total);
            Assert.Equal((3, "BC"), (total, string.Concat(page.Select(o => o.Name))));

            var detailId = db.StandardOfferDetails.Single(d => d.Name == "Seat").Id;
            // The by-detail listing is a static method that takes the context. Seat's offers are
            // A, C and D, and D is dropped as deleted, so descending by name gives CA.
            var linked = StandardOfferExtension.GetAllStandardOffersByOfferDetailId(db, detailId, 0, 10, StandardOfferSortBy.Name, PACSSortOrderType.Descending, out total);
            Assert.Equal((2, "CA"), (total, string.Concat(linked.Select(o => o.Name))));
        }
    }

    /// <summary>
    /// Descending is given apart from ascending because B and C tie on IsOnline, and the patterns
    /// allow that pair in either order.
    /// </summary>
    [Theory]
    [InlineData(StandardOfferSortBy.None, "ABC", "CBA")]
    [InlineData(StandardOfferSortBy.ModificationDateTime, "BCA", "ACB")]
    [InlineData(StandardOfferSortBy.StartDate, "ACB", "BCA")]
    [InlineData(StandardOfferSortBy.EndDate, "BAC", "CAB")]
    [InlineData(StandardOfferSortBy.DisplayDiscount, "CAB", "BAC")]
    [InlineData(StandardOfferSortBy.IsOnline, "A[BC]{2}", "[BC]{2}A")]
    [InlineData(StandardOfferSortBy.PriceUSD, "CBA", "ABC")]
    [InlineData(StandardOfferSortBy.PriceEuro, "ACB", "BCA")]
    public void OffersSortOnEachColumnBothWays(StandardOfferSortBy sortBy, string ascending, string descending)
    {
        using (var db = database.Open())
        {
            // Each column orders the three offers differently. For example, discounts 1 (C), 5 (A)
            // and 10 (B) give CAB, and euro prices 10 (A), 20 (C) and 30 (B) give ACB.
            db.StandardOffers.AddRange(new[]
            {
                new StandardOffer { Name = "A", ModificationDateTime = Day(3), StartDate = Day(1), EndDate = Day(12), DisplayDiscount = 5, IsOnline = false, PriceUSD = 30, PriceEuro = 10 },
                new StandardOffer { Name = "B", ModificationDateTime = Day(1), StartDate = Day(3), EndDate = Day(11), DisplayDiscount = 10, IsOnline = true, PriceUSD = 20, PriceEuro = 30 },
                new StandardOffer { Name = "C", ModificationDateTime = Day(2), StartDate = Day(2), EndDate = Day(13), DisplayDiscount = 1, IsOnline = true, PriceUSD = 10, PriceEuro = 20 },
            });
            db.SaveChanges();
        }

        using (var db = database.Open())
        {
            string Names(PACSSortOrderType order) => string.Concat(db.StandardOffers.GetAll(0, 3, sortBy, order, out _).Select(o => o.Name));
            Assert.Matches("^" + ascending + "$", Names(PACSSortOrderType.Asc));
            Assert.Matches("^" + descending + "$", Names(PACSSortOrderType.Descending));
        }
    }

    [Fact]
    public void DetailsArePagedWithoutDeletedOnesAndAQueryOfTheCallerIsSorted()
    {
        using (var db = database.Open())
        {
            db.StandardOfferDetails.AddRange(new[]
            {
                new StandardOfferDetail { Name = "A" }, new StandardOfferDetail { Name = "B" },
                new StandardOfferDetail { Name = "C" }, new StandardOfferDetail { Name = "D", IsDeleted = true },
            });
            db.SaveChanges();
        }

        using (var db = database.Open())
        {
            // D is deleted, so the total is 3 and descending by name takes C and B.
            var page = db.StandardOfferDetails.GetAll(0, 2, StandardOfferDetailSortBy.Name, PACSSortOrderType.Descending, out var total);
            Assert.Equal((3, "CB"), (total, string.Concat(page.Select(d => d.Name))));

            // No sort chosen orders by name, as the offers do.
            page = db.StandardOfferDetails.GetAll(2, 2, StandardOfferDetailSortBy.None, PACSSortOrderType.Asc, out total);
            Assert.Equal((3, "C"), (total, string.Concat(page.Select(d => d.Name))));

            // The caller's query still holds the deleted D and the sort keeps it, so A, C, D with
            // one skipped gives C, D.
            var sorted = db.StandardOfferDetails.SortStandardOffer(db.StandardOfferDetails.Where(d => d.Name != "B"), 1, 5, StandardOfferDetailSortBy.Name, PACSSortOrderType.Asc);
            Assert.Equal(new[] { "C", "D" }, sorted.Select(d => d.Name).ToArray());
        }
    }

    [Theory]
    [InlineData(StandardOfferDetailSortBy.ModificationDateTime, "BCA")]
    [InlineData(StandardOfferDetailSortBy.Discount, "CAB")]
    [InlineData(StandardOfferDetailSortBy.ProductTypeName, "ACB")]
    [InlineData(StandardOfferDetailSortBy.ProfitCentreDisplayName, "BAC")]
    [InlineData(StandardOfferDetailSortBy.UnitPriceEuro, "CBA")]
    [InlineData(StandardOfferDetailSortBy.UnitPriceUSD, "ABC")]
    public void DetailsSortOnEachColumnBothWays(StandardOfferDetailSortBy sortBy, string ascending)
    {
        using (var db = database.Open())
        {
            // The arguments run name, modification day, discount, product type, profit centre,
            // euro price, then USD price. Each detail gets its own type and centre.
            StandardOfferDetail Detail(string name, int day, decimal discount, string type, string centre, decimal euro, decimal usd) => new StandardOfferDetail
            {
                Name = name, ModificationDateTime = Day(day), Discount = discount, UnitPriceEuro = euro, UnitPriceUSD = usd,
                ProductType = new ProductType { Name = type }, ProfitCentre = new ProfitCentre { DisplayName = centre },
            };
            // By product type, Licence (A), Support (C) and Training (B) give ACB; by profit
            // centre, East (B), North (A) and West (C) give BAC.
            db.StandardOfferDetails.AddRange(new[]
            {
                Detail("A", 3, 5, "Licence", "North", 30, 10),
                Detail("B", 1, 10, "Training", "East", 20, 20),
                Detail("C", 2, 1, "Support", "West", 10, 30),
            });
            db.SaveChanges();
        }

        using (var db = database.Open())
        {
            string Names(PACSSortOrderType order) => string.Concat(db.StandardOfferDetails.GetAll(0, 3, sortBy, order, out _).Select(d => d.Name));
            Assert.Equal(ascending, Names(PACSSortOrderType.Asc));
            // No two details tie on any column, so descending is the exact reverse.
            Assert.Equal(new string(ascending.Reverse().ToArray()), Names(PACSSortOrderType.Descending));
        }
    }

    [Fact]
    public void CloneIsShallow()
    {
        var offer = new StandardOffer { Id = 7, Name = "Pro", PriceEuro = 99 };
        var copy = offer.Clone();

        Assert.NotSame(offer, copy);
        Assert.Equal((7, "Pro", 99m), (copy.Id, copy.Name, copy.PriceEuro));
        // Changing the copy's name leaves the original as it was, so value properties are copied.
        copy.Name = "Copy";
        Assert.Equal("Pro", offer.Name);
        // The detail collection is the same instance in both objects, which makes the copy
        // shallow.
        Assert.Same(offer.StandardOfferDetails, copy.StandardOfferDetails);
    }
}
