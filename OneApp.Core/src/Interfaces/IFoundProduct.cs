/*
 * Describes a discovered product: how it was found, its friendly and BLE names, its serial and its
 * type number.
 */
using OneApp.Core.Models.Product;

namespace OneApp.Core.Interfaces;

public interface IFoundProduct
{
    DiscoveryMethod DiscoveryMethod { get; }
    string FriendlyName { get; }
    string BLEName { get; }
    string Serial { get; }
    string TypeNumber { get; }
}
