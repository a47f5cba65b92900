/*
 * Identifies a product on the network by service name, physical and IP address, and log name.
 */
namespace OneApp.Core.Interfaces;

public interface IProductIdentity
{
    string ServiceName { get; }
    string PhysicalAddress { get; }
    string IpAddress { get; }
    string LogName { get; }
}
