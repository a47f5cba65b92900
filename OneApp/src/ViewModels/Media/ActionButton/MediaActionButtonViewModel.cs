/*
 * A media action button with an image, an optional label and a dark or light style. A tap goes
 * through UserInteractedCommand to the virtual UserInteracted. UserInteracted forwards
 * CommandParameter to OuterCommand, which the owner assigns, and subclasses override it to add
 * behaviour before forwarding.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Core.Models;
using OneApp.Core.Models.Images;
using OneApp.SharedPlatforms.Capabilities.SourceCapabilities;
using OneApp.Utilities.Extensions;

namespace OneApp.ViewModels.Media.ActionButton;

    public class MediaActionButtonViewModel : ControlViewModelBase
    {
        private ImageType _buttonImageType;

        public MediaActionButtonViewModel(ImageType buttonImageType, string text = null, bool isDarkButtonStyle = false)
        {
            IsDarkButtonStyle = isDarkButtonStyle;
            LabelVM = new LabelViewModel(true);
            LabelVM.Text = text;
            _buttonImageType = buttonImageType;
            UserInteractedCommand = new RelayCommand(UserInteracted);
        }

        public bool IsDarkButtonStyle { get; }

        public LabelViewModel LabelVM { get; }

        public RelayCommand UserInteractedCommand { get; }

        /// <summary>
        /// Bindable so subclasses or owners can swap the icon after construction.
        /// </summary>
        public ImageType ButtonImageType
        {
            get => _buttonImageType;
            set => Set(ref _buttonImageType, value);
        }

        public ICommand OuterCommand { get; set; }

        public object CommandParameter { get; set; }

        protected virtual void UserInteracted()
        {
            // Nothing happens when no OuterCommand has been assigned.
            OuterCommand?.TryExecute(CommandParameter);
        }
    }
