using OneApp.Core.Models.Product.Configurations;

namespace OneApp.Core.Models.Product.Capability
{
    /// <summary>
    /// Characteristics of Hotspot feature when setting up a product
    /// </summary>
    public struct HotspotCapabilities
    { 
        /// <summary>
        /// Should an option to setup hotspot be offered
        /// </summary>
        public bool AllowHotspotSetup { get; set; }
        
        /// <summary>
        /// Custom names of service to use in UI
        /// </summary>
        public string[] HotspotNames { get; set; }
    }
}
