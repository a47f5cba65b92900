/*
 * Connects the core speaker-link interface to a speaker's Mozart speaker-link API. It covers link
 * roles and channels, stereo and surround associations, peer lists, audio format, the Wi-Fi
 * channel and diagnostics. Most public methods make one or two calls on the injected
 * MozartSpeakerLinkApi and answer a null or unsuccessful response with a neutral value (false,
 * null, an empty list or a default-constructed model) instead of throwing. Successful role changes
 * raise SpeakerLinkChanged through SpeakersChanged. Notifications subscribed in the constructor
 * become SpeakerLinkSecondariesChanged, after a background refetch, and
 * SpeakerLinkAssociationChanged, built straight from the payload. The private Convert overloads
 * map Mozart diagnostics, network and format types into core models.
 */
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models.Notification;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Sound;
using OneApp.Core.Models.Product.SpeakerLink;
using OneApp.Logging;
using OneApp.Mozart.Api.Setup;
using OneApp.Mozart.Extensions;
using OneApp.Mozart.Factories;
using OneApp.Mozart.Features;
using OneApp.Mozart.Notifications;
using OneApp.Utilities.Threading;
namespace OneApp.Mozart.Managers.ConnectedSpeakers;

internal class MozartSpeakerLinkManager : IProductSpeakerLink
{
    /// <summary>
    /// One logger is shared by every instance, so log lines from different speakers are told apart
    /// only by the serial some messages include.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.CreateLogger("MozartSpeakerLinkManager");

    private readonly ProductInfo _productInfo;
    private readonly MozartSpeakerLinkApi _speakerLinkApi;
    private readonly IMozartNotificationHandler _mozartNotificationHandler;

    public MozartSpeakerLinkManager(
        ProductInfo productInfo,
        MozartSpeakerLinkApi speakerLinkApi,
        IMozartNotificationHandler mozartNotificationHandler)
    {
        _productInfo = productInfo;
        _speakerLinkApi = speakerLinkApi;
        _mozartNotificationHandler = mozartNotificationHandler;
        // These subscriptions are what drive SpeakerLinkSecondariesChanged and
        // SpeakerLinkAssociationChanged; without them neither event is ever raised.
        _mozartNotificationHandler.OnGenericNotificationEvent += MozartNotificationHandler_OnGenericNotificationEvent;
        _mozartNotificationHandler.OnSpeakerLinkStatusChanged += MozartNotificationHandler_OnSpeakerLinkStatusChanged;
    }

    /// <summary>
    /// Raised only through SpeakersChanged, which runs after BreakPairingModeAsync,
    /// SetPrimarySpeakerAsync or SetSecondarySpeakerForAsync succeeds, or when a caller invokes it
    /// directly.
    /// </summary>
    public event EventHandler? SpeakerLinkChanged;

    /// <summary>
    /// Raised after a SecondariesList notification, with the list GetSpeakerLinkSecondariesAsync
    /// returns; that list is empty when the fetch fails.
    /// </summary>
    public event EventHandler<List<SpeakerLinkSecondary>>? SpeakerLinkSecondariesChanged;

    /// <summary>
    /// Raised from a speaker-link status notification, using the speakers carried in that
    /// notification rather than a new request.
    /// </summary>
    public event EventHandler<List<SpeakerLinkSecondary>>? SpeakerLinkAssociationChanged;

    /// <summary>
    /// Within this class it is only ever cleared, by GetSpeakerLinkSecondariesAsync when the
    /// secondary list fails or comes back empty.
    /// </summary>
    public IProduct? LastSecondary
    {
        get;
        set;
    }

