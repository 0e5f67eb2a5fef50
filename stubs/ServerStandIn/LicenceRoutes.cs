// Stand-in: replaces the vendor's PACS licence server used by PACSHelper (POST api/licenseapi/getlicense); it always refuses.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace ServerStandIn;

public static class LicenceRoutes
{
    public static void MapLicenceRoutes(this WebApplication app)
    {
        app.MapPost("/api/licenseapi/getlicense", () => Results.Unauthorized());
    }
}
