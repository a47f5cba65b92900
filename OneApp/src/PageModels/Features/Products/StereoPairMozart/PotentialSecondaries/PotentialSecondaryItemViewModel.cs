/*
 * Wraps a product offered as a possible secondary speaker in a stereo pair, together with a
 * selection flag and a pairing state that the UI can bind to; each setter goes through Set so that
 * changes raise notifications.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.StereoPair;
using OneApp.PageModels.Base;

namespace OneApp.PageModels.Features.Products.StereoPairMozart.PotentialSecondaries
{
    public class PotentialSecondaryItemViewModel : BindableViewModelBase
    {
        private IProduct _potentialSecondarySpeaker;
        private bool _selected;
        private PotentialSecondaryState _state;

        public PotentialSecondaryItemViewModel(IProduct potentialSecondarySpeaker, PotentialSecondaryState potentialState = PotentialSecondaryState.None)
        {
            _potentialSecondarySpeaker = potentialSecondarySpeaker;
            // Assigned through the property so that Set runs; callers that pass no state get None.
            PotentialState = potentialState;
        }

        public bool Selected
        {
            get => _selected;
            set => Set(ref _selected, value);
        }

        public IProduct PotentialSecondarySpeaker
        {
            get => _potentialSecondarySpeaker;
            private set => Set(ref _potentialSecondarySpeaker, value);
        }

        public PotentialSecondaryState PotentialState
        {
            get => _state;
            set => Set(ref _state, value);
        }
    }
}