    public async Task<bool> BreakPairingModeAsync()
    {
        // The using disposes whatever PairingOngoing returns when the block ends, including on the
        // early return; if _productInfo is null the using receives null and disposes nothing.
        using (_productInfo?.PairingOngoing)
        {
            // Role None on all channels asks the speaker to leave any stereo pair.
            var roleRequest = new MozartNewSpeakerLinkRole
            {
                Role = MozartNewSpeakerLinkRoleRole.None,
                Channel = MozartNewSpeakerLinkRoleChannel.All
            };

            var response = await _speakerLinkApi.SetSpeakerLinkRoleAsync(roleRequest);

            var success = response is { IsSuccessful: true };

            if (!success)
            {
                // HACK - Try to force it
                var role = await _speakerLinkApi.GetRole();

                // Only a speaker that already reports no role but still holds a channel is
                // accepted here. For example, set-role fails, GetRole reports Role None / Channel
                // Left, the channel is reset to All and the method returns true.
                if (role?.Result is { Role: MozartSpeakerLinkRoleRole.None } and { Channel: not MozartSpeakerLinkRoleChannel.None })
                {
                    await _speakerLinkApi.SetSpeakerLinkChannel(new MozartSpeakerLinkChannel
                    {
                        Channel = MozartSpeakerLinkChannelChannel.All
                    });

                    success = true;
                }
            }

            if (!success)
            {
                // The logged error comes from the first set-role response, not from the fallback
                // calls.
                _logger.Warn($"Failed breaking up the stereo pair for ({_productInfo?.Serial}): {response?.ResponseError?.Message} ({response?.ResponseError?.StatusCode})");
                return false;
            }

            SpeakersChanged();

            _logger.Info("Broke one pair");

            return true;
        }
    }

    public async Task<List<SpeakerLinkSecondary>> GetSpeakerLinkSecondariesAsync()
    {
        var secondaries = await _speakerLinkApi.GetSecondaries();
        // A null response returns empty without touching LastSecondary, while the unsuccessful
        // branch below also clears it.
        if(secondaries == null)
        {
            _logger.Warn("Failed to retrieve secondary speakers list. Mozart Response was null");
            return [];
        }
        if (secondaries is { IsSuccessful: false })
        {
            LastSecondary = null;
            _logger.Warn("Failed to retrieve secondary speakers list");
            return [];
        }

        // Each secondary becomes a model with its serial and base URL as text; the third
        // constructor argument is always null here.
        var speakers = secondaries.Result
                   .Select(x => new SpeakerLinkSecondary(x.SerialNumber, x.BaseUrl.ToString(), null)).ToList();

        // LastSecondary is cleared when the speaker reports no secondaries, so it never outlives
        // an emptied pair.
        if (speakers.Any() == false)
        {
            LastSecondary = null;
        }
        return speakers;
    }

    public async Task<List<SpeakerLinkSecondary>> GetSpeakerLinkAssociationSecondariesAsync()
    {
        // Uses the link status endpoint, so the result reflects the speakers in the current link
        // status rather than the configured secondaries list.
        var response = await _speakerLinkApi.GetSpeakerLinkStatusAsync();

        if (response?.IsSuccessful != true)
        {
            _logger.Error("Failed to get speaker link protocol version");

            return [];
        }

        // A missing Speakers collection also gives an empty list instead of an exception.
        return response?.Result?.Speakers?.ToSpeakerLinkSecondaries().ToList() ?? [];
    }

    public async Task<SpeakerLinkProtocolVersion> GetProtocolVersionAsync(CancellationToken cancellationToken)
    {
        // The cancellation token reaches only this request; the other methods here take none.
        var response = await _speakerLinkApi.GetProtocolVersion(cancellationToken);

        if (response?.IsSuccessful != true)
        {
            _logger.Error("Failed to get speaker link protocol version");

            // Callers get the Error sentinel rather than null, so a failed read can be told apart
            // by comparing against it.
            return SpeakerLinkProtocolVersion.Error;
        }

        return new SpeakerLinkProtocolVersion(response.Result.ProtocolVersion, response.Result.MinimumProtocolVersion);
    }

