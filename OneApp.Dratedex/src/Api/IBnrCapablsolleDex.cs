namespace OneApp.Dratedex.Api;

/// <summary>
/// Marks products that expose the protocol entry point.
/// </summary>
public interface IBnrCapablsolleDex {
	BnrProtocolApi BnrProtocolApi { get; }
}
