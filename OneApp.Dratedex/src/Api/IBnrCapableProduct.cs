namespace OneApp.Dratedex.Api;

/// <summary>
/// Marks products that expose the protocol entry point.
/// </summary>
public interface IBnrCapableProduct {
	BnrProtocolApi BnrProtocolApi { get; }
}