    /// <summary>
    /// With useFilter, peers that are already this speaker's secondaries are left out. Example:
    /// peers A, B, C with secondary B gives A and C. If the secondaries request fails the filter
    /// list stays empty and every peer is returned.
    /// </summary>
    public async Task<List<SpeakerLinkPeer>> GetPeersAsync(bool useFilter = true)
    {
        var serials = new List<string>();

        if (useFilter)
        {
            var response = await _speakerLinkApi.GetSecondaries();

            if (response?.IsSuccessful == true)
            {
                serials = [.. response.Result.Select(x => x.SerialNumber)];
            }
        }

        // The peer request runs even when filtering failed; only its own failure empties the
        // result.
        var peers = await _speakerLinkApi.GetPeers();

        if (peers?.IsSuccessful != true)
        {
            _logger.Warn("Failed getting available peers");

            return [];
        }

        return [.. peers.Result.Where(w => !serials.Contains(w.SerialNumber))
                    .Select(x => new SpeakerLinkPeer(x.IpAddress, x.SerialNumber, false))];
    }

    public async Task<bool> IsSpeakerUsingDigitalPowerLinkAsync()
    {
        // The feature gate is checked first so speakers without the digital power link API never
        // get the association request.
        var productType = MozartProductTypeFactory.GetByProductInfo(_productInfo);

        if (!MozartProductFeatures.StereoPairDigitalPowerLinkApi.IsEnabled(_productInfo, productType))
        {
            return false;
        }

        var association = await _speakerLinkApi.GetSpeakerLinkAssociationAsync();

        if (association is not { IsSuccessful: true })
        {
            return false;
        }

        // Any association type other than None counts as using the link; only None goes on to the
        // role check.
        if (association is { Result.Type: not MozartSpeakerLinkAssociationType.None })
        {
            return true;
        }

        // We have to confirm that we are primary because VA1 will return Standalone even though it is primary
        var speaker = await GetSpeakerRoleAsync();

        // A failed role request gives null here and so counts as not using the link.
        if (speaker?.Role == SpeakerLinkRole.Primary)
        {
            return true;
        }

        return false;
    }

    public async Task<bool> SetSpeakerLinkAssociationStereoAsync(SpeakerLinkProduct primarySpeaker, SpeakerLinkProduct secondarySpeaker)
    {
        // Both channels come from the roles the caller assigned, converted to the separate primary
        // and stereo-secondary Mozart enums, and each speaker's name is the localized text for its
        // channel.
        var request = new MozartSpeakerLinkAssociation
        {
            Name = primarySpeaker.Product?.FriendlyName,
            Type = MozartSpeakerLinkAssociationType.Stereo,
            Primary = new MozartSpeakerLinkPrimary
            {
                Channel = primarySpeaker.SpeakerLinkRole.Channel.ToMozartSpeakerLinkPrimaryChannel(),
                Name = primarySpeaker.SpeakerLinkRole.Channel.ToLocalizedText()
            },
            Secondary = new MozartSpeakerLinkStereoSecondary
            {
                Channel = secondarySpeaker.SpeakerLinkRole.Channel.ToMozartSpeakerLinkStereoSecondaryChannel(),
                IpAddress = secondarySpeaker.Product?.IpAddress,
                Name = secondarySpeaker.SpeakerLinkRole.Channel.ToLocalizedText(),
                SerialNumber = secondarySpeaker.Product?.ProductInfo?.Serial
            }
        };


        var response = await _speakerLinkApi.SetSpeakerLinkAssociationAsync(request);

        // A null response counts as failure.
        return response == null ? false : response.IsSuccessful;
    }

