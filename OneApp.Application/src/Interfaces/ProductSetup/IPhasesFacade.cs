/*
 * Gathers six setup phase providers, a common one and one per audio kind, behind a single object.
 */
using OneApp.Application.Interfaces.ProductSetup.Phases;

namespace OneApp.Application.Interfaces.ProductSetup;

public interface IPhasesFacade
{
    ICommonPhases CommonPhases { get; }
    IConnectedAudioPhases ConnectedAudioPhases { get; }
    ILegacyAudioPhases LegacyAudioPhases { get; }
    IPortableAudioPhases PortableAudioPhases { get; }
    IShapeAudioPhases ShapeAudioPhases { get; }
    IStagedAudioPhases StagedAudioPhases { get; }
}
