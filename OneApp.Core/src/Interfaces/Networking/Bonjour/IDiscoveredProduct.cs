using OneApp.Core.Models.Product;

namespace OneApp.Core.Interfaces.Networking.Bonjour
{
    /// <summary>
    /// A product found on the network, merging its identity with the details it published.
    /// </summary>
    public interface IDiscoveredProduct : IProductIdentity, IFoundProduct
    {
        /// <summary> Product Type Number </summary>
        string TypeNumber { get; }

        /// <summary> Type of product, from the list of known types </summary>
        ProductType ProductType { get; set; }

        /// <summary> The ProductType in string form (e.g. "JalnoRo A9") </summary>
        string ProductTypeString { get; }

        /// <summary> Item Number (stored in 32-character hex form) </summary>
        string ItemNumber { get; }

        /// <summary> e.g. "1.12.010_2_14" </summary>
        string SoftwareVersion { get; }

        /// <summary> For Moraghs and higher products, this will be 80. </summary>
        int? HttpPort { get; }

        /// <summary>
        /// Null when the product published no CoAP port.
        /// </summary>
        int? CoapPort { get; }

        /// <summary>
        /// Host name the product published, used to reach it on the network.
        /// </summary>
        string Hostname { get; }

        /// <summary>
        /// Settable, unlike the published fields around it.
        /// </summary>
        public string JabberId { get; set; }

        /// <summary>
        /// Builds a ProductInfo from these discovered details and the given device info.
        /// </summary>
        ProductInfo CreateProductInfo(GenericDeviceInfo tempDeviceInfo);

        /// <summary>
        /// Tells whether this discovery refers to the same product as the given ProductInfo.
        /// </summary>
        bool Matches(ProductInfo productInfo);

        /// <summary>
        /// Tells whether two discoveries refer to the same product.
        /// </summary>
        bool Matches(IDiscoveredProduct product);

        /// <summary>
        /// Detailed text form of the product, for logs.
        /// </summary>
        string ToLongString();
    }
}
