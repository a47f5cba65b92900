/*
 * Takes the physical and IP address from a ProductInfo at construction.
 */
namespace OneApp.Core.Models.Product;

public class WakeOnLanInfo(ProductInfo productInfo)
{
    public string PhysicalAddress { get; set; } = productInfo.PhysicalAddress;
    public string IpAddress { get; set; } = productInfo.IpAddress;
}
