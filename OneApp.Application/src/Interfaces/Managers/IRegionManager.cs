/*
 * Sets a product's region, optionally using a given time zone string.
 */
using OneApp.Core.Interfaces;

namespace OneApp.Application.Interfaces.Managers;

public interface IRegionManager
{
    Task SetRegionAsync(IProduct product, string? timeZone = null);
}
