namespace OneApp.Core.Models.Product.ListeningPosition;

/// <summary>
/// Latency profiles a product can be set to. Performance is the default.
/// </summary>
public enum LatencyProfile
{
	Performance,
	Quality,
	Low,
	LowLatency,
	Mixed,
	Normal
}
