/*
 * Holds the sound explore settings: a tone setting plus optional content processing, upmix,
 * virtualize and LFE tuning, with its links kept in a private dictionary keyed by relation name.
 * Every builder looks up "/relation/modify" and sends a PUT whose body is wrapped under "explore".
 * Each one copies the current values of the fields it does not change, so a request changes a
 * single setting and re-sends the rest. Binding must come first, since the modify link is taken
 * from the bound dictionary.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundExplore;

public class SoundExplore : IBnrObject
{
    /// <summary>
    /// The parameterless constructor lets the deserializer build instances and set the public
    /// properties.
    /// </summary>
    public SoundExplore() {}

    public SoundExplore(ToneTouch toneTouch, ContentProcessing? contentProcessing, bool? upmix, bool? virtualize, bool? lfeTuning)
    {
        this.ToneTouch = toneTouch;
        this.ContentProcessing = contentProcessing;
        this.Upmix = upmix;
        this.Virtualize = virtualize;
        this.LfeTuning = lfeTuning;
    }

    public ToneTouch ToneTouch { get; set; }

    public ContentProcessing? ContentProcessing { get; set; }

    public bool? Upmix { get; set; }

    public bool? Virtualize { get; set; }

    public bool? LfeTuning { get; set; }

    [JsonPropertyName("_links")]
    [JsonInclude]
    private Dictionary<String, BnrLink<EmptyBody>>? _links;
    /// <summary>
    /// A response without _links leaves the dictionary null; then nothing is bound and every
    /// builder returns null.
    /// </summary>
    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        if (_links != null)
        {
            foreach (var link in _links.Values)
            {
                link.BindParentContext(protocolApi, path);
            }
        }
    }

    public BnrRequest<EmptyBody>? BuildModifyToneTouchRequest(ToneTouch config)
    {
        // When _links is null, ?. yields a null bool?, and "is true" treats that as no link.
        if (_links?.TryGetValue("/relation/modify", out BnrLink<EmptyBody>? modifyLink) is true)
        {
            // Only the tone changes here; content processing, upmix, virtualize and LFE tuning are
            // copied from the current object.
            var inner = new SoundExplore(config, ContentProcessing, Upmix, Virtualize, LfeTuning);
            return modifyLink?.GetRequestBuilder()?.UnwrapResponse(unwrapAroundDelegate: false).UsePut(new Wrapper<SoundExplore>(inner, "explore")).Build();
        }
        return null;
    }

    /// <summary>
    /// Each of these four single-setting builders forwards to BuildModifyAtmosSettingRequest and
    /// passes the current values for the other three. For example, with Upmix true and Virtualize
    /// false, BuildModifyVirtualizeRequest(true) sends upmix true and virtualize true, while tone
    /// and the rest stay as they are.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildModifyContentProcessingRequest(ContentProcessing contentProcessing)
    {
        return BuildModifyAtmosSettingRequest(contentProcessing, Upmix, Virtualize, LfeTuning);
    }

    public BnrRequest<EmptyBody>? BuildModifyUpmixRequest(bool upmix)
    {
        return BuildModifyAtmosSettingRequest(ContentProcessing, upmix, Virtualize, LfeTuning);
    }

    public BnrRequest<EmptyBody>? BuildModifyVirtualizeRequest(bool virtualize)
    {
        return BuildModifyAtmosSettingRequest(ContentProcessing, Upmix, virtualize, LfeTuning);
    }

    public BnrRequest<EmptyBody>? BuildModifyLfeTuningRequest(bool lfeTuning)
    {
        return BuildModifyAtmosSettingRequest(ContentProcessing, Upmix, Virtualize, lfeTuning);
    }

    public BnrRequest<EmptyBody>? BuildModifyAtmosSettingRequest(ContentProcessing? contentProcessing, bool? upmix, bool? virtualize, bool? lfeTuning)
    {
        if (_links?.TryGetValue("/relation/modify", out BnrLink<EmptyBody>? modifyLink) is true)
        {
            // ToneTouch always comes from this object; only the four Atmos-related values come
            // from the arguments, and any of them may be null.
            var inner = new SoundExplore(ToneTouch, contentProcessing, upmix, virtualize, lfeTuning);
            return modifyLink?.GetRequestBuilder()?.UnwrapResponse(unwrapAroundDelegate: false).UsePut(new Wrapper<SoundExplore>(inner, "explore")).Build();
        }
        return null;
    }
}
