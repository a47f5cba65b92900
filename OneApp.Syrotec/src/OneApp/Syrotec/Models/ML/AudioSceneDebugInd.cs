/*
 * Carries one audio scene value with four float scores, an entropy float and an unsigned HMM
 * value, all mutable and without defaults.
 */
using OneApp.Syrotec.Ble.Protocol;

namespace OneApp.Syrotec.Models.ML;

public class AudioSceneDebugInd
{
    public audioScenet AudioScene { get; set; }
    public float CalmPassive { get; set; }
    public float CalmActive { get; set; }
    public float BoringNoisy { get; set; }
    public float ChaoticNoisy { get; set; }
    public float Entropy { get; set; }
    public uint HMM { get; set; }
}
