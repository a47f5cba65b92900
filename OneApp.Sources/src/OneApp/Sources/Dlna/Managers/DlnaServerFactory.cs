/*
 * Hands out server objects keyed by their UDN. Create passes the UDN to GetOrCreate with a lambda
 * that builds a ConcreteDlnaServer and starts its reachability worker before returning it.
 * RemoveAndDispose disposes a server only when its UDN was still in the dictionary, so a second
 * removal of the same server does nothing.
 */
using System;
using System.Collections.Generic;
using OneApp.Core.Interfaces.Http;
using OneApp.Core.Interfaces.Services;
using OneApp.Sources.Dlna.Managers.Interfaces;
using OneApp.Sources.Dlna.Models;
using OneApp.Sources.Dlna.Models.Interfaces;
using OneApp.Utilities.Extensions;

namespace OneApp.Sources.Dlna.Managers
{
    public class DlnaServerFactory : IDlnaServerFactory
    {
        private readonly IHttpRequestExecutor _httpRequestExecutor;
        private readonly INetworkService _networkService;

        /// <summary>
        /// An entry stays until RemoveAndDispose removes it under the server's Udn.
        /// </summary>
        private readonly Dictionary<string, IDlnaServer> _servers = new Dictionary<string, IDlnaServer>();

        public DlnaServerFactory(IHttpRequestExecutor httpRequestExecutor, INetworkService networkService)
        {
            _httpRequestExecutor = httpRequestExecutor;
            // The single request executor is configured here and passed to every server this
            // factory builds, so all of them share the 3 second timeout and the Wi-Fi preference.
            _httpRequestExecutor.Timeout = TimeSpan.FromSeconds(3);
            _httpRequestExecutor.PrefersWifi = true;
            _networkService = networkService;
        }

        public IDlnaServer Create(DlnaServer serverModel)
        {
            return _servers.GetOrCreate(serverModel.Udn, udn =>
            {
                var server = new ConcreteDlnaServer(serverModel, _networkService, _httpRequestExecutor);
                server.StartReachabilityBackgroundWorker();
                return server;
            });
        }

        public void RemoveAndDispose(IDlnaServer dlnaServer)
        {
            var found = _servers.Remove(dlnaServer.Udn);

            if (found)
                dlnaServer.Dispose();
        }
    }
}
