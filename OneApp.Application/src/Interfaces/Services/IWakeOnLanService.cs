/*
 * Sends a Wake-on-LAN magic packet to a MAC and IP address and reports success as a bool.
 */
namespace OneApp.Application.Interfaces.Services;
public interface IWakeOnLanService
{
    Task<bool> SendMagicPacketAsync(string mac, string ip, int burstLength = 6, int burstCount = 3);
}
