/*
 * Adds sliding state, a multiroom flag and start and end sliding commands to the base slider. The
 * default range is 0 to 6, starting at 0.
 */
using System.Windows.Input;
using OneApp.Controls.ViewModels.Sliders;

namespace OneApp.ViewModels.Player
{
    public class PlayerVolumeSliderViewModel : BaseSliderViewModel
    {
        private bool _isSliding;
        private bool _isMultiroom;

        public PlayerVolumeSliderViewModel(int minValue = 0, int maxValue = 6, int value = 0) : base(string.Empty, minValue, maxValue, value)
        {
        }

        public bool IsMultiroom
        {
            get => _isMultiroom;
            set => Set(ref _isMultiroom, value);
        }

        public ICommand StartSlidingCommand { get; set; }
        public ICommand EndSlidingCommand { get; set; }

        public bool IsSliding
        {
            get => _isSliding;
            set
            {
                // Set returns true only when the value changes. So each change to true runs the
                // start command once, and each change to false runs the end command once, if the
                // command exists and CanExecute allows it.
                if (Set(ref _isSliding, value))
                {
                    if (value)
                    {
                        if (StartSlidingCommand?.CanExecute(null) == true)
                        {
                            StartSlidingCommand.Execute(null);
                        }
                    }
                    else
                    {
                        if (EndSlidingCommand?.CanExecute(null) == true)
                        {
                            EndSlidingCommand.Execute(null);
                        }
                    }
                }
            }
        }
    }
}
