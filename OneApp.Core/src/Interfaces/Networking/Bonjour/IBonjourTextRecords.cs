using System;

namespace OneApp.Core.Interfaces.Networking.Bonjour
{
    /// <summary>
    /// Read access to a service's TXT records; dispose it once the reads are done.
    /// </summary>
    public interface IBonjourTextRecords : IDisposable
    {
        /// <summary>
        /// Number of TXT records held, which may be zero.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Returns the item in the Bonjour TXT records. If the key cannot be found, the specified default value is returned.
        /// </summary>
        string GetOrDefault(string txtRecord, string defaultValue = null);

        /// <summary>
        /// Returns all TXT records as a printable string
        /// </summary>
        string GetAllForLog();
    }
}
