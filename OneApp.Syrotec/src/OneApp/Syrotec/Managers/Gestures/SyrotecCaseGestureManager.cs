/*
 * Exposes the gesture mappings of a Syrotec case through IProductGestureConfigManager. Reads go
 * straight to the case's GestureApi with no caching. GetButtonMappingsAsync returns the API list
 * as it is. GetGestureMappingsAsync reshapes the same list into a lookup keyed by component,
 * context and gesture, storing mappings for the case under CaseButton. Queries for the actions a
 * gesture supports are passed to the API with their arguments unchanged.
 */
using OneApp.Core.Models.Product.Gesture;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Managers.Case;
using OneApp.Core.Interfaces.Product;
using GestureType = OneApp.Core.Models.Product.Gesture.GestureType;

namespace OneApp.Syrotec.Managers.Gestures
{
    /// <summary>
    /// Case-side gesture configuration; only the read operations are implemented, and each returns
    /// an empty result when the product is not an Syrotec case.
    /// </summary>
    public class SyrotecCaseGestureManager : ProductCaseManagerBase, IProductGestureConfigManager
    {
        /// <summary>
        /// Shared by all instances; Convert uses it to report mappings dropped as duplicates.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(SyrotecCaseGestureManager));

        /// <summary>
        /// Null when the case product is not a SyrotecCaseBleProduct; the implemented reads check
        /// this before touching GestureApi.
        /// </summary>
        private SyrotecCaseBleProduct? ProductCase => RalvinexCaseBleProduct as SyrotecCaseBleProduct;

        public Task<List<GestureAction>> GetAvailableActionsAsync(CancellationToken token = default)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The list comes back as the API sent it, so case mappings keep the Case component here,
        /// unlike the keyed lookup built by GetGestureMappingsAsync.
        /// </summary>
        public async Task<List<GestureMapping>> GetButtonMappingsAsync(CancellationToken token = default)
        {
            if (ProductCase is null)
                return new List<GestureMapping>();

            // The cancellation token is not passed to this call, so cancelling the caller does not
            // abort the request.
            var response = await ProductCase.GestureApi.GetMappingsAsync();
            return response;
        }

        /// <summary>
        /// Each call issues a fresh request, and duplicate keys are settled by Convert.
        /// </summary>
        public async Task<Dictionary<(GestureComponent Component, GestureContext Context, GestureType Gesture), GestureAction>> GetGestureMappingsAsync(
            CancellationToken token = default)
        {
            if (ProductCase is null)
                return new Dictionary<(GestureComponent component, GestureContext context, GestureType gesture), GestureAction>();

            // As in GetButtonMappingsAsync, the token is not forwarded.
            var response = await ProductCase.GestureApi.GetMappingsAsync();
            return Convert(response);
        }

        public Task<bool> SetButtonMappingAsync(GestureMapping mapping, CancellationToken token = default)
        {
            throw new NotImplementedException();
        }

        public Task<GestureAction> GetSliderActionAsync(CancellationToken token = default)
        {
            throw new NotImplementedException();
        }

        public Task<bool> SetSliderActionAsync(GestureAction? action, CancellationToken token = default)
        {
            throw new NotImplementedException();
        }

        public Task<bool> ResetMappingsAsync(CancellationToken token = default)
        {
            throw new NotImplementedException();
        }

        public Task<bool> IsTouchDiskGestureDisabledAsync(SideEnum side, CancellationToken token = default)
        {
            throw new NotImplementedException();
        }

        public Task<bool> SetTouchDiskStateAsync(SideEnum side, bool enabled, CancellationToken token = default)
        {
            throw new NotImplementedException();
        }

        public Task<bool> IsForcePressDisabledAsync(SideEnum side, CancellationToken token = default)
        {
            throw new NotImplementedException();
        }

        public Task<bool> SetForcePressStateAsync(
            SideEnum? side,
            bool enabled,
            CancellationToken token = default)
        {
            throw new NotImplementedException();
        }

        public Task<NearTapDetectionSetting> GetNearTapDetectionStateAsync(CancellationToken token = default)
        {
            throw new NotImplementedException();
        }

        public Task<bool> SetNearTapDetectionStateAsync(NearTapDetectionSetting setting, CancellationToken token = default)
        {
            throw new NotImplementedException();
        }

        public async Task<List<GestureAction>> GetSupportedActionForGestureAsync(
            GestureComponent component,
            GestureContext context,
            GestureType gesture,
            CancellationToken token = default)
        {
            if (ProductCase is null)
                return new List<GestureAction>();

            // Unlike the mapping reads, this call forwards the token. The component is passed as
            // given and is not converted to CaseButton.
            return await ProductCase.GestureApi.GetSupportedActionsForGestureAsync(component, context, gesture, token);
        }

        /// <summary>
        /// Flattens mappings into a lookup keyed by component, context and gesture; on duplicate
        /// keys the first mapping wins and later ones are logged and dropped.
        /// </summary>
        private Dictionary<(GestureComponent component, GestureContext context, GestureType gesture), GestureAction> Convert(
            List<GestureMapping> gestureMappings)
        {
            var mappings = new Dictionary<(GestureComponent component, GestureContext context, GestureType gesture), GestureAction>();

            // Converting Case to CaseButton can create duplicates. For example, a Case mapping and
            // a CaseButton mapping with the same context and gesture both key to (CaseButton,
            // context, gesture). Whichever comes first in the list is kept, and the other is
            // logged and skipped.
            foreach (var gestureMapping in gestureMappings)
                if (!mappings.TryAdd((ConvertToCaseButton(gestureMapping.Component), gestureMapping.Context, gestureMapping.Gesture),
                        gestureMapping.Action))
                    _logger.Error("Could not parse gesture mapping {mapping}");

            // An empty input list gives an empty dictionary.
            return mappings;
        }

        private GestureComponent ConvertToCaseButton(GestureComponent component)
        {
            // Mappings reported for the case are stored under CaseButton, so lookups must use
            // CaseButton rather than Case.
            if (component == GestureComponent.Case) return GestureComponent.CaseButton;
            // Every other component is kept unchanged.
            return component;
        }
    }
}
