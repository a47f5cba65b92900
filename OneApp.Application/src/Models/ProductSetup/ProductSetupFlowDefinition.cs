/*
 * Defines an ordered setup flow as a chain of phase types, each mapped to the phase object that
 * runs it. The constructor fills the phase-object map with the common phases. A derived class then
 * builds the successor map with CreatePhaseRelations and assigns it to PhaseFlowMapping, which
 * also sets InitialPhase. GetPhase and NextPhase are plain lookups into these two maps, and
 * Entities walks the chain from InitialPhase until FinishedPhase. Until PhaseFlowMapping is
 * assigned, NextPhase and Entities throw NullReferenceException.
 */
using System;
using System.Collections.Generic;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Application.Interfaces.ProductSetup.Phases;
using OneApp.Core.Interfaces.Setup;
using OneApp.Core.Models.ProductSetup;

namespace OneApp.Application.Models.ProductSetup
{
    public abstract class ProductSetupFlowDefinition
    {
        protected ProductSetupFlowDefinition(IPhasesFacade phasesFacade)
        {
            ComponentsFacade = phasesFacade;
            ConnectedAudioPhases = phasesFacade.ConnectedAudioPhases;
            PortableAudioPhases = phasesFacade.PortableAudioPhases;
            LegacyAudioPhases = phasesFacade.LegacyAudioPhases;
            ShapeAudioPhases = phasesFacade.ShapeAudioPhases;
            CommonPhases = phasesFacade.CommonPhases;
            StagedAudioPhases = phasesFacade.StagedAudioPhases;
            // Runs before any derived constructor body, so a derived class can add or overwrite
            // entries in PhaseToComponentMapping afterwards.
            CreateStandardPhasesMapping();
        }

        /// <summary>
        /// Lazy, so every enumeration walks the current maps again from InitialPhase.
        /// </summary>
        public IEnumerable<ISetupEntityDescriptor> Entities => ChildPhases();

        public string Name => GetType().Name;

        /// <summary>
        /// First step of product setup
        /// </summary>
        public ProductSetupPhaseTypes InitialPhase { get; private set; }

        /// <summary>
        /// Flow list, mapping phases by order
        /// </summary>
        protected Dictionary<ProductSetupPhaseTypes, ProductSetupPhaseTypes> PhaseFlowMapping { get; set; }

        /// <summary>
        /// Phase type to logic component mapping
        /// </summary>
        protected Dictionary<ProductSetupPhaseTypes, IProductSetupPhase> PhaseToComponentMapping { get; private set; }

        protected IConnectedAudioPhases ConnectedAudioPhases { get; }

        protected IPortableAudioPhases PortableAudioPhases { get; }

        protected ILegacyAudioPhases LegacyAudioPhases { get; }

        protected IShapeAudioPhases ShapeAudioPhases { get; }

        protected ICommonPhases CommonPhases { get; }

        protected IStagedAudioPhases StagedAudioPhases { get; }

        protected IPhasesFacade ComponentsFacade { get; }

        /// <summary>
        /// Load the phases logic component, for executing it.
        /// </summary>
        /// <param name="phase">product setup phase type</param>
        /// <returns></returns>
        public IProductSetupPhase GetPhase(ProductSetupPhaseTypes phase)
        {
            // The indexer throws KeyNotFoundException for a phase type with no phase object.
            return PhaseToComponentMapping[phase];
        }

        /// <summary>
        /// Given a phase, find the next phase in the given flow
        /// </summary>
        /// <param name="phase">current phase type</param>
        /// <returns>next phase type</returns>
        public ProductSetupPhaseTypes NextPhase(ProductSetupPhaseTypes phase)
        {
            // Throws KeyNotFoundException for a phase that is not part of the flow. FinishedPhase
            // maps to itself, so asking for its successor never fails.
            return PhaseFlowMapping[phase];
        }

