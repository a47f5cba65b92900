/*
 * Holds an object's self and modify links under the "self" and "/relation/modify" JSON keys. It
 * binds the protocol API and parent path into each link that is present, and returns each link's
 * request builder, or null when that link is missing.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Common.Links;

public class BnrSelfModifyLinks<TS, TM> where TS 
	: IBnrObject where TM : IBnrObject {
	// ReSharper disable UnusedAutoPropertyAccessor.Global -> used for json
	[JsonPropertyName("self")]
	public BnrLink<TS> _selfLink { get; set; }

	[JsonPropertyName("/relation/modify")]
	public BnrLink<TM> _modifyLink { get; set; }

	public void BindParentContext(BnrProtocolApi protocolApi, string parentPath) {
		_selfLink?.BindParentContext(protocolApi, parentPath);
		_modifyLink?.BindParentContext(protocolApi, parentPath);
	}

	public Builder<TM> GetModifyRequestBuilder() {
		return _modifyLink?.GetRequestBuilder();
	}

	public Builder<TS> GetSelfRequestBuilder() {
		return _selfLink?.GetRequestBuilder();
	}

	// ReSharper disable once UnusedMember.Global for json use
	public BnrSelfModifyLinks() { }
}
