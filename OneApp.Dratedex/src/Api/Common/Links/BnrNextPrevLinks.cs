/*
 * Carries the optional "next" and "prev" links and passes the protocol API and parent path to
 * whichever of them is present; either link may stay null.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Common.Links;

public class BnrNextPrevLinks<T> where T:IBnrObject {
	[JsonConstructor]
	public BnrNextPrevLinks() {
		NextLink = null;
		PrevLink = null;
	}

	[JsonPropertyName("next")]
	public BnrLink<T> NextLink { get; set; }

	[JsonPropertyName("prev")]
	public BnrLink<T> PrevLink { get; set; }

	public void BindParentContext(BnrProtocolApi protocolApi, string parentPath) {
		NextLink?.BindParentContext(protocolApi, parentPath);
		PrevLink?.BindParentContext(protocolApi, parentPath);
	}
}