    public async Task<bool> SetSpeakerLinkAssociationSurroundAsync(SpeakerLinkProduct primarySpeaker, List<SpeakerLinkProduct> secondaries)
    {
        var association = new MozartSpeakerLinkAssociation();

        // Here we need to set our secondary association
        if (secondaries?.Any() == true)
        {
            association.Name = primarySpeaker.Product?.FriendlyName;
            association.Primary = new MozartSpeakerLinkPrimary
            {
                Name = primarySpeaker.Product?.FriendlyName
            };
            association.Type = MozartSpeakerLinkAssociationType.Surround;
            // Secondaries without ProductInfo are dropped silently; each kept one is addressed by
            // its PrimaryUrl, not by Product.IpAddress as in the stereo case.
            association.Secondaries = secondaries
                .Where(s => s is { Product.ProductInfo: not null })
                .Select(x => new MozartSpeakerLinkSurroundSecondary
                {
                    IpAddress = x.Product?.ProductInfo?.PrimaryUrl,
                    Name = x.Product?.ProductInfo?.FriendlyName,
                    SerialNumber = x.Product?.ProductInfo?.Serial
                })
                .ToList();
        }
        else
        {
            var cleared = await SetSpeakerLinkAssociationStandAloneAsync();

            if (!cleared)
            {
                _logger.Warn("Clear assosication failed");
                return false;
            }

            return true;
        }

        var response = await _speakerLinkApi.SetSpeakerLinkAssociationAsync(association);

        // The pattern matches only a non-null unsuccessful response, so a null response falls
        // through to return true.
        if (response is { IsSuccessful: false })
        {
            _logger.Warn("Unable to set association for surround set up " + response.ResponseError?.Message);
            // Lists every secondary that was sent, as name-serial-address, to show which set the
            // speaker refused.
            _logger.Warn($"Failed with secondaries: {string.Join(",", association.Secondaries?.Select(x => SecondaryToString(x)) ?? [])}");
            return false;
        }

        return true;
    }

    public async Task<bool> SetSpeakerLinkAssociationStandAloneAsync()
    {
        // Runs inside the same PairingOngoing scope as BreakPairingModeAsync, so the scope is also
        // entered when called from the surround path.
        using (_productInfo?.PairingOngoing)
        {
            var association = new MozartSpeakerLinkAssociation
            {
                Type = MozartSpeakerLinkAssociationType.Standalone
            };
            
            var response = await _speakerLinkApi.SetSpeakerLinkAssociationAsync(association);

            if (response is not { IsSuccessful: true })
            {
                _logger.Warn("Unable to set association to standalone " + response?.ResponseError?.Message);
                return false;
            }

            return true;
        }
    }

    public async Task<SpeakerLinkAssociation> GetSpeakerLinkAssociationAsync()
    {
        var response = await _speakerLinkApi.GetSpeakerLinkAssociationAsync();

        if (response is not { IsSuccessful: true })
        {
            // On failure callers get an empty association, never null.
            return new SpeakerLinkAssociation();
        }

        var secondaries = response.Result.Secondaries?.Select(s => s.SerialNumber).ToList();

        // Surround associations list secondaries in Secondaries while stereo uses the single
        // Secondary; when the list is missing or empty the single secondary's serial is used.
        // Example: a stereo reply with Secondary serial S and no list gives Secondaries = [S].
        if (secondaries?.Any() != true && response.Result.Secondary is { } secondary)
        {
            secondaries = [secondary.SerialNumber];
        }

        return new SpeakerLinkAssociation
        {
            PrimaryChannel = response.Result.Primary?.Channel.ToSpeakerLinkChannel() ?? SpeakerLinkChannel.NONE,
            Type = response.Result.Type.ToSpeakerLinkType(),
            SecondaryChannel = response.Result.Secondary?.Channel.ToSpeakerLinkChannel() ?? SpeakerLinkChannel.NONE,
            SecondaryProductSerial = response.Result.Secondary?.SerialNumber,
            Secondaries = secondaries
        };
    }

