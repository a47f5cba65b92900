/*
 * Represents a single sound mode: identity fields, tilt and balance, plus tone and surround-style
 * options, with links in a private dictionary keyed by relation name. Each builder looks up a
 * relation, either modify, reset or delete, and returns null when it is missing. Modify bodies are
 * full SoundMode objects wrapped under "mode", rebuilt from the current fields with one group of
 * values replaced, so an unchanged field is re-sent rather than left out. BindBnrContext must run
 * before any builder so the stored links carry the protocol API and path.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;

public class SoundMode : IBnrObject
{
    public SoundMode() {}

    /// <summary>
    /// Sets only the identity, tilt and balance fields; the tone and surround-style options keep
    /// their defaults.
    /// </summary>
    public SoundMode(int id, String friendlyName, int digit, int frequencyTilt, int balance)
    {
        this.Id = id;
        this.FriendlyName = friendlyName;
        this.Digit = digit;
        this.FrequencyTilt = frequencyTilt;
        this.Balance = balance;
    }

    /// <summary>
    /// Used for tone and surround-style changes: FrequencyTilt and Balance are left for the
    /// caller to copy in.
    /// </summary>
    public SoundMode(int id, String friendlyName, int digit, ToneTouch tone, ContentProcessing contentProcessing, bool upmix, bool virtualize, bool lfeTuning)
    {
        this.Id = id;
        this.FriendlyName = friendlyName;
        this.Digit = digit;
        this.ToneTouch = tone;
        this.ContentProcessing = contentProcessing;
        this.Upmix = upmix;
        this.Virtualize = virtualize;
        this.LfeTuning = lfeTuning;
    }

    public int Id { get; set; }

    public string FriendlyName { get; set; }

    public int Digit { get; set; }

    public int FrequencyTilt { get; set; }

    public int Balance { get; set; }

    /// <summary>
    /// Only the deserializer and the constructors set ToneTouch, through the private setter and
    /// JsonInclude.
    /// </summary>
    [JsonInclude]
    public ToneTouch ToneTouch { get; private set; }

    public ContentProcessing ContentProcessing { get; set; }

    public bool Upmix { get; set; }

    public bool Virtualize { get; set; }

    public bool LfeTuning { get; set; }

    /// <summary>
    /// The dictionary starts empty, so a mode built in code has no links and every builder returns
    /// null instead of throwing.
    /// </summary>
    [JsonPropertyName("_links")]
    [JsonInclude]
    private Dictionary<string, BnrLink<EmptyBody>>? _links = new Dictionary<string, BnrLink<EmptyBody>>();

    public void BindBnrContext(BnrProtocolApi protocolApi, string path)
    {
        if (_links != null)
        {
            foreach (BnrLink<EmptyBody> link in _links.Values)
            {
                link.BindParentContext(protocolApi, path);
            }
        }
    }

    /// <summary>
    /// Builds the body with the five-value constructor, so the option fields go out at their
    /// defaults. For example, BuildModifyBalanceRequest(5) on a mode named "Movie" with digit 2 and
    /// tilt -1 sends "Movie", 2, -1 and 5 under this Id.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildModifyRequest(String friendlyName, int digit, int frequencyTilt, int balance)
    {
        if (_links.TryGetValue("/relation/modify", out BnrLink<EmptyBody>? modifyLink))
        {
            var inner = new SoundMode(this.Id, friendlyName, digit, frequencyTilt, balance);
            return modifyLink!.GetRequestBuilder()!.UnwrapResponse(unwrapAroundDelegate: false).UsePut(new Wrapper<SoundMode>(inner, "mode")).Build();
        }
        return null;
    }

    /// <summary>
    /// The tilt and balance builders keep the current name and digit and change one value each.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildModifyFrequencyTiltRequest(int frequencyTilt)
    {
        return BuildModifyRequest(FriendlyName, Digit, frequencyTilt, Balance);
    }

    public BnrRequest<EmptyBody>? BuildModifyBalanceRequest(int balance)
    {
        return BuildModifyRequest(FriendlyName, Digit, FrequencyTilt, balance);
    }

    public BnrRequest<EmptyBody>? BuildResetRequest()
    {
        /*
        * Body:
        * {
        *   "reset":
        *   [
        *     "toneTouch",
        *     "contentProcessing",
        *     "upmix",
        *     "virtualize",
        *     "lfeTuning"
        *   ]
        * }
        */
        if (_links.TryGetValue("/relation/reset", out BnrLink<EmptyBody>? link))
        {
            // The five names match the option fields, so a reset returns all of them while
            // identity, tilt and balance are left alone.
            var reset = new List<string>() { "toneTouch", "contentProcessing", "upmix", "virtualize", "lfeTuning" };
            return link!.GetRequestBuilder()!.UsePut(new Wrapper<List<string>>(reset, "reset")).UnwrapResponse(unwrapAroundDelegate: false).Build();
        }
        return null;
    }

    public BnrRequest<EmptyBody>? BuildModifyToneTouchRequest(ToneTouch config)
    {
        if (_links.TryGetValue("/relation/modify", out BnrLink<EmptyBody>? modifyLink))
        {
            // Copies every current field and swaps only the tone; tilt and balance go in through
            // the initializer because this constructor does not take them.
            var inner = new SoundMode(this.Id, this.FriendlyName, this.Digit, config, this.ContentProcessing, this.Upmix, this.Virtualize, this.LfeTuning) { FrequencyTilt = this.FrequencyTilt, Balance = this.Balance };
            return modifyLink!.GetRequestBuilder()!.UnwrapResponse(unwrapAroundDelegate: false).UsePut(new Wrapper<SoundMode>(inner, "mode")).Build();
        }
        return null;
    }

    public BnrRequest<EmptyBody>? BuildModifyAtmosSettingRequest(ToneTouch config, ContentProcessing contentProcessing, bool upmix, bool virtualize, bool lfeTuning)
    {
        if (_links.TryGetValue("/relation/modify", out BnrLink<EmptyBody>? modifyLink))
        {
            // Keeps Id, name, digit, tilt and balance; all five option fields come from the caller.
            var inner = new SoundMode(this.Id, this.FriendlyName, this.Digit, config, contentProcessing, upmix, virtualize, lfeTuning) { FrequencyTilt = this.FrequencyTilt, Balance = this.Balance };
            return modifyLink!.GetRequestBuilder()!.UnwrapResponse(unwrapAroundDelegate: false).UsePut(new Wrapper<SoundMode>(inner, "mode")).Build();
        }
        return null;
    }

    /// <summary>
    /// Sends the caller's mode as given, so its Id and every field go into the body unchanged.
    /// </summary>
    public BnrRequest<EmptyBody>? BuildModifySoundModeRequest(SoundMode mode)
    {
        if (_links.TryGetValue("/relation/modify", out BnrLink<EmptyBody>? modifyLink))
        {
            return modifyLink?.GetRequestBuilder()?.UnwrapResponse(unwrapAroundDelegate: false)!.UsePut(new Wrapper<SoundMode>(mode, "mode")).Build();
        }
        return null;
    }

    public BnrRequest<EmptyBody>? BuildDeleteSoundModeRequest()
    {
        // Uses "/relation/delete"; the request carries no body.
        if (_links.TryGetValue("/relation/delete", out BnrLink<EmptyBody>? link))
        {
            return link?.GetRequestBuilder()?.UnwrapResponse(unwrapAroundDelegate: false).UseDelete().Build();
        }
        return null;
    }
}
