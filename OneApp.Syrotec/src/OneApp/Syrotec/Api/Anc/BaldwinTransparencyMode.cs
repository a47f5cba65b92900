/*
 * Two-state transparency setting; Off is zero and so the default.
 */
namespace OneApp.Syrotec.Api.Anc;

public enum BaldwinTransparencyMode
{
    Off,
    On
}
