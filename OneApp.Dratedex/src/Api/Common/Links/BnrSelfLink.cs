/*
 * Wraps the "self" link of an object. Path and GetRequestBuilder return null when no self link is
 * set, and the string constructor builds the link from a given path instead of from JSON.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Common.Links;

public class BnrSelfLink<T> where T:IBnrObject {

	[JsonConstructor]
	public BnrSelfLink() {}

	public BnrSelfLink(string path) {
		SelfLink = new BnrLink<T>(path);
	}

	[JsonPropertyName("self")]
	public BnrLink<T> SelfLink { get; set; }

	public string Path => SelfLink?.Path;

	public Builder<T> GetRequestBuilder() {
		return SelfLink?.GetRequestBuilder();
	}

	public void BindParentContext(BnrProtocolApi protocolApi, string parentPath) {
		SelfLink?.BindParentContext(protocolApi, parentPath);
	}
}
