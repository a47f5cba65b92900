// Stand-in for Rssdp (not served): the device locator the app creates.
using Rssdp.Infrastructure;

namespace Rssdp;

public class SsdpDeviceLocator : SsdpDeviceLocatorBase
{
}
