/*
 * Holds one configurable remote-control entry for binding, with data fields matching the remote
 * source view models. Only CanBeReordered raises change notifications.
 */
using OneApp.Core.Models;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Action;

namespace OneApp.ViewModels.Remote
{
    public class RemoteControlConfigureItemViewModel : ViewModelBase
    {
        private bool _canBeReordered;

        /// <summary>
        /// Leaves Subtitle null, because Subtitle has no setter and is assigned only by the
        /// three-argument constructor.
        /// </summary>
        public RemoteControlConfigureItemViewModel() { }
        
        public RemoteControlConfigureItemViewModel(string id, string title, string subtitle)
        {
            Id = id;
            Title = title;
            Subtitle = subtitle;
        }
        public List<ActionInfo> ActionList { get; set; }
        public string Id { get; set; }
        public string NextId { get; set; }
        public string ParentId { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Get-only, so the subtitle is fixed once the object is constructed.
        /// </summary>
        public string Subtitle { get; }
        public bool SupportsReorder { get; set; }
        public string ContentUri { get; set; }
        public bool Enabled { get; set; }
        public bool Available { get; set; }
        public string Category { get; set; }
        public List<RemoteLists> RemoteList { get; set; }
        public bool CanBeReordered
        {
            get => _canBeReordered;
            set
            {
                Set(ref _canBeReordered, value);
                // The explicit raise runs after Set whatever Set did, so every assignment sends a
                // CanBeReordered notification.
                RaisePropertyChanged(nameof(CanBeReordered));
            }
        }
    }
}
