/*
 * Groups the self, modify, move and delete links of one object. JSON fills them into private
 * fields marked JsonInclude, so callers reach them only through the accessor methods.
 * BindParentContext hands the protocol API and parent path to each link that is present, and each
 * accessor returns null when its link is missing.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Common.Links;

public class BnrSelfModifyDeleteMoveLinks<TSelf, TModify, TMove, TDelete>
	where TSelf : IBnrObject
	where TModify : IBnrObject
	where TMove : IBnrObject
	where TDelete : IBnrObject 
{
	[JsonPropertyName("self")]
	[JsonInclude]
	private BnrLink<TSelf> _selfLink;

	[JsonPropertyName("/relation/modify")]
	[JsonInclude]
	private BnrLink<TModify> _modifyLink;

	/// <summary>
	/// The move link is a BnrTemplatedLink, so GetMoveRequestPathBinder yields a PathBinder instead
	/// of a Builder.
	/// </summary>
	[JsonPropertyName("/relation/move")]
	[JsonInclude]
	private BnrTemplatedLink<TMove> _moveLink;

	[JsonPropertyName("/relation/delete")]
	[JsonInclude]
	private BnrLink<TDelete> _deleteLink;

	// ReSharper disable once UnusedMember.Global for json use
	public BnrSelfModifyDeleteMoveLinks() { }

	public void BindParentContext(BnrProtocolApi protocolApi, string parentPath) {
		_selfLink?.BindParentContext(protocolApi, parentPath);
		_modifyLink?.BindParentContext(protocolApi, parentPath);
		_moveLink?.BindParentContext(protocolApi, parentPath);
		_deleteLink?.BindParentContext(protocolApi, parentPath);
	}

	public Builder<TModify> GetModifyRequestBuilder() {
		return _modifyLink?.GetRequestBuilder();
	}

	public Builder<TSelf> GetSelfRequestBuilder() {
		return _selfLink?.GetRequestBuilder();
	}

	public PathBinder<TMove> GetMoveRequestPathBinder() {
		return _moveLink?.GetPathBinder();
	}

	public Builder<TDelete> GetDeleteRequestBuilder() {
		return _deleteLink?.GetRequestBuilder();
	}
}