    public async Task<SpeakerLinkStatus> GetSpeakerLinkAssociationStatusAsync()
    {
        var response = await _speakerLinkApi.GetSpeakerLinkStatusAsync();

        // A failed request gives an empty status rather than null.
        if (response is not { IsSuccessful: true })
        {
            return new SpeakerLinkStatus();
        }

        return new SpeakerLinkStatus
        {
            Products = response.Result.Speakers.Select(s => new SpeakerLinkStatusItem
            {
                Serial = s.SerialNumber,
                State = s.Health.ToSpeakerLinkHealth()
            }).ToList(),
            Type = response.Result.Type.ToSpeakerLinkType()
        };
    }

    public async Task<bool> SetPrimarySpeakerAsync(SpeakerLinkChannel channel)
    {
        // Only the role and channel are sent; a primary names no other speaker.
        var request = new MozartNewSpeakerLinkRole
        {
            Role = MozartNewSpeakerLinkRoleRole.Primary,
            Channel = channel.ToNewSpeakerLinkRoleChannel()
        };

        var response = await _speakerLinkApi.SetSpeakerLinkRoleAsync(request);

        if (response is not { IsSuccessful: true })
        {
            _logger.Warn("Failed setting primary speaker");
            return false;
        }

        SpeakersChanged();

        return true;
    }

    public async Task<bool> SetSecondarySpeakerForAsync(string primarySerialNumber, SpeakerLinkChannel channel)
    {
        var request = new MozartNewSpeakerLinkRole
        {
            Role = MozartNewSpeakerLinkRoleRole.Secondary,
            Channel = channel.ToNewSpeakerLinkRoleChannel(),
            Primary = primarySerialNumber
        };

        var response = await _speakerLinkApi.SetSpeakerLinkRoleAsync(request);

        if (response is not { IsSuccessful: true })
        {
            _logger.Warn("Failed setting secondary speaker exc: " + response?.ResponseError?.Message);
            return false;
        }

        SpeakersChanged();

        return true;
    }

    /// <summary>
    /// Public so callers can raise SpeakerLinkChanged after link changes made elsewhere.
    /// </summary>
    public void SpeakersChanged()
    {
        SpeakerLinkChanged?.Invoke(this, EventArgs.Empty);
    }

    public async Task<bool> IsSecondaryAsync()
    {
        var role = await _speakerLinkApi.GetRole();

        // A failed request returns false, the same answer as a speaker that is simply not
        // secondary.
        if (role is not { IsSuccessful: true })
        {
            _logger.Warn("Unable to get role and determine if secondary");
            return false;
        }

        return role.Result is { Role: MozartSpeakerLinkRoleRole.Secondary };
    }

    public async Task<SpeakerLinkPairRole?> GetSpeakerRoleAsync()
    {
        var role = await _speakerLinkApi.GetRole();

        if (role is not { IsSuccessful: true })
        {
            // Null marks a failed request; IsSpeakerUsingDigitalPowerLinkAsync and IsInPairAsync
            // treat it as not primary or not secondary.
            return null;
        }

        return new SpeakerLinkPairRole(
            role.Result.Role.ToSpeakerLinkRole(),
            role.Result.Channel.ToSpeakerLinkChannel(),
            role.Result.Primary);
    }

    public async Task<string> GetPrimarySpeakerAsync()
    {
        var role = await _speakerLinkApi.GetRole();

        if (role is not { IsSuccessful: true })
        {
            // Failure gives an empty string, not null.
            return string.Empty;
        }

        return role.Result.Primary;
    }

    public async Task<SpeakerLinkChannel?> GetSpeakerLinkChannelAsync()
    {
        var channel = await _speakerLinkApi.GetChannel();

        if (channel is not { IsSuccessful: true })
        {
            // Null marks a failed read, separate from any real channel value.
            return null;
        }

        return channel.Result.Channel.ToSpeakerLinkChannel();
    }

    public async Task<bool> SetSpeakerLinkChannelAsync(SpeakerLinkChannel channel)
    {
        var request = new MozartSpeakerLinkChannel
        {
            Channel = channel.ToMozartSpeakerLinkChannelChannel()
        };

        var response = await _speakerLinkApi.SetSpeakerLinkChannel(request);

        // Only success is reported; the error is neither logged nor returned.
        return response is { IsSuccessful: true };
    }

