/*
 * Has the same fields as AudioSceneDebugInd plus a long Timestamp; the code fixes no unit or epoch
 * for that value.
 */
using OneApp.Syrotec.Ble.Protocol;

namespace OneApp.Syrotec.Models.ML;

public class MlDeviceData
{
    public audioScenet AudioScene { get; set; }
    public float CalmPassive { get; set; }
    public float CalmActive { get; set; }
    public float BoringNoisy { get; set; }
    public float ChaoticNoisy { get; set; }
    public float Entropy { get; set; }
    public uint HMM { get; set; }
    public long Timestamp { get; set; }
}