        /// <summary>
        /// Builds the successor map for the given order and records the first phase as InitialPhase
        /// as a side effect; an empty array throws IndexOutOfRangeException. Example: (A, B, C)
        /// gives A→B, B→C and C→FinishedPhase, plus the error and abort phases →FinishedPhase. A
        /// standard phase listed before the end is remapped to its listed successor. For a phase
        /// listed twice, the later mapping wins unless its last occurrence is the final entry. So
        /// (A, B, A) gives A→B and B→A, a loop.
        /// </summary>
        protected Dictionary<ProductSetupPhaseTypes,ProductSetupPhaseTypes> CreatePhaseRelations(params ProductSetupPhaseTypes[] phases)
        {
            InitialPhase = phases[0];

            // Terminal phases lead straight to FinishedPhase; entries here can still be
            // overwritten by the loop below.
            var result = new Dictionary<ProductSetupPhaseTypes, ProductSetupPhaseTypes>
            {
                [ProductSetupPhaseTypes.ErrorPhase] = ProductSetupPhaseTypes.FinishedPhase,
                [ProductSetupPhaseTypes.LegacyErrorPhase] = ProductSetupPhaseTypes.FinishedPhase,
                [ProductSetupPhaseTypes.AbortPhase] = ProductSetupPhaseTypes.FinishedPhase,
                [ProductSetupPhaseTypes.ErrorNotEnoughStorageSpacePhase] = ProductSetupPhaseTypes.FinishedPhase,
                [ProductSetupPhaseTypes.ErrorNotPairingPhase] = ProductSetupPhaseTypes.FinishedPhase,
                [ProductSetupPhaseTypes.ErrorRingMoveAndConnectPhase] = ProductSetupPhaseTypes.FinishedPhase,
                [ProductSetupPhaseTypes.ErrorDifferentStereoSidesConnectedPhase] = ProductSetupPhaseTypes.FinishedPhase,
                [ProductSetupPhaseTypes.FinishedPhase] = ProductSetupPhaseTypes.FinishedPhase
            };

            for (var i = 0; i < phases.Length; i++)
            {
                var phase = phases[i];
                if (i < phases.Length-1)
                {
                    result[phase] = phases[i+1];
                }
                else // For last phase in setup
                {
                    // The last phase has no successor in the list: unless it is one of the
                    // standard phases already mapped above, the flow is finished after it.
                    if (!result.ContainsKey(phase))
                    {
                        result[phase] = ProductSetupPhaseTypes.FinishedPhase;
                    }
                }
            }

            return result;
        }

        private void CreateStandardPhasesMapping()
        {
            Unfinished.Maintenance.TODO("XYZ - Retry phase, is disconnecting products, which I would assume would mess up any retrying not re-connecting?");
            // LegacyErrorPhase uses the same kind of error phase as ErrorPhase.
            // ErrorNotEnoughStorageSpacePhase and ErrorRingMoveAndConnectPhase have successors in
            // CreatePhaseRelations but no phase object here, so GetPhase on them throws unless one
            // is added later.
            PhaseToComponentMapping = new Dictionary<ProductSetupPhaseTypes, IProductSetupPhase>
            {
                [ProductSetupPhaseTypes.InitializePhase] = CommonPhases.SetupInitializePhase(),
                [ProductSetupPhaseTypes.AbortPhase] = CommonPhases.AbortPhase(),
                [ProductSetupPhaseTypes.ErrorPhase] = CommonPhases.ErrorPhase(),
                [ProductSetupPhaseTypes.LegacyErrorPhase] = CommonPhases.ErrorPhase(),
                [ProductSetupPhaseTypes.ErrorDifferentStereoSidesConnectedPhase] = CommonPhases.EmptyPhase(),
                [ProductSetupPhaseTypes.ErrorNotPairingPhase] = CommonPhases.EmptyPhase(),
                [ProductSetupPhaseTypes.FinishedPhase] = CommonPhases.EmptyPhase()
            };
        }

        /// <summary>
        /// Yields the phase object for each type from InitialPhase up to, but excluding,
        /// FinishedPhase. Example: A→B→FinishedPhase yields the objects for A and B. A loop in the
        /// flow makes the enumeration endless.
        /// </summary>
        private IEnumerable<ISetupEntityDescriptor> ChildPhases()
        {
            var phaseType = InitialPhase;
            while (phaseType != ProductSetupPhaseTypes.FinishedPhase)
            {
                var phase = PhaseToComponentMapping[phaseType];
                // The successor is looked up before yielding, so a missing flow entry throws
                // before the current phase is returned.
                phaseType = NextPhase(phaseType);
                yield return phase;
            }
        }
    }
}
