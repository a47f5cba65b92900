using System;
using System.Collections.Generic;
using PellaRel.Core.Interfaces.Http;
using PellaRel.Core.Interfaces.Services;
using PellaRel.Sources.Dlna.Managers.Interfaces;
using PellaRel.Sources.Dlna.Models;
using PellaRel.Sources.Dlna.Models.Interfaces;
using PellaRel.Utilities.Extensions;

namespace PellaRel.Sources.Dlna.Managers
{
    /// <summary>
    /// Keeps one server object per UDN so repeated discovery of the same device reuses its
    /// connection.
    /// </summary>
    public class DlnaServerFactory : IDlnaServerFactory
    {
        private readonly IHttpRequestExecutor _httpRequestExecutor;
        private readonly INetworkService _networkService;

        private readonly Dictionary<string, IDlnaServer> _servers = new Dictionary<string, IDlnaServer>();

        public DlnaServerFactory(IHttpRequestExecutor httpRequestExecutor, INetworkService networkService)
        {
            _httpRequestExecutor = httpRequestExecutor;
            // Sets shared settings on the injected executor, which affects every other user of the
            // same instance.
            _httpRequestExecutor.Timeout = TimeSpan.FromSeconds(3);
            _httpRequestExecutor.PrefersWifi = true;
            _networkService = networkService;
        }

        public IDlnaServer Create(DlnaServer serverModel)
        {
            // Only a newly created server starts its reachability worker; an existing entry is
            // returned unchanged.
            return _servers.GetOrCreate(serverModel.Udn, udn =>
            {
                var server = new ConcreteDlnaServer(serverModel, _networkService, _httpRequestExecutor);
                server.StartReachabilityBackgroundWorker();
                return server;
            });
        }

        public void RemoveAndDispose(IDlnaServer dlnaServer)
        {
            // Removes by UDN, so a different instance with the same UDN is removed and disposed
            // too; unknown UDNs leave the server undisposed.
            var found = _servers.Remove(dlnaServer.Udn);

            if (found)
                dlnaServer.Dispose();
        }
    }
}