    public async Task<bool> IsInPairAsync()
    {
        var association = await GetSpeakerLinkAssociationAsync();

        // A stereo association marks a primary in a pair. Secondaries are caught by the role check
        // below, so a secondary whose association is not stereo still counts as paired.
        var isInPair = association?.Type == SpeakerLinkType.Stereo;

        if (!isInPair)
        {
            var role = await GetSpeakerRoleAsync();

            isInPair = role?.Role == SpeakerLinkRole.Secondary;
        }

        return isInPair;
    }

    public async Task<AudioQualityEnum?> GetFormatAsync()
    {
        var response = await _speakerLinkApi.GetFormat();

        if (response is not { IsSuccessful: true })
        {
            _logger.Warn($"Failed to get product audio quality format. Error: {response?.ResponseError}");
            return null;
        }

        // The Convert extension maps the Mozart format to the core quality value.
        return response.Result.Convert();
    }

    public async Task<bool> SetFormatAsync(AudioQualityEnum quality)
    {
        // Convert throws ArgumentOutOfRangeException for qualities other than Basic and Default
        // before any request is sent, so the returned task faults instead of giving false.
        var response = await _speakerLinkApi.SetFormat(Convert(quality));

        if (response is not { IsSuccessful: true })
        {
            _logger.Warn($"Failed to set format on product. Error: {response?.ResponseError}");
            return false;
        }

        return true;
    }

    public async Task<SpeakerLinkDiagnosticsModel> GetSpeakerLinkDiagnosticsAsync()
    {
        var response = await _speakerLinkApi.GetSpeakerLinkDiagnostics();

        if (response is not { IsSuccessful: true })
        {
            _logger.Warn("Unable to get speaker link diagnostics");
            return new SpeakerLinkDiagnosticsModel();
        }

        // Conversion problems do not surface here: Convert returns an empty item when mapping
        // fails.
        return new SpeakerLinkDiagnosticsModel
        {
            SpeakerLinkDiagnosticsData = Convert(response.Result)
        };
    }

    public async Task<string> GetRawSpeakerLinkDiagnosticsAsync()
    { 
        var response = await _speakerLinkApi.GetSpeakerLinkDiagnostics();

        if (response is not { IsSuccessful: true })
        {
            _logger.Warn("Unable to get speaker link diagnostics");
            return string.Empty;
        }

        // The unconverted Mozart result is serialized with default System.Text.Json options, so it
        // also keeps fields the mapped model leaves out.
        return System.Text.Json.JsonSerializer.Serialize(response.Result); 
    }

    public async Task<bool> ResetCountersAsync()
    {
        var response = await _speakerLinkApi.SetResetCountersAsync();

        return response is { IsSuccessful: true };
    }

    public async Task<(int?, bool)> GetWifiChannelAsync()
    {
        var response = await _speakerLinkApi.GetSpeakerlinkWifiChannelAsync();

        if (response is not { IsSuccessful: true })
        {
            return (null, false);
        }

        // The second value is true only when the channel selection is Locked, so an automatic or
        // missing selection reads as unlocked.
        return (response.Result.Channel, response.Result != null && response.Result.ChannelSelection == MozartSpeakerLinkWifiChannelChannelSelection.Locked);
    }

    public async Task<bool> SetWifiChannelAsync(int channel, bool locked)
    {
        var response = await _speakerLinkApi.SetSpeakerlinkWifiChannelAsync(channel, locked);

        return response is { IsSuccessful: true };
    }

