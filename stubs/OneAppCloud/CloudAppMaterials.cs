// Stand-in for the OneApp cloud: product colours. The materials (finish and colour) of each item number of
// the coloured product types, the material of a product by its serial number, and each coloured type's asset
// package as the app fetches it: the image list (productmetadata/imagepackages, kept in Store.ImagePackages)
// and the packages themselves, zips made on request under /cdn/assetpackages: the generic one holds
// Metadata.json (the package's colour ids with their hex codes and cloud colour numbers) and the product's
// images, each colour's one its images; an image is a square of the colour (WebP, 100 px at mdpi). Hex codes
// are written without "#", as the picker reads them.
// The colour the app picks for a product is kept on the account's device (colorMap, PUT devices/{serial}).
using System.IO.Compression;
using System.Text.Json;
using System.Text.Json.Nodes;
using SkiaSharp;

namespace OneAppCloud
{
    /// <summary>An item number of a product type with its material and colour (the app's MaterialInformationDto); ColorLabel is the asset package's colour id.</summary>
    public record Material(string Product, int MaterialCode, string MaterialDescription, int Color, string ColorDescription, string ColorLabel, string ColorHex);

    public partial class Store
    {
        /// <summary>The coloured product types' materials by type number; an account's product is of its item number's.</summary>
        public Dictionary<int, List<Material>> Materials { get; } = new()
        {
            [1800] = new()
            {
                new(CloudApp.DefaultItemNumber, 1, "Aluminium", 1, "Natural aluminium", "natural", "C9C9C4"),
                new("1200299", 1, "Aluminium", 2, "Black anthracite", "black", "2B2B2B"),
                new("1200300", 2, "Brass", 3, "Gold tone", "gold", "B8995A"),
            },
            [1810] = new()
            {
                new(CloudApp.DefaultItemNumber, 3, "Fabric", 4, "White", "white", "E8E6E1"),
                new("1200310", 3, "Fabric", 5, "Dark grey", "darkgrey", "4A4A4A"),
                new("1200311", 3, "Fabric", 6, "Moss green", "mossgreen", "5B6B4A"),
            },
        };
    }

    public static partial class CloudApp
    {
        /// <summary>Android's screen densities the app names an image size by, with their scale.</summary>
        static readonly Dictionary<string, float> Densities = new() { ["mdpi"] = 1, ["hdpi"] = 1.5f, ["xhdpi"] = 2, ["xxhdpi"] = 3, ["xxxhdpi"] = 4 };

        const string GenericPackage = "setup_generic";

