/*
 * Pairs an action button's view model with the size type used to render it. Both values are fixed
 * at construction.
 */
namespace OneApp.ViewModels.Media.ActionButton;

    public class MediaActionButtonContainerRequest
    {
        public MediaActionButtonContainerRequest(ButtonSizeTypesEnum buttonType, MediaActionButtonViewModel viewModel)
        {
            ButtonType = buttonType;
            ViewModel = viewModel;
        }

        public ButtonSizeTypesEnum ButtonType { get; }

        public MediaActionButtonViewModel ViewModel { get; }
    }
