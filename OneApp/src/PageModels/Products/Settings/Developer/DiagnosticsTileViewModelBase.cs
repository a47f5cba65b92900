/*
 * Base for diagnostics tiles holding a title, a value, an optional state and an optional tap
 * command, each stored through Set. Derived tiles react to value changes by overriding
 * OnValueChanged.
 */
using OneApp.Core.Models;
using System.Windows.Input;

namespace OneApp.PageModels.Products.Settings.Developer
{
    public abstract class DiagnosticsTileViewModelBase : ControlViewModelBase
    {
        private string _title = string.Empty;
        private object? _value;
        private DiagnosticTileStateEnum? _state;
        private ICommand? _tapCommand;

        protected DiagnosticsTileViewModelBase()
        {
        }

        public string Title
        {
            get => _title;
            set => Set(ref _title, value);
        }

        /// <summary>
        /// Hides the base Value with an object-typed property. OnValueChanged runs only when Set
        /// returns true, so assigning an equal value triggers nothing.
        /// </summary>
        public new object? Value
        {
            get => _value;
            set
            {
                if (Set(ref _value, value))
                {
                    OnValueChanged();
                }
            }
        }

        public DiagnosticTileStateEnum? State
        {
            get => _state;
            set => Set(ref _state, value);
        }

        public ICommand? TapCommand
        {
            get => _tapCommand;
            set => Set(ref _tapCommand, value);
        }

        protected virtual void OnValueChanged()
        {
        }
    }
}