    public async Task<bool> SetSpeakerLinkRoleAsync(SpeakerLinkNewRole speakerLinkRole)
    {
        var response = await _speakerLinkApi.SetSpeakerLinkRoleAsync(speakerLinkRole.Convert());

        // A null response is logged on its own so it can be told apart from a refused request.
        if (response is null)
        {
            _logger.Warn("Did not get a response back from Mozart. Something went wrong. SpeakerLinkRole has not been set.");
            return false;
        }

        if (response is not { IsSuccessful: true })
        {
            _logger.Warn("Failed to set SpeakerLinkRole");
            return false;
        }

        // Reaching here means IsSuccessful is true, so this always returns true.
        return response.IsSuccessful;
    }

    public async Task<bool> SwapChannelsAsync()
    {
        var response = await _speakerLinkApi.GetSpeakerLinkAssociationAsync();

        if (response is not { IsSuccessful: true })
        {
            return false;
        }

        // Both Primary and Secondary must be present; a surround association that uses only the
        // Secondaries list returns false without a write.
        if (response is not { Result.Primary: { }, Result.Secondary: { } })
        {
            return false;
        }

        var association = response.Result;

        // The fetched association is changed in place and sent back whole, so every other field
        // goes back to the speaker unchanged.
        association.Primary.SwapChannels(association.Secondary);

        var setResonse = await _speakerLinkApi.SetSpeakerLinkAssociationAsync(association);

        return setResonse is { IsSuccessful: true };
    }

    private void MozartNotificationHandler_OnGenericNotificationEvent(object? sender, NotificationEventArgs<MozartWebsocketNotificationTagValue> e)
    {
        // Only the SecondariesList notification is handled; every other generic notification is
        // ignored.
        if (e is not { Notification: MozartWebsocketNotificationTagValue.SecondariesList })
        {
            return;
        }

        // The refetch runs in the background so the notification callback does not wait on a
        // network request.
        BackgroundTask.RunNonBlocking(GetSecondariesWithEventAsync(), true);
    }

    private void MozartNotificationHandler_OnSpeakerLinkStatusChanged(object? sender, NotificationEventArgs<MozartSpeakerLinkStatus> e)
    {
        // Skipped when the notification carries no Speakers collection, so subscribers never
        // receive a null list.
        if (e is { Notification.Speakers: { } allSecondaries })
        {
            SpeakerLinkAssociationChanged?.Invoke(this, allSecondaries.ToSpeakerLinkSecondaries().ToList());
        }
    }

    private async Task GetSecondariesWithEventAsync()
    {
        // This fetch can also clear LastSecondary, so a notification alone can reset it.
        var allSecondaries = await GetSpeakerLinkSecondariesAsync();

        SpeakerLinkSecondariesChanged?.Invoke(this, allSecondaries);
    }

    /// <summary>
    /// Any exception while mapping, for example a null Configuration or EventCounters, is logged
    /// and yields an empty item, which also drops the serial.
    /// </summary>
    private SpeakerLinkDiagnosticsItem Convert(MozartSpeakerLinkDiagnostics result)
    {
        try
        {
            return new SpeakerLinkDiagnosticsItem
            {
                Serial = _productInfo?.Serial,
                SpeakerLinkChannel = result.Configuration.Channel.ToSpeakerLinkChannel(),
                SpeakerLinkRole = result.Configuration.Role.ToSpeakerLinkRole(),
                SpeakerLinkNetworkMode = Convert(result.Configuration.NetworkMode),
                Counters = Convert(result.EventCounters),
                SpeakerLinkWirelessstatus = Convert(result.WirelessStatus),
            };
        }
        catch (Exception ex)
        {
            _logger.Warn($"Unable to load speaker link diagnostics {ex}");
        }

        return new SpeakerLinkDiagnosticsItem();
    }

