/*
 * Checks payment queries: monthly chart series of completed sales for standard or other order
 * types, monthly series of unfinished standard sales per listed status, paging with a
 * creation-date default, sorting per column, and reading order details from the stored JSON. Sale
 * rows set only order type, status, update date and total, so the charts must group by update date
 * and sum the total text. Each test runs under the invariant culture, and Points unpacks chart
 * points into tuples for comparison.
 */
using System.Globalization;
using Newtonsoft.Json;
using Talmerex.PACS.Data.Models;

namespace Talmerex.PACS.Data.Tests;

[Collection(PACSDatabaseCollection.Name)]
public sealed class WebShopPaymentsTests : IDisposable
{
    private readonly PACSDatabaseFixture database;
    /// <summary>
    /// This is captured before the constructor changes the culture. xUnit builds one instance per
    /// test and disposes it afterwards, so every test puts back the culture it started with.
    /// </summary>
    private readonly CultureInfo culture = CultureInfo.CurrentCulture;

    public WebShopPaymentsTests(PACSDatabaseFixture database)
    {
        this.database = database;
        database.Reset();
        // Totals are text that Convert.ToDouble reads in the current culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    }

    public void Dispose() => CultureInfo.CurrentCulture = culture;

    private static DateTime Day(int month, int day, int hour = 0) => new DateTime(2024, month, day, hour, 0, 0);

    private void Seed(params StandardOfferPayment[] payments)
    {
        using var db = database.Open();
        db.StandardOfferPayments.AddRange(payments);
        db.SaveChanges();
    }

    private static StandardOfferPayment Sale(string orderType, string status, DateTime updated, string total) =>
        new StandardOfferPayment { OrderType = orderType, Status = status, UpdateDate = updated, Total = total };

    /// <summary>
    /// Cast throws if any point is not a point of a date and a nullable double.
    /// </summary>
    private static (DateTime X, double? Y, string Series)[] Points(List<IGraphDataPoint> points) =>
        points.Cast<GraphDataPoint<DateTime, double?>>().Select(p => (p.X, p.Y, p.Series)).ToArray();

    [Fact]
    public void CompletedSalesAreSummedPerMonthAndRoundedUp()
    {
        // The standard chart should count only the January 10 and 20 sales and the March 5 sale.
        // It should leave out the pending row, the January 5 midnight row on the start bound, and
        // the March 25 row past the end.
        Seed(Sale("standard", "completed", Day(1, 10), "100.5"), Sale("Standard", "COMPLETED", Day(1, 20), "50"),
            Sale("standard", "pending", Day(1, 15), "999"), Sale("standard", "completed", Day(1, 5), "1000"),
            Sale("standard", "completed", Day(3, 5, 10), "7.25"), Sale("standard", "completed", Day(3, 25), "1"),
            Sale("order", "completed", Day(2, 10), "20"), Sale("invoice", "Completed", Day(2, 11), "5.2"), Sale("quote", "completed", Day(2, 12), "3"));

        using var db = database.Open();
        // Both bounds are exclusive; the cursor keeps the start day, which an empty month's point carries.
        var standard = db.StandardOfferPayments.GetCompletedStatusChartData(Day(1, 5), Day(3, 20), true);
        // January sums 100.5 and 50 to 150.5, rounded up to 151, with order type and status
        // matched in any case. March's 7.25 rounds up to 8. February has no standard sale, so its
        // 0 sits at February 5.
        Assert.Equal(new[] { (Day(1, 1), (double?)151, "Completed"), (Day(2, 5), 0, "Completed"), (Day(3, 1), 8, "Completed") }, Points(standard));

        var others = db.StandardOfferPayments.GetCompletedStatusChartData(Day(1, 5), Day(3, 20), false);
        // For other order types, February sums the order's 20 and the invoice's 5.2 to 25.2,
        // rounded up to 26. The quote row is not counted.
        Assert.Equal(new double?[] { 0, 26, 0 }, Points(others).Select(p => p.Y));
        // An end day earlier than the start day still gives the end month its point.
        Assert.Equal((Day(3, 1), (double?)8, "Completed"), Points(db.StandardOfferPayments.GetCompletedStatusChartData(Day(1, 15), Day(3, 10), true)).Last());
    }

    [Fact]
    public void UnfinishedStandardSalesArePlottedPerListedStatus()
    {
        // Only standard rows whose status is listed in exact case count. PENDING rows of 10 and 5
        // give 15 and FAILED gives 2, while lowercase pending, Success and the PENDING order row
        // are left out.
        Seed(Sale("standard", "PENDING", Day(1, 10), "10"), Sale("standard", "PENDING", Day(1, 11), "5"), Sale("standard", "FAILED", Day(1, 12), "2"),
            Sale("standard", "pending", Day(1, 13), "100"), Sale("standard", "Success", Day(1, 14), "40"), Sale("order", "PENDING", Day(1, 15), "7"));

        using var db = database.Open();
        // The range from January 1 to March 1 covers January and February, each with one point per
        // listed status. The later range from January 11 to February 5 also gives two months of
        // seven statuses, 14 points.
        var points = Points(db.StandardOfferPayments.GetNonCompletedStatusChartDataForStandard(Day(1, 1), Day(3, 1)));

        var statuses = new[] { "BAG", "OFFERDETAIL", "CHECKOUT", "REVIEW", "PENDING", "PAYMENT_FAILED", "FAILED" };
        // Statuses match case-sensitively; a month with no row gives null rather than 0.
        Assert.Equal(statuses.Select(s => (Day(1, 1), (double?)(s == "PENDING" ? 15 : s == "FAILED" ? 2 : 0), s))
            .Concat(statuses.Select(s => (Day(2, 1), (double?)null, s))), points);
        // An end day earlier than the start day still gives the end month its points.
        Assert.Equal(14, db.StandardOfferPayments.GetNonCompletedStatusChartDataForStandard(Day(1, 11), Day(2, 5)).Count);
    }

    [Fact]
    public void PaymentsArePagedAndDefaultToCreationDate()
    {
        Seed(new StandardOfferPayment { Token = "A", CreateDate = Day(1, 3) }, new StandardOfferPayment { Token = "B", CreateDate = Day(1, 1) },
            new StandardOfferPayment { Token = "C", CreateDate = Day(1, 2) });

        using var db = database.Open();
        // With no sort column the rows order by creation: B at day 1, C at day 2, A at day 3.
        // Skipping one leaves CA.
        var page = db.StandardOfferPayments.GetAll(1, 5, StandardOfferPaymentSortBy.None, PACSSortOrderType.Ascending, out var total);
        Assert.Equal((3, "CA"), (total, string.Concat(page.Select(p => p.Token))));

        // Sort value 99 names no column. Of A (day 3) and B (day 1), descending puts A first, as
        // ordering by creation date would.
        var sorted = db.StandardOfferPayments.SortStandardOfferPayment(db.StandardOfferPayments.Where(p => p.Token != "C"), 0, 1, (StandardOfferPaymentSortBy)99, PACSSortOrderType.Descending);
        Assert.Equal("A", sorted.Single().Token);
    }

    /// <summary>
    /// Id order is insertion order, so it gives ABC.
    /// </summary>
    [Theory]
    [InlineData(StandardOfferPaymentSortBy.Id, "ABC")]
    [InlineData(StandardOfferPaymentSortBy.OrderId, "CAB")]
    [InlineData(StandardOfferPaymentSortBy.CreateDate, "BCA")]
    [InlineData(StandardOfferPaymentSortBy.UpdateDate, "ACB")]
    [InlineData(StandardOfferPaymentSortBy.Currency, "BAC")]
    [InlineData(StandardOfferPaymentSortBy.Provider, "CBA")]
    [InlineData(StandardOfferPaymentSortBy.Status, "CAB")]
    [InlineData(StandardOfferPaymentSortBy.PaymentDate, "BCA")]
    [InlineData(StandardOfferPaymentSortBy.FirstName, "ACB")]
    [InlineData(StandardOfferPaymentSortBy.LastName, "BAC")]
    [InlineData(StandardOfferPaymentSortBy.EmailAddress, "CBA")]
    [InlineData(StandardOfferPaymentSortBy.CompanyName, "CAB")]
    [InlineData(StandardOfferPaymentSortBy.OrderType, "BCA")]
    public void PaymentsSortOnEachColumnBothWays(StandardOfferPaymentSortBy sortBy, string ascending)
    {
        // Each text column holds "1".."3" so that its order is the one given for it above.
        Seed(new StandardOfferPayment { Token = "A", OrderId = "2", CreateDate = Day(1, 3), UpdateDate = Day(1, 1), Currency = "2", Provider = "3", Status = "2", PaymentDate = Day(1, 3), FirstName = "1", LastName = "2", EmailAddress = "3", CompanyName = "2", OrderType = "3" },
            new StandardOfferPayment { Token = "B", OrderId = "3", CreateDate = Day(1, 1), UpdateDate = Day(1, 3), Currency = "1", Provider = "2", Status = "3", PaymentDate = Day(1, 1), FirstName = "3", LastName = "1", EmailAddress = "2", CompanyName = "3", OrderType = "1" },
            new StandardOfferPayment { Token = "C", OrderId = "1", CreateDate = Day(1, 2), UpdateDate = Day(1, 2), Currency = "3", Provider = "1", Status = "1", PaymentDate = Day(1, 2), FirstName = "2", LastName = "3", EmailAddress = "1", CompanyName = "1", OrderType = "2" });

        using var db = database.Open();
        string Tokens(PACSSortOrderType order) => string.Concat(db.StandardOfferPayments.GetAll(0, 3, sortBy, order, out _).Select(p => p.Token));
        Assert.Equal(ascending, Tokens(PACSSortOrderType.Ascending));
        Assert.Equal(new string(ascending.Reverse().ToArray()), Tokens(PACSSortOrderType.Descending));
    }

    [Fact]
    public void PaymentInfoIsReadFromTheOrderJson()
    {
        var order = new ShopStandardOfferPayment { Date = new DateTime(2024, 5, 6), OrderNo = "SO-1", Command = new ShopCommand { Total = 12.5, CurrentCurrency = new ShopCurrency { Ref = "EUR" } } };
        // GetPaymentInfo deserializes DataJson into the order object.
        var info = new StandardOfferPayment { DataJson = JsonConvert.SerializeObject(order) }.GetPaymentInfo();
        // DateDisplay shows the order date as year-month-day.
        Assert.Equal(("SO-1", "2024-05-06", 12.5, "EUR"), (info.OrderNo, info.DateDisplay, info.Command.Total, info.Command.CurrentCurrency.Ref));

        // Json.NET reads the text "null" as no object, while a null string or malformed text makes
        // it throw.
        Assert.Null(new StandardOfferPayment { DataJson = "null" }.GetPaymentInfo());
        Assert.Throws<ArgumentNullException>(() => new StandardOfferPayment().GetPaymentInfo());
        Assert.ThrowsAny<JsonException>(() => new StandardOfferPayment { DataJson = "{" }.GetPaymentInfo());
    }
}
