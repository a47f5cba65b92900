/*
 * Pairs a version with a URI string. The constructor sets both, and both remain publicly settable
 * afterwards.
 */
using System;

namespace OneApp.Core.Models.Product.Software
{
    public class AccessoriesSoftwareUpdateInfo
    {
        public AccessoriesSoftwareUpdateInfo(Version version, string uri)
        {
            Version = version;
            Uri = uri;
        }

        public Version Version { get; set; }
        public string Uri { get; set; }
    }
}
