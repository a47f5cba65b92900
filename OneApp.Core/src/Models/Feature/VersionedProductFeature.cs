/*
 * Gates a feature on a product's software version by parsing the version string and comparing it
 * to a fixed minimum with Version's >= operator. The ProductInfo overload reads SoftwareVersion
 * and passes it to the string overload, ignoring productType. When the minimum was built without a
 * revision, parsing uses the no-revision routine; otherwise it uses the full one.
 */
using OneApp.Core.Models.Product;
using System;
using OneApp.Logging;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Extensions;

namespace OneApp.Core.Models.Feature
{
    public class VersionedProductFeature : IProductFeature
    {
        private static readonly ILogger _logger = LoggerFactory.CreateLogger("VersionedProductFeature");

        private readonly Version _minimumVersion;

        public VersionedProductFeature(Version minimumVersion)
        {
            _minimumVersion = minimumVersion;
        }

        public static VersionedProductFeature FromVersion(int major, int minor) =>
            new(new Version(major, minor));

        public static VersionedProductFeature FromVersion(int major, int minor, int build) =>
            new(new Version(major, minor, build));

        public static VersionedProductFeature FromVersion(int major, int minor, int build, int revision) =>
            new(new Version(major, minor, build, revision));

        /// <summary>
        /// A null productInfo yields a null version and so false.
        /// </summary>
        public bool IsEnabled(ProductInfo productInfo, ProductType productType = null) =>
            IsEnabled(productInfo?.SoftwareVersion);

        /// <summary>
        /// Returns false when the string is null or empty or fails to parse.
        /// </summary>
        public bool IsEnabled(string version) =>
            TryGetProductVersion(version, out Version productVersion) && productVersion >= _minimumVersion;

        public override string ToString() => $">= {_minimumVersion}";

        private bool TryGetProductVersion(string softwareVersion, out Version version)
        {
            if (string.IsNullOrEmpty(softwareVersion))
            {
                version = null;
                return false;
            }

            // A Version built from two or three parts has Revision -1, so a minimum of 1.6.0 sends
            // a product version such as 1.6.2 through the no-revision parser.
            if (_minimumVersion.Revision < 0)
            {
                return softwareVersion.TryParseAsVersionWithNoRevision(out version);
            }

            return softwareVersion.TryParseAsVersion(out version);
        }
    }
}
