/*
 * Holds a product's multiroom grouping state for an action cell, with an animation flag that is
 * raised only around state changes and a volume percentage that can be set with or without a
 * change hook.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Multiroom;
using OneApp.Core.Models.Product;

namespace OneApp.ViewModels.Multiroom
{
    public class MultiroomActionCellViewModel : ProductHeroActionCellBaseViewModel
    {
        private bool _shouldAnimate;
        private double _volumePercentage;
        /// <summary>
        /// Defaults to Ungrouped, so passing Ungrouped to the constructor skips the animation
        /// toggle in the State setter.
        /// </summary>
        private MultiroomState _state = MultiroomState.Ungrouped;

        public MultiroomActionCellViewModel(ProductInfo productInfo, MultiroomState initialState = MultiroomState.Ungrouped)
            : base(productInfo)
        {
            State = initialState;
            ImageType = ProductImageType.MultiroomIcon;
        }

        public virtual MultiroomState State
        {
            get => _state;
            set
            {
                // ShouldAnimate is true only while Set stores the new value, so handlers of the
                // State change read true; it then drops back to false. Reassigning the current
                // state does nothing.
                if (value != _state)
                {
                    ShouldAnimate = true;
                    Set(ref _state, value);
                    ShouldAnimate = false;
                }
            }
        }

        public virtual bool ShouldAnimate
        {
            get => _shouldAnimate;
            set => Set(ref _shouldAnimate, value);
        }

        public double VolumePercentage
        {
            get => _volumePercentage;
            set
            {
                // The hook runs only when Set reports that the value actually changed.
                if (Set(ref _volumePercentage, value))
                {
                    OnVolumePercentageChanged();
                }
            }
        }

        public virtual void OnVolumePercentageChanged()
        {
        }

        /// <summary>
        /// Writes the field and notifies bindings directly, so OnVolumePercentageChanged never
        /// runs, even for a new value.
        /// </summary>
        public void SetVolume(double value)
        {
            _volumePercentage = value;
            RaisePropertyChanged(nameof(VolumePercentage));
        }
    }
}
