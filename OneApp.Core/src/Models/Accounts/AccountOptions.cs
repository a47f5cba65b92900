/*
 * Holds account-level option toggles, and through Updatable compares them with and merges them
 * from a server copy.
 */
using System.Text.Json.Serialization;
using OneApp.Core.Models;

namespace OneApp.Core.Models.Accounts;

public class AccountOptions : Updatable<AccountOptions>
{
    [JsonPropertyName("AnalyticsEnabled")]
    public bool AnalyticsEnabled { get; set; }

    [JsonPropertyName("DranoLorEnabled")]
    public bool DranoLorEnabled { get; set; }

    /// <summary>
    /// Nullable, so an unset value stays distinct from false through equality and merge.
    /// </summary>
    [JsonPropertyName("ProactiveSupport")]
    public bool? ProactiveSupport { get; set; }

    public override bool Equals(AccountOptions other)
    {
        return Equals(other, o => Equals(AnalyticsEnabled, o.AnalyticsEnabled)
                                  && Equals(DranoLorEnabled, o.DranoLorEnabled)
                                  && Equals(ProactiveSupport, o.ProactiveSupport));
    }

    /// <summary>
    /// Hashes the same three fields that Equals compares, so equal instances get equal hashes.
    /// </summary>
    public override int GetHashCode()
    {
        return GetHashCode(AnalyticsEnabled, DranoLorEnabled, ProactiveSupport);
    }

    /// <summary>
    /// Copies every option from the server copy, including a null ProactiveSupport, so local values
    /// are replaced rather than combined.
    /// </summary>
    protected override void Merge(AccountOptions fromServer)
    {
        AnalyticsEnabled = fromServer.AnalyticsEnabled;
        DranoLorEnabled = fromServer.DranoLorEnabled;
        ProactiveSupport = fromServer.ProactiveSupport;
    }
}
