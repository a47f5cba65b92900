/*
 * Browses a DLNA media server at a given URL and returns the media objects under one container.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using OneApp.Sources.Dlna.Models;

namespace OneApp.Sources.Dlna.Managers.Interfaces
{
    public interface IContentBrowser
    {
        /// <summary>
        /// An objectId of "0" is the root container in UPnP content browsing; startIndex offsets
        /// the listing.
        /// </summary>
        Task<ICollection<MediaObject>> GetTreeAsync(
            Uri url,
            string serviceType = null,
            string objectId = "0",
            int startIndex = 0,
            CancellationToken cancellationToken = default);
    }
}
