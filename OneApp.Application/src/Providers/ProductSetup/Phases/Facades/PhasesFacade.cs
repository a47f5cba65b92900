/*
 * Groups the six phase facades behind one object, and callers pick the facade for a product family
 * through its properties. It builds no phases itself.
 */
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.ProductSetup.Phases;

namespace OneApp.Application.Providers.ProductSetup.Phases.Facades;

public class PhasesFacade : IPhasesFacade
{
    /// <summary>
    /// Stores each injected facade as given, with no null checks. The properties are get-only, so
    /// the set of facades is fixed once construction finishes.
    /// </summary>
    public PhasesFacade(
        ICommonPhases commonPhases,
        IConnectedAudioPhases connectedAudioPhases,
        IPortableAudioPhases portableAudioPhases,
        ILegacyAudioPhases legacyAudioPhases,
        IShapeAudioPhases shapeAudioPhases,
        IStagedAudioPhases stagedAudioPhases)
    {
        CommonPhases = commonPhases;
        ConnectedAudioPhases = connectedAudioPhases;
        PortableAudioPhases = portableAudioPhases;
        LegacyAudioPhases = legacyAudioPhases;
        ShapeAudioPhases = shapeAudioPhases;
        StagedAudioPhases = stagedAudioPhases;
    }

    public ICommonPhases CommonPhases { get; }
    public IConnectedAudioPhases ConnectedAudioPhases { get; }
    public IPortableAudioPhases PortableAudioPhases { get; }
    public ILegacyAudioPhases LegacyAudioPhases { get; }
    public IShapeAudioPhases ShapeAudioPhases { get; }
    public IStagedAudioPhases StagedAudioPhases { get; }
}
