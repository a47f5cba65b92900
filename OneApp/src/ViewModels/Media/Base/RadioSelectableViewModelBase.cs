/*
 * Base for selectable radio list items. The name and information are fixed at construction, and
 * the selected and deactivated flags are bindable. The two flags are set independently of each
 * other.
 */
namespace OneApp.ViewModels.Media.Base;

    public class RadioSelectableViewModelBase : Core.Models.ViewModelBase
    {
        private bool _isSelected;
        private bool _isDeactivated;

        public RadioSelectableViewModelBase(string name, string information)
        {
            Information = information;
            Name = name;
        }

        public string Name { get; }

        public string Information { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set => Set(ref _isSelected, value);
        }

        public bool IsDeactivated
        {
            get => _isDeactivated;
            set => Set(ref _isDeactivated, value);
        }
    }
