/*
 * Prepares the speaker-position DSP filter choice. It skips the step when it does not apply or
 * when a choice already exists; otherwise it loads the product's DSP filters and exposes them as
 * selectable speaker positions. The checks run in order: capability, position parameter, stored
 * session selection, then the filter list itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Syrotec.Managers.Session;
using OneApp.Application.Models.ProductSetup;
using OneApp.Application.Models.ProductSetup.SpeakerPosition;
using OneApp.Core.Interfaces.Loading;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Utilities.Extensions;

namespace OneApp.Application.Providers.ProductSetup.Tasks.Sound
{
    public class GetSoundDspFiltersTask : SetupTask<List<SpeakerPositionDSPFilterItemViewModel>>
    {
        private readonly ISessionManager _sessionManager;

        public GetSoundDspFiltersTask(ISessionManager sessionManabger, IAppLoader appLoader)
            : base(appLoader)
        {
            _sessionManager = sessionManabger.ThrowIfParameterIsNull(nameof(sessionManabger));
        }

        protected override async Task OnExecuteAsync(SetupParameters parameters, SetupExecutionContext executionContext, CancellationToken cancellationToken = default)
        {
            if (!parameters.Product.ProductType.Capabilities.SetupCapabilities.SupportsBnrSpeakerPositionSetup)
            {
                executionContext.SkipCurrentPhase = true;
                return;
            }

            var positionParameter = this.GetParameter<PositionParameter>(executionContext);
            if (positionParameter?.DspFilterType != null)
            {
                // A filter type already carried in the position parameter skips only this
                // component, leaving the rest of the phase to run.
                executionContext.SkipCurrentComponent = true;
                return;
            }

            // If we already have a selected type, we skip this phase
            if (_sessionManager.GetSelectedSoundDspFilterType(parameters.Product.ProductType) != Core.Models.Enums.SoundDspFilterType.None)
            {
                executionContext.SkipCurrentPhase = true;
                // The stored selection is removed as it is consumed, so a later run of this task
                // no longer skips on it.
                _sessionManager.RemoveSoundDspFilterType(parameters.Product.ProductType);
                return;
            }

            var filters = await parameters.Product.Sound.GetDspFiltersAsync();
            var productType = parameters.Product.ProductType;
            // A null or empty filter list leaves nothing to choose from, so the phase is skipped.
            if (filters == null || filters.Count <= 0)
            {
                executionContext.SkipCurrentPhase = true;
                return;
            }

            // Each filter becomes a view model carrying its type, the product type and whether it
            // is active; the resulting list replaces parameters.SpeakerPositions.
            var positions = filters.Select(x => new SpeakerPositionDSPFilterItemViewModel(x.Type, productType, x.Active)).ToList();
            parameters.SpeakerPositions = positions.Cast<ISpeakerPosition>().ToList();
        }
    }
}
