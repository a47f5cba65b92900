/*
 * Remote source view model that also carries a settable list of remote lists.
 */
using OneApp.Core.Models.Playback;

namespace OneApp.ViewModels.Remote
{
    public class DratedexRemoteSourceViewModel : RemoteSourceViewModel
    {
        public List<RemoteLists> RemoteList { get; set; } = [];
    }
}
