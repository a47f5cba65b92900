/*
 * Base data for a remote source entry. Only CanBeReordered raises change notifications, so
 * bindings see later changes to the other properties only if they refresh.
 */
using OneApp.Core.Models;

namespace OneApp.ViewModels.Remote
{
    public class RemoteSourceViewModel : ViewModelBase
    {
        private bool _canBeReordered;
        public string Id { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string Category { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// Nullable, so an entry may have no index.
        /// </summary>
        public int? Index { get; set; }
        public bool CanBeReordered
        {
            get => _canBeReordered;
            set
            {
                Set(ref _canBeReordered, value);
                RaisePropertyChanged(nameof(CanBeReordered));
            }
        }
    }
}
