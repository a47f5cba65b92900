/*
 * Bindable item for one modular setup step. Title, asset name and type are fixed at construction,
 * while SetupDone can change and is written through Set.
 */
namespace OneApp.Core.Models.ProductSetup.Modular
{
    public class ModularSetupItem : ViewModelBase
    {
        private bool _setupDone;

        public ModularSetupItem(string title, string assetName, ModularSetupType type, bool setupDone = false)
        {
            Title = title;
            // Assigned through the property, so the initial value goes through Set in the same way
            // as later changes.
            SetupDone = setupDone;
            Type = type;
            AssetName = assetName;
        }

        public string Title { get; }

        public bool SetupDone
        {
            get => _setupDone;
            set => Set(ref _setupDone, value);
        }

        public ModularSetupType Type { get; }

        public string AssetName { get; }
    }
}
