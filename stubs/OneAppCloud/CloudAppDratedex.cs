// Stand-in for the OneApp cloud: what the Dratedex product jobs need of it: the product types of the
// Dratedex stand-in's products (stubs/DratedexProduct), a speaker (type number 2100) and a TV (2101).
namespace OneAppCloud
{
    public static partial class CloudApp
    {
        static void MapDratedex(WebApplication app)
        {
            var db = app.Services.GetRequiredService<Store>();
            db.ProductTypes.Add(new("5e590cdd17164117ac78a963f86c54fc", "TelveRo A9 Mk2", null, true, new() { 2100 }));
            db.ProductTypes.Add(new("d2b816e07e99499daeba09c26495ee26", "RalvinexVision 14", null, true, new() { 2101 }));
        }
    }
}
