/*
 * Summarizes a finalized customer service event. Only CustomerServiceEvent is serialized to JSON;
 * the emails and the partner id are kept for local use only.
 */
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Impersonation;

public class AccountControlFinalizationSummary
{
    public CustomerServiceEvent CustomerServiceEvent { get; set; }
    
    [JsonIgnore]
    public string CustomerEmail { get; set; }
    
    [JsonIgnore]
    public string ServiceUserEmail { get; set; }
    
    [JsonIgnore]
    public string PartnerId { get; set; }

    [JsonIgnore]
    public bool IsCompleted => !string.IsNullOrEmpty(CustomerServiceEvent.StoreId);
}
