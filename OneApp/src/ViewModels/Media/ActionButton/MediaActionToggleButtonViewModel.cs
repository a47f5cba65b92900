/*
 * A button that switches between two images depending on IsToggled. UpdateImageType keeps
 * ButtonImageType in line with the toggle state whenever the state or either image changes. A tap
 * flips the state, when user toggling is allowed, before the base class forwards the tap.
 */
using OneApp.Core.Models.Images;

namespace OneApp.ViewModels.Media.ActionButton;

    public class MediaActionToggleButtonViewModel : MediaActionButtonViewModel
    {
        private ImageType _toggledButtonImageType;
        private ImageType _untoggledButtonImageType;
        private bool _isToggled;

        /// <summary>
        /// The base class first receives the untoggled image. UpdateImageType then replaces it, so
        /// a button built with isToggled true starts with the toggled image.
        /// </summary>
        public MediaActionToggleButtonViewModel(ImageType untoggledButtonImageType, ImageType toggledButtonImageType, string text = null, bool isDarkButtonStyle = false, bool isToggled = false, bool changeBackgroundWhenToggled = false, bool allowUserInteractionToggling = true)
            : base(untoggledButtonImageType, text, isDarkButtonStyle)
        {
            _isToggled = isToggled;
            _untoggledButtonImageType = untoggledButtonImageType;
            _toggledButtonImageType = toggledButtonImageType;
            ChangeBackgroundWhenToggled = changeBackgroundWhenToggled;
            AllowUserInteractionToggling = allowUserInteractionToggling;
            UpdateImageType();
        }

        public bool ChangeBackgroundWhenToggled { get; }

        public bool AllowUserInteractionToggling { get; }

        public bool IsToggled
        {
            get => _isToggled;
            set
            {
                // The image is refreshed after every assignment, not only when the value changes.
                Set(ref _isToggled, value);
                UpdateImageType();
            }
        }

        public void UpdateButtonImageTypes(ImageType untoggledButtonImageType, ImageType toggledButtonImageType)
        {
            // Both images are replaced, and the one for the current state is applied immediately.
            _untoggledButtonImageType = untoggledButtonImageType;
            _toggledButtonImageType = toggledButtonImageType;

            UpdateImageType();
        }

        protected override void UserInteracted()
        {
            // The state is flipped before the tap is forwarded, so OuterCommand sees the new
            // IsToggled value. With toggling disabled the tap is only forwarded and the owner
            // decides the state.
            if (AllowUserInteractionToggling)
            {
                IsToggled = !IsToggled;
            }

            base.UserInteracted();
        }

        private void UpdateImageType()
        {
            ButtonImageType = IsToggled ? _toggledButtonImageType : _untoggledButtonImageType;
        }
    }
