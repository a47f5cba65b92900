// Stand-in for the OneApp cloud: what the Dratedex product jobs need of it beyond the product side
// (CloudAppProducts.cs): the product type of the Dratedex stand-in's TV (stubs/DratedexProduct --type 1813).
namespace OneAppCloud
{
    public static partial class CloudApp
    {
        static void MapDratedex(WebApplication app)
        {
            app.Services.GetRequiredService<Store>().ProductTypes.Add(new("d2b816e07e99499daeba09c26495ee26", "RalvinexVision 14", null, true, new() { 1813 }));
        }
    }
}
