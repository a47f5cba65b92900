using System.Windows.Input;
using OneApp.Core.Models;
using OneApp.Utilities.Extensions;

namespace OneApp.Controls.ViewModels.Buttons.Containers
{
    /// <summary>
    /// Holds up to four fixed buttons plus a step indicator; every Use or Add method switches the
    /// container on, and no method here switches it off again.
    /// </summary>
    public class BaseButtonContainerViewModel : ViewModelBase
    {
        private bool _useContainer;
        private int _currentStep;
        private int _maxSteps;

        /// <summary>
        /// Add or modify the configuration of a top aligned button intended as the primary action in slide content
        /// </summary>
        /// <param name="text">Button label - if set to empty string this configuration will be hidden</param>
        /// <param name="command">Command bound to the button, it will be executed when a tap is received</param>
        /// <param name="isEnabled">Indicates whether the button is enabled or disabled</param>
        public BaseButtonContainerViewModel UseHeroButton(string text, ICommand command, bool? isEnabled = null)
        {
            // Setting UseContainer only runs UseContainerCommand when the value really changes, so
            // repeated Use calls fire it once.
            UseContainer = true;
            Hero.Text = text;
            Hero.Command = command;
            // Without isEnabled, command must be non-null or CanExecute throws; the Command setter
            // has already synced IsEnabled, and this line overwrites that result.
            Hero.IsEnabled = isEnabled ?? command.CanExecute(Hero.CommandParameter);
            return this;
        }

        /// <summary>
        /// Command triggered when UseContainer was changed
        /// </summary>
        public ICommand UseContainerCommand { get; set; }

        /// <summary>
        /// Remove the configuration of a top aligned button from the footer slide content
        /// </summary>
        public void RemoveHeroButton()
        {
            // Empty text hides the button through ButtonBaseViewModel.IsVisible; the container
            // stays shown.
            Hero.Text = string.Empty;
            Hero.Command = null;
            // Reset to enabled so a later Use call without isEnabled starts from the default
            // state.
            Hero.IsEnabled = true;
        }

        /// <summary>
        /// Add or modify the configuration of a right aligned button intended as the primary action in footer slide
        /// </summary>
        /// <param name="text">Button label - if set to empty string this configuration will be hidden</param>
        /// <param name="command">Command bound to the button, it will be executed when a tap is received</param>
        /// <param name="isEnabled">Indicates whether the button is enabled or disabled</param>
        public BaseButtonContainerViewModel UsePrimaryButton(string text, ICommand command, bool? isEnabled = null)
        {
            UseContainer = true;
            Primary.Text = text;
            Primary.Command = command;
            Primary.IsEnabled = isEnabled ?? command.CanExecute(Primary.CommandParameter);
            return this;
        }

        /// <summary>
        /// Remove the configuration of a right aligned intended as the primary action in footer slide
        /// </summary>
        public void RemovePrimaryButton()
        {
            Primary.Text = string.Empty;
            Primary.Command = null;
            Primary.IsEnabled = true;
        }

        /// <summary>
        /// Add or modify the configuration of a left aligned button intended as the secondary action in footer slide
        /// </summary>
        /// <param name="text">Button label - if set to empty string this configuration will be hidden</param>
        /// <param name="command">Command bound to the button, it will be executed when a tap is received</param>
        /// <param name="isEnabled">Indicates whether the button is enabled or disabled</param>
        public BaseButtonContainerViewModel UseSecondaryButton(string text, ICommand command, bool? isEnabled = null)
        {
            UseContainer = true;
            Secondary.Text = text;
            Secondary.Command = command;
            Secondary.IsEnabled = isEnabled ?? command.CanExecute(Secondary.CommandParameter);
            return this;
        }

        /// <summary>
        /// Remove the configuration of a left aligned button intended as the secondary action in footer slide
        /// </summary>
        public void RemoveSecondaryButton()
        {
            Secondary.Text = string.Empty;
            Secondary.Command = null;
            Secondary.IsEnabled = true;
        }

        /// <summary>
        /// Add or modify the configuration of a center aligned button intended as a destructive action in footer slide
        /// </summary>
        /// <param name="text">Button label - if set to empty string this configuration will be hidden</param>
        /// <param name="command">Command bound to the button, it will be executed when a tap is received</param>
        /// <param name="isEnabled">Indicates whether the button is enabled or disabled</param>
        public BaseButtonContainerViewModel UseDestructiveButton(string text, ICommand command, bool? isEnabled = null)
        {
            UseContainer = true;
            Destructive.Text = text;
            Destructive.Command = command;
            Destructive.IsEnabled = isEnabled ?? command.CanExecute(Destructive.CommandParameter);
            return this;
        }

        /// <summary>
        /// Remove the configuration of a center aligned button intended as destructive action in footer slide
        /// </summary>
        public void RemoveDestructiveButton()
        {
            Destructive.Text = string.Empty;
            Destructive.Command = null;
            Destructive.IsEnabled = true;
        }

        /// <summary>
        /// The view model of the hero button, aligned to the top of the button container
        /// </summary>
        public ButtonViewModel Hero { get; } = new ButtonViewModel();

        /// <summary>
        /// The view model of the primary button, aligned to the right of the button container
        /// </summary>
        public ButtonViewModel Primary { get; } = new ButtonViewModel();

        /// <summary>
        /// The view model of the secondary button, aligned to the left of the button container
        /// </summary>
        public ButtonViewModel Secondary { get; } = new ButtonViewModel();

        /// <summary>
        /// The view model of the destructive button, aligned in the center of the button container
        /// </summary>
        public ButtonViewModel Destructive { get; } = new ButtonViewModel();

        /// <summary>
        /// maxSteps 0 hides the indicator per ProgressIndicatorMaxSteps; currentStep is stored as
        /// given without range checks.
        /// </summary>
        public void AddProgressIndicator(int maxSteps, int currentStep)
        {
            UseContainer = true;
            ProgressIndicatorMaxSteps = maxSteps;
            ProgressIndicatorCurrentStep = currentStep;
        }

        /// <summary>
        /// Set if this button container is supposed to be shown or not
        /// </summary>
        public bool UseContainer
        {
            get => _useContainer;
            set
            {
                if (Set(ref _useContainer, value))
                {
                    // TryExecute is an extension from OneApp.Utilities; the null-conditional skips
                    // it when no command is attached.
                    UseContainerCommand?.TryExecute();
                }
            }
        }

        /// <summary>
        /// Max steps for the ProgressIndicator, if it is set to 0 no indicator shall be shown.
        /// </summary>
        public int ProgressIndicatorMaxSteps
        {
            get => _maxSteps;
            set => Set(ref _maxSteps, value);
        }

        /// <summary>
        /// Current step for the ProgressIndicator.
        /// </summary>
        public int ProgressIndicatorCurrentStep
        {
            get => _currentStep;
            set => Set(ref _currentStep, value);
        }
    }
}
