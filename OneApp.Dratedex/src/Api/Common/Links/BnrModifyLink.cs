/*
 * Holds the link found under the "/relation/modify" JSON key and forwards request building and
 * parent-context binding to it. Both calls do nothing, or return null, when the link is absent.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Common.Links;

public class BnrModifyLink<T> where T:IBnrObject {
	[JsonPropertyName("/relation/modify")]
	public BnrLink<T> ModifyLink { get; init; }

	public BnrModifyLink() {
	}

	public BnrModifyLink(BnrLink<T> modifyLink) {
		ModifyLink = modifyLink;
	}

	public Builder<T> GetRequestBuilder() {
		return ModifyLink?.GetRequestBuilder();
	}

    public void BindParentContext(BnrProtocolApi protocolApi, string parentPath) {
		ModifyLink?.BindParentContext(protocolApi, parentPath);
    }
}
