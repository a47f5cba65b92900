/*
 * A DLNA media server with display details, identifiers, a content browser and a reachability
 * state. An event is raised when that state changes, and the server is disposable.
 */
using System;
using System.Threading.Tasks;
using OneApp.Sources.Dlna.Managers.Interfaces;

namespace OneApp.Sources.Dlna.Models.Interfaces
{
    public interface IDlnaServer : IDlnaServerModel , IDisposable
    {
        event EventHandler ReachabilityChanged;

        string Id { get;  }

        string Udn { get; }

        bool IsReachable { get; }

        IContentBrowser ContentBrowser { get;  }

        Uri ContentUri { get; }

        Task<bool> IsReachableAsync();
    }
}
