/*
 * A named transmission given Baldwin-to-host messages through HandleResponse.
 */
namespace OneApp.Syrotec.Ble.Protocol;

internal interface IBaldwinTransmission
{
    string Name { get; }
    bool HandleResponse(baldwinToHostMsg message);
}
