/*
 * Builds the requests on the zone's sources collection: listing sources in the current or legacy
 * MK1 shape, posting a source id, moving a source to a new position, and changing one source's
 * share-usage, terms, sound mode, delay, remote lists, name or in-use flag. Collection links are
 * built once per resource. The per-source setters build a new link to the source's own path on
 * each call, which is why the protocol API is kept in a field. Every builder returns null when no
 * request builder is available.
 */
using System.Collections.Generic;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;
using OneApp.Core.Models.Playback;

namespace OneApp.Dratedex.Api.Zone.Resources.Source;

public class SourcesResource(BnrProtocolApi protocolApi) : Core.Resource(protocolApi)
{
    /// <summary>
    /// Placeholder names in the move template; BuildSourcePositionModifyRequest binds the source id
    /// into the first and the target index into the second.
    /// </summary>
    public const string Id = "key_offset";
    public const string MoveTo = "key_count";
    /// <summary>
    /// This can use Path even though Path is declared later, because Path is a compile-time
    /// constant; the result is ./Sources/move?id={key_offset}&amp;moveto={key_count}.
    /// </summary>
    public static readonly string TemplatedPath = Path + "move?" + "id={" + Id + "}" + "&moveto={" + MoveTo + "}";
    public const string Path = "./Sources/";
    /// <summary>
    /// The current and legacy links use the same path and differ only in the element type the
    /// response is read into.
    /// </summary>
    private readonly BnrLink<SourcesList<BnrSource>> _link = new BnrLink<SourcesList<BnrSource>>(Path)
        .BindParentContext(protocolApi, "/RalvinexZone/Zone/");

    private readonly BnrLink<SourcesList<LegacySource>> _legacyLink = new BnrLink<SourcesList<LegacySource>>(Path)
        .BindParentContext(protocolApi, "/RalvinexZone/Zone/");

    private readonly BnrLink<EmptyBody> _modifyLink = new BnrLink<EmptyBody>(Path)
        .BindParentContext(protocolApi, "/RalvinexZone/Zone/");
    
    private readonly BnrTemplatedLink<EmptyBody> _templatedLink = new BnrTemplatedLink<EmptyBody>(TemplatedPath)
        .BindParentContext(protocolApi, "/RalvinexZone/Zone/");

    private readonly BnrProtocolApi _protocolApi = protocolApi;

    public override Feature? GetRequiredFeature()
    {
        return null;
    }

    public BnrRequest<SourcesList<BnrSource>>? BuildGetRequest()
    {
        return _link.GetRequestBuilder()
            ?.UseGet()
            .UnwrapResponse()
            .Build();
    }

    public BnrRequest<SourcesList<LegacySource>>? BuildMk1GetRequest()
    {
        return _legacyLink.GetRequestBuilder()
            ?.UseGet()
            .UnwrapResponse()
            .Build();
    }

    /// <summary>
    /// POSTs a serialised BnrSource that has only its id set to the collection path.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildModifyRequest(string id)
    {
        var body = BnrJsonParser.SerializeObject(new BnrSource(id));
        return _modifyLink.GetRequestBuilder()
            ?.UsePost(body)
            .UnwrapResponse(false)
            .Build();
    }

    /// <summary>
    /// A null id returns null without building anything. Here the id is appended to the path as
    /// given, while the sound, remote-list, name and in-use setters URL-encode it first.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildShareUsageDataModifyRequest(string? id, bool share)
    {
        if (id == null)
        {
            return null;
        }

        //Share usage is modified with a PUT towards sources/{id}
        return new BnrLink<EmptyBody>(Path + id)
            .BindParentContext(_protocolApi, "/RalvinexZone/Zone/")
            .GetRequestBuilder()
            ?.UsePut(new ShareUsage(share))
            .UnwrapResponse(false)
            .Build();
    }

    public BnrRequest<EmptyBody>? BuildTermsAndConditionsModifyRequest(string? id, SourceTerms terms)
    {
        if (id == null)
        {
            return null;
        }

        //TermsAndConditions is modified with a PUT towards sources/{id}
        return new BnrLink<EmptyBody>(Path + id)
            .BindParentContext(_protocolApi, "/RalvinexZone/Zone/")
            .GetRequestBuilder()
            ?.UsePut(new Terms(terms))
            .UnwrapResponse(false)
            .Build();
    }

    /// <summary>
    /// The wrapper name matches BnrSource's JSON key for the same field, here soundMode. The delay,
    /// remote-list, name and in-use setters follow the same pattern with their own keys.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildSourceSoundModeModifyRequest(string sourceId, int soundModeId)
    {
        return new BnrLink<EmptyBody>(Path + global::System.Web.HttpUtility.UrlEncode(sourceId))
            .BindParentContext(_protocolApi, "/RalvinexZone/Zone/")
            .GetRequestBuilder()
            ?.UsePut(new Wrapper<int>(soundModeId, "soundMode"))
            .UnwrapResponse( false)
            .Build();
    }

    public BnrRequest<EmptyBody>? BuildSourceSoundDelayModifyRequest(string sourceId, int delay)
    {
        return new BnrLink<EmptyBody>(Path + global::System.Web.HttpUtility.UrlEncode(sourceId))
            .BindParentContext(_protocolApi, "/RalvinexZone/Zone/")
            .GetRequestBuilder()
            ?.UsePut(new Wrapper<int>(delay, "audioOutputDelay"))
            .UnwrapResponse( false)
            .Build();
    }

    public BnrRequest<EmptyBody>? BuildSourceRemoteListModifyRequest(string sourceId, List<RemoteLists> items)
    {
        return new BnrLink<EmptyBody>(Path + global::System.Web.HttpUtility.UrlEncode(sourceId))
            .BindParentContext(_protocolApi, "/RalvinexZone/Zone/")
            .GetRequestBuilder()
            ?.UsePut(new Wrapper<List<RemoteLists>>(items, "remoteLists"))
            .UnwrapResponse( false)
            .Build();
    }

    /// <summary>
    /// Fills both template placeholders, so source abc and index 2 give
    /// ./Sources/move?id=abc&amp;moveto=2, then POSTs an empty body. A null path binder ends the
    /// chain with null.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildSourcePositionModifyRequest(string sourceId, string index)
    {
        return _templatedLink.GetPathBinder()
            ?.BindParam(Id, sourceId)
            .BindParam(MoveTo, index)
            .GetRequestBuilder()
            ?.UsePost(new EmptyBody())
            .UnwrapResponse()
            .Build();
    }

    public BnrRequest<EmptyBody>? BuildSourceNameModifyRequest(string sourceId, string friendlyname)
    {
        return new BnrLink<EmptyBody>(Path + global::System.Web.HttpUtility.UrlEncode(sourceId))
          .BindParentContext(_protocolApi, "/RalvinexZone/Zone/")
          .GetRequestBuilder()
          ?.UsePut(new Wrapper<string>(friendlyname, "friendlyName"))
          .UnwrapResponse(false)
          .Build();
    }

    public BnrRequest<EmptyBody>? BuildSourceInUseModifyRequest(string sourceId, bool inUse)
    {
        return new BnrLink<EmptyBody>(Path + global::System.Web.HttpUtility.UrlEncode(sourceId))
          .BindParentContext(_protocolApi, "/RalvinexZone/Zone/")
          .GetRequestBuilder()
          ?.UsePut(new Wrapper<bool>(inUse, "inUse"))
          .UnwrapResponse(false)
          .Build();
    }
}