    /// <summary>
    /// Any failure, such as a null IpInfo or a Status without a value, gives a fully empty status
    /// rather than a partly filled one.
    /// </summary>
    private SpeakerLinkWirelessstatus Convert(MozartWirelessNetworkStatus wirelessStatus)
    {
        try
        {
            return new SpeakerLinkWirelessstatus
            {
                IpInfo = new Ipinfo
                {
                    AlternativeDns = wirelessStatus.IpInfo.AlternativeDns,
                    DefaultGateway = wirelessStatus.IpInfo.DefaultGateway,
                    IpAddress = wirelessStatus.IpInfo.IpAddress,
                    IsDhcp = wirelessStatus.IpInfo.IsDhcp,
                    PreferredDns = wirelessStatus.IpInfo.PreferredDns,
                    SubnetMask = wirelessStatus.IpInfo.SubnetMask
                },
                IsActive = wirelessStatus.IsActive,
                NetworkInfo = Convert(wirelessStatus.NetworkInfo),
                Status = wirelessStatus.Status.Value.ToString()
            };
        }
        catch (Exception)
        {
        }

        return new SpeakerLinkWirelessstatus();
    }

    /// <summary>
    /// Null Encryption, Quality, Rssi or Ssid members throw inside the initializer and give an
    /// empty Networkinfo.
    /// </summary>
    private Networkinfo Convert(MozartWirelessNetworkInformation networkInfo)
    {
        try
        {
            return new Networkinfo
            {
                Bandwidth = networkInfo.Bandwidth,
                Bssid = networkInfo.Bssid,
                Channel = networkInfo.Channel,
                Encryption = networkInfo.Encryption.ToString(),
                Frequency = networkInfo.Frequency,
                Quality = networkInfo.Quality.ToString(),
                Rssi = networkInfo.Rssi.Level.ToString(),
                Ssid = networkInfo.Ssid.ToString(),
            };
        }
        catch (Exception)
        {
        }

        return new Networkinfo();
    }

    /// <summary>
    /// Unlike the other conversions there is no catch here; a null collection throws into the
    /// caller's catch.
    /// </summary>
    private List<SpeakerLinkDiagnosticCounter> Convert(ICollection<MozartSpeakerLinkEventCounter> eventCounters)
    {
        return eventCounters.Select(counterItem => new SpeakerLinkDiagnosticCounter
        {
            Age = counterItem.Age,
            Count = counterItem.Count,
            Label = counterItem.Label,
            CounterValue = counterItem.Value,
            HealthStatus = counterItem.Health.ToString(),
            HasWarning =
                counterItem.Health switch
                {
                    MozartSpeakerLinkEventCounterHealth.Warning
                    or MozartSpeakerLinkEventCounterHealth.Error => true,
                    MozartSpeakerLinkEventCounterHealth.Info
                    or MozartSpeakerLinkEventCounterHealth.Ok
                    or _ => false
                }
        }).ToList();
    }

    private SpeakerLinkNetworkMode Convert(MozartConfigurationNetworkMode networkMode)
    {
        // Unknown network modes map to None instead of throwing.
        return networkMode switch
        {
            MozartConfigurationNetworkMode.Wifi => SpeakerLinkNetworkMode.Wifi,
            MozartConfigurationNetworkMode.Ethernet => SpeakerLinkNetworkMode.Ethernet,
            MozartConfigurationNetworkMode.Hybrid => SpeakerLinkNetworkMode.Hybrid,
            _ => SpeakerLinkNetworkMode.None
        };
    }

    private MozartSpeakerLinkFormat Convert(AudioQualityEnum quality)
    {
        var format = new MozartSpeakerLinkFormat();

        format.Format = quality switch
        {
            AudioQualityEnum.Basic => MozartSpeakerLinkFormatFormat.Pcm,
            AudioQualityEnum.Default => MozartSpeakerLinkFormatFormat.Lc3plus,
            _ => throw new ArgumentOutOfRangeException(nameof(quality))
        };

        return format;
    }

    private string SecondaryToString(MozartSpeakerLinkSurroundSecondary secondary)
    {
        // Fields are joined with hyphens; a null field leaves an empty slot between them.
        return $"{secondary.Name}-{secondary.SerialNumber}-{secondary.IpAddress}";
    }
}
