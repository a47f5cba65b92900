/*
 * Describes one product model: its names, category, cloud and image identifiers, capabilities,
 * setup behaviour and the type numbers it reports. One constructor builds a placeholder from a
 * single name, and the other fills everything from metadata and options; both create a
 * ProductSetup that holds a reference back to the new instance. Type numbers start empty and are
 * replaced later through SetTypeNumbers. Equality and hashing use the type name together with
 * those numbers, so they follow whatever numbers are current. Matching against linked products is
 * handed to a predicate supplied at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Product.Capability;

namespace OneApp.Core.Models.Product
{
    public class ProductType : Equatable<ProductType>
    {
        /// <summary>
        /// Predicate that decides from a linked-product list whether this product type applies;
        /// MatchesLinkedProducts calls it only with a non-null list.
        /// </summary>
        public delegate bool MatchOnLinkedProductsDelegate(List<LinkedProductInfo> products);

        private readonly MatchOnLinkedProductsDelegate? _matchOnLinkedProductsDelegate;

        /// <summary>
        /// Every name falls back to the given name, and ShortName does so only when shortName is
        /// null. Identifiers are Guid.Empty and no linked-product predicate is kept, while
        /// Popularity and Group keep their types' default values.
        /// </summary>
        public ProductType(string name, string? shortName = null)
        {
            TypeName = name;
            DisplayName = name;
            FamilyName = name;
            ShortName = shortName ?? name;
            BleName = name;
            TypeNumbers = [];
            IsSupported = false;
            ProductSoftware = ProductSoftware.Unknown;
            CanBeDiscovered = false;
            Capabilities = Capabilities.Unknown;
            SupportLinks = [];
            HardwareSetup = ProductHardwareSetup.Flexible;
            ProductCategory = ProductCategory.Unknown;
            CloudId = Guid.Empty;
            ImageId = Guid.Empty;
            ToneTouchProductTypeName = string.Empty;

            // Setup receives this instance and mustMatchOnProductType set to true, where the other
            // constructor defaults to false.
            Setup = new ProductSetup(
                productType: this,
                setupCategory: SetupCategory.MozartSoundSystem,
                mustMatchOnProductType: true
            );

            SoftwareFeatures = new SoftwareFeatures();
            SoftwareUpdateIndication = SoftwareUpdateIndication.Percentage;
        }

        public ProductType(
            ProductTypeMetaData info,
            ProductPopularity popularity,
            bool isSupported,
            bool canBeDiscovered,
            ProductSoftware software,
            Capabilities capabilities,
            List<ProductSupportLink> supportLinks,
            ProductHardwareSetup hardwareSetup,
            SetupCategory setupCategory,
            MatchOnLinkedProductsDelegate matchOnLinkedProductsDelegate,
            ProductCategory productCategory,
            string toneTouchProductTypeName,
            Guid cloudId,
            ProductGroup group = ProductGroup.ConnectedAudio,
            bool mustMatchOnProductType = false, // false is default for most products
            Dictionary<string, int>? typeNumberItemNumberMapping = null,
            SoftwareUpdateIndication softwareUpdateIndication = SoftwareUpdateIndication.Percentage,
            Guid? imageId = null
        )
        {
            _matchOnLinkedProductsDelegate = matchOnLinkedProductsDelegate;
            TypeName = info.TypeName;
            DisplayName = info.DisplayName;
            // Missing family and short names fall back to DisplayName, not to TypeName.
            FamilyName = info.FamilyName ?? DisplayName;
            ShortName = info.ShortName ?? DisplayName;
            Popularity = popularity;
            BleName = info.BleName;
            IsSupported = isSupported;
            ProductSoftware = software;
            CanBeDiscovered = canBeDiscovered;
            SupportLinks = supportLinks;
            HardwareSetup = hardwareSetup;
            ProductCategory = productCategory;
            Group = group;
            ToneTouchProductTypeName = toneTouchProductTypeName;
            CloudId = cloudId;
            Capabilities = capabilities;
            // Type numbers are not taken from the metadata here; they stay empty until
            // SetTypeNumbers is called, so FirstTypeNumber is null until then.
            TypeNumbers = [];
            SoftwareFeatures = new SoftwareFeatures();
            SoftwareUpdateIndication = softwareUpdateIndication;
            ImageId = imageId ?? cloudId; // If not propagated, use CloudId for backwards compatibility.

            Setup = new ProductSetup(
                productType: this,
                setupCategory: setupCategory,
                mustMatchOnProductType: mustMatchOnProductType
            );

            TypeNumberItemNumberMapping = typeNumberItemNumberMapping;
        }

        public string TypeName { get; }
        public string DisplayName { get; }
        public string FamilyName { get; }
        public string ShortName { get; }
        public string BleName { get; }
        public string ToneTouchProductTypeName { get; }
        public ProductPopularity Popularity { get; }
        public Capabilities Capabilities { get; }
        public SoftwareFeatures SoftwareFeatures { get; }
        public bool IsSupported { get; }
        public Dictionary<string, int>? TypeNumberItemNumberMapping { get; }

        /// <summary>
        /// Whether the product is headphones or a portable Bluetooth speaker.
        /// </summary>
        public bool IsPortableProduct =>
            (ProductCategory == ProductCategory.Headphones || ProductCategory == ProductCategory.PortableBluetooth);

        /// <summary>
        /// Only SetTypeNumbers and the object initializer of Unknown assign this, and each
        /// assignment swaps in a new array.
        /// </summary>
        public string[] TypeNumbers { get; private set; } // This is a mutable property that can change during runtime as items get added

        /// <summary>
        /// First known type number, or null if none is known.
        /// </summary>
        public string FirstTypeNumber => TypeNumbers.FirstOrDefault();

        public ProductSoftware ProductSoftware { get; }
        public List<ProductSupportLink> SupportLinks { get; }
        public ProductHardwareSetup HardwareSetup { get; }
        public ProductCategory ProductCategory { get; }
        public ProductGroup Group { get; }
        public ProductSetup Setup { get; private set; }
        public bool CanBeDiscovered { get; }
        public Guid CloudId { get; }
        public Guid ImageId { get; }
        public SoftwareUpdateIndication SoftwareUpdateIndication { get; }


        /// <summary>
        /// A null list leaves the current numbers untouched, while an empty list clears them. Each
        /// number is zero-padded to at least four digits, so 7 becomes "0007" and 12345 stays
        /// "12345".
        /// </summary>
        public void SetTypeNumbers(List<int>? typeNumbers)
        {
            if (typeNumbers == null)
            {
                return;
            }
            TypeNumbers = typeNumbers.Select(x => x.ToString("0000")).ToArray();
        }

        public override bool Equals(ProductType other)
        {
            // Type numbers are compared in order, so the same numbers in a different order make
            // the two types unequal.
            return Equals(other, o =>
                Equals(TypeName, o.TypeName) &&
                TypeNumbers.SequenceEqual(o.TypeNumbers)
            );
        }

        /// <summary>
        /// Uses the same two values as Equals, so the hash changes whenever SetTypeNumbers replaces
        /// the numbers.
        /// </summary>
        public override int GetHashCode()
        {
            return GetHashCode(TypeName, TypeNumbers);
        }

        public override string ToString()
        {
            return TypeName;
        }

        /// <summary>
        /// Replaces the setup built in the constructor; the earlier one is no longer referenced by
        /// this instance.
        /// </summary>
        public void OverrideSetup(ProductSetup setup)
        {
            Setup = setup;
        }

        /// <summary>
        /// Returns false when the list is null or no predicate was given, as with the name-only
        /// constructor; the predicate runs only when both are present.
        /// </summary>
        public bool MatchesLinkedProducts(List<LinkedProductInfo>? linkedProducts)
        {
            return linkedProducts is not null &&
                   _matchOnLinkedProductsDelegate is not null &&
                   _matchOnLinkedProductsDelegate(linkedProducts);
        }

        /// <summary>
        /// A single shared placeholder. Its "----" entry is a value that SetTypeNumbers'
        /// zero-padded integer formatting never produces, and it stays in place unless
        /// SetTypeNumbers is called on this instance.
        /// </summary>
        public static ProductType Unknown { get; } = new("Northwind Audio")
        {
            TypeNumbers = ["----"],
        };
    }
}
