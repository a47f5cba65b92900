/*
 * Modular setup steps, valued Vision 0 through StandCalibration 7.
 */
namespace OneApp.Core.Models.ProductSetup.Modular;
public enum ModularSetupType
{
    Vision,
    PairRemote,
    ConnectExtSpeakers,
    CalibrateStand,
    BeOnTV,
    ExternalSpeakers,
    Remote,
    StandCalibration
}
