/*
 * Supplies the two phases for legacy audio products: ready for setup and hotspot connection.
 */
namespace OneApp.Application.Interfaces.ProductSetup.Phases
{
    public interface ILegacyAudioPhases
    {
        IProductSetupPhase ReadyForSetupPhase();
        IProductSetupPhase ConnectToHotspotPhase();
    }
}
