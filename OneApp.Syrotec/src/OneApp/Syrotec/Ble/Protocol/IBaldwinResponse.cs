/*
 * Exposes the command status carried by Baldwin response messages.
 */
namespace OneApp.Syrotec.Ble.Protocol;

public interface IBaldwinResponse
{
    cmdStatust Status { get; }
}