        static void MapMaterials(WebApplication app, RouteGroupBuilder api)
        {
            var db = app.Services.GetRequiredService<Store>();
            // A coloured type's asset package is named by its type name.
            for (int i = 0; i < db.ProductTypes.Count; i++)
            {
                if (db.ProductTypes[i].AssetPackageName == null && db.ProductTypes[i].TypeNumbers.FirstOrDefault(db.Materials.ContainsKey) is > 0 and var number)
                {
                    db.ProductTypes[i] = db.ProductTypes[i] with { AssetPackageName = FindKind(number.ToString()).TypeName };
                }
            }
            // The image list names the packages at the address the stand-in listens on.
            app.Lifetime.ApplicationStarted.Register(() =>
            {
                string cdn = app.Urls.First().TrimEnd('/') + "/cdn/assetpackages";
                foreach (var type in db.ProductTypes.Where(t => t.AssetPackageName != null && MaterialsOf(db, t) != null))
                {
                    var colors = MaterialsOf(db, type).Select(m => m.ColorLabel).Distinct();
                    db.ImagePackages[type.AssetPackageName] = Densities.Keys.SelectMany(size => colors.Prepend(null).Select(color => new JsonObject
                    {
                        ["assetPackageName"] = type.AssetPackageName,
                        ["imageSize"] = size,
                        ["colorId"] = color,
                        ["type"] = color == null ? GenericPackage : "color",
                        ["fileName"] = $"{color ?? GenericPackage}-{size}.zip",
                        ["cdnUrl"] = $"{cdn}/{type.AssetPackageName}/{color ?? GenericPackage}/{size}.zip",
                    })).ToList();
                }
            });

            api.MapGet("productmetadata/producttypes/{typeNumber:int}/materials", (Store db, int typeNumber) =>
                db.Materials.TryGetValue(typeNumber, out var materials)
                    ? Json(new { ProductTypeNumber = typeNumber, ProductMaterials = materials.Select(MaterialDto) })
                    : Error(StatusCodes.Status404NotFound, "Error_ProductTypeNotFound"));

            // With the headers x-productId (the type's cloud id) and x-serialNumber the path's numbers are placeholders:
            // the product's own item number is the one on the device list.
            api.MapGet("productmetadata/producttypes/{typeNumber}/materials/{itemNumber}", (HttpContext http, Store db, string typeNumber, string itemNumber) =>
            {
                string serial = http.Request.Headers["x-serialNumber"];
                if (!string.IsNullOrEmpty(serial))
                {
                    JsonObject device;
                    lock (db.Accounts)
                    {
                        device = db.Accounts.Select(a => a.Devices.GetValueOrDefault(serial)).FirstOrDefault(d => d != null);
                    }
                    typeNumber = FindKind(http.Request.Headers["x-productId"].ToString())?.TypeNumbers[0].ToString();
                    itemNumber = device?["itemNumber"]?.ToString();
                }
                return int.TryParse(typeNumber, out var type) && db.Materials.TryGetValue(type, out var materials) && materials.FirstOrDefault(m => m.Product == itemNumber) is { } material
                    ? Json(MaterialDto(material))
                    : Error(StatusCodes.Status404NotFound, "Error_MaterialNotFound");
            });

            app.MapGet("/cdn/assetpackages/{name}/{package}/{size}.zip", (Store db, string name, string package, string size) =>
            {
                var type = db.ProductTypes.FirstOrDefault(t => string.Equals(t.AssetPackageName, name, StringComparison.OrdinalIgnoreCase));
                var materials = type == null ? null : MaterialsOf(db, type);
                var color = materials?.FirstOrDefault(m => package == GenericPackage || m.ColorLabel == package);
                if (color == null || !Densities.TryGetValue(size, out var scale))
                {
                    return Error(StatusCodes.Status404NotFound, "Error_AssetPackageNotFound");
                }
                var zip = new MemoryStream();
                using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, leaveOpen: true))
                {
                    if (package == GenericPackage)
                    {
                        var colors = materials.DistinctBy(m => m.ColorLabel).ToList();
                        AddEntry(archive, "Metadata.json", JsonSerializer.SerializeToUtf8Bytes(new Dictionary<string, object>
                        {
                            ["packages"] = colors.Select(m => m.ColorLabel),
                            ["colorMapping"] = colors.ToDictionary(m => m.ColorLabel, m => m.ColorHex),
                            ["colorID"] = colors.ToDictionary(m => m.ColorLabel, m => m.Color.ToString()),
                        }));
                    }
                    // The generic images show the type's first colour.
                    foreach (var image in new[] { "avatar", "lowquality", "highquality" })
                    {
                        AddEntry(archive, image + ".webp", Square(color.ColorHex, (int)(100 * scale)));
                    }
                }
                return Results.File(zip.ToArray(), "application/zip");
            });
        }

        /// <summary>A product type's materials (of its first type number that has any), or null.</summary>
        static List<Material> MaterialsOf(Store db, ProductType type) => type.TypeNumbers.Where(db.Materials.ContainsKey).Select(n => db.Materials[n]).FirstOrDefault();

        static object MaterialDto(Material m) => new
        {
            Material = m.MaterialCode,
            m.MaterialDescription,
            m.Product,
            m.Color,
            m.ColorDescription,
            m.ColorLabel,
            m.ColorHex,
        };

        static void AddEntry(ZipArchive archive, string name, byte[] content)
        {
            using var entry = archive.CreateEntry(name).Open();
            entry.Write(content);
        }

        static byte[] Square(string hex, int size)
        {
            using var bitmap = new SKBitmap(size, size);
            bitmap.Erase(SKColor.Parse(hex));
            using var data = bitmap.Encode(SKEncodedImageFormat.Webp, 90);
            return data.ToArray();
        }
    }
}
