/*
 * Wraps a service's TXT records in a string dictionary for the Bonjour text-record interface. It
 * offers a record count, lookup with a fallback value and a single log line; Dispose does nothing.
 */
using OneApp.Core.Interfaces.Networking.Bonjour;

namespace OneApp.Application.Networking.Bonjour.Zeroconf;

public class ZeroconfTextRecords : IBonjourTextRecords, IDisposable
{
    private readonly IDictionary<string, string> _txtRecords;

    /// <summary>
    /// Keeps a reference to the caller's dictionary, so later changes the caller makes to it show
    /// through here.
    /// </summary>
    public ZeroconfTextRecords(IDictionary<string, string> txtRecords)
    {
        _txtRecords = txtRecords;
    }
    
    public ZeroconfTextRecords(IEnumerable<KeyValuePair<string, string>> txtRecords)
    {
        // Copies the pairs into a new dictionary; duplicate keys make ToDictionary throw
        // ArgumentException.
        _txtRecords = txtRecords.ToDictionary(p => p.Key, p => p.Value);
    }

    public int Count => _txtRecords.Count;

    // No contents to dispose
    public void Dispose()
    {
    }

    /// <summary>
    /// For records a=1 and b=2 this gives "a=1,b=2".
    /// </summary>
    public string GetAllForLog() => string.Join(",", _txtRecords.Select(kv => kv.Key + "=" + kv.Value));
    public string? GetOrDefault(string txtRecord, string? defaultValue = null) 
        => _txtRecords.TryGetValue(txtRecord, out var value) ? value : defaultValue;
}
