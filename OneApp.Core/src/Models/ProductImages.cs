/*
 * Settable data carriers: metadata for one product image, and a product's primary and secondary
 * asset choice.
 */
namespace OneApp.Core.Models
{
    using OneApp.Core.Models.Products;

    public class ProductImage
    {
        public string? AssetPackageName { get; set; }

        /// <summary>
        /// Non-nullable but uninitialized, so null until assigned.
        /// </summary>
        public string ImageSize { get; set; }

        public string? ColorId { get; set; }

        public string CdnUrl { get; set; }

        public string? FileName { get; set; }

        public string? Etag { get; set; }

        public string? Type { get; set; }
    }

    public class ProductImages
    {
        public string PrimaryAsset { get; set; }

        public string SecondaryAsset { get; set; }

        public bool UseShapeImage { get; set; }

        /// <summary>
        /// Member-wise copy; the members are strings and a bool, so the copy shares nothing mutable
        /// with the source.
        /// </summary>
        public ProductImages Clone()
        {
            return new ProductImages()
            {
                PrimaryAsset = PrimaryAsset,
                SecondaryAsset = SecondaryAsset,
                UseShapeImage = UseShapeImage
            };
        }
    }
}
