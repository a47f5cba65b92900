/*
 * Extends the remote source view model with plain settable data about its actions, availability,
 * content and position relative to other sources, without validation.
 */
using OneApp.Core.Models.Product.Action;

namespace OneApp.ViewModels.Remote
{
    public class MozartRemoteSourceViewModel : RemoteSourceViewModel
    {
        public List<ActionInfo> ActionList { get; set; }
        public bool Available { get; set; }
        public string ContentUri { get; set; }
        public string NextId { get; set; }
        public string ParentId { get; set; }
        public bool SupportsReorder { get; set; }
    }
}
