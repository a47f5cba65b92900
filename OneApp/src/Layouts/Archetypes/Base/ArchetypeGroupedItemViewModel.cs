/*
 * Holds the display state of one row in a grouped list: a title, an optional value and subtitle,
 * an icon type, an optional guide type, and either a parameterless command or a string command
 * with the parameter to pass it. Each constructor fills one combination of these and starts the
 * row enabled. Title, commands, icon, parameter and guide type are fixed after construction.
 * Subtitle, value, notification indicator and enabled state stay settable and are stored through
 * the base class's Set helper.
 */
using CommunityToolkit.Mvvm.Input;

using OneApp.Controls.Views;
using OneApp.Core.Models.Enums;
using OneApp.PageModels.Base;

namespace OneApp.Layouts.Archetypes.Base
{
    public class ArchetypeGroupedItemViewModel : BindableViewModelBase
    {
        /// <summary>
        /// Used for rows without a command; GuideType is get-only, so this is the only constructor
        /// that gives it a value, and rows built any other way keep null there.
        /// </summary>
        public ArchetypeGroupedItemViewModel(string title, NavigationItemIconType iconType = NavigationItemIconType.None,
            ProductGuideType? guideType = null)
        {
            Title = title;
            IsEnabled = true;
            NavigationIconType = iconType;
            GuideType = guideType;
        }

        public ArchetypeGroupedItemViewModel(string title, RelayCommand command,
            NavigationItemIconType iconType = NavigationItemIconType.None)
        {
            Title = title;
            Command = command;
            IsEnabled = true;
            NavigationIconType = iconType;
        }

        public ArchetypeGroupedItemViewModel(string title, string value, RelayCommand command,
            NavigationItemIconType navigationIconType = NavigationItemIconType.None)
        {
            Title = title;
            Value = value;
            Command = command;
            IsEnabled = true;
            NavigationIconType = navigationIconType;
        }

        /// <summary>
        /// Only this constructor sets NavigationCommand and Parameter; Command stays null and
        /// NavigationIconType keeps the enum's default value.
        /// </summary>
        public ArchetypeGroupedItemViewModel(string title, string value, RelayCommand<string> command, string parameter)
        {
            Title = title;
            Value = value;
            NavigationCommand = command;
            IsEnabled = true;
            Parameter = parameter;
        }

        
        public RelayCommand Command { get; }
        public RelayCommand<string> NavigationCommand { get; }

        
        public NavigationItemIconType NavigationIconType { get; }

        public string Parameter { get; }

        private string _title;
        public string Title
        {
            get => _title;
            // The private setter keeps the title fixed once a constructor has set it.
            private set => Set(ref _title, value);
        }

        private string _subtitle;
        public string Subtitle
        {
            get => _subtitle;
            set => Set(ref _subtitle, value);
        }

        private string _value;
        public string Value
        {
            get => _value;
            set => Set(ref _value, value);
        }

        private bool _hasNotificationIndicator;
        public bool HasNotificationIndicator
        {
            get => _hasNotificationIndicator;
            set => Set(ref _hasNotificationIndicator, value);
        }

        private bool _isEnabled;
        public bool IsEnabled
        {
            get => _isEnabled;
            set => Set(ref _isEnabled, value);
        }

        public ProductGuideType? GuideType { get; }
    }
}
