// Part of the Syrotec/Baldwin device stand-in: the device's side of the Baldwin protocol. Each request
// (one field of the app's hostToBaldwinMsg) is answered with its response field of baldwinToHostMsg,
// computed from the device's state: a feature's state is kept in the shape of its "…GetRsp"
// message; "…SetReq" copies its same-named fields into that state, "…GetReq" reads it back. The
// software update (upgrade…, dataOffset…, dataTransmissionResult…) takes the image over the data
// characteristic and installs its version on apply-and-reboot; its locale (device info) is the language
// of the voice prompts installed last.
using System.Collections;
using System.Reflection;
using OneApp.Syrotec.Ble.Protocol;

namespace SyrotecProduct;

public sealed class BaldwinDevice
{
    private static readonly PropertyInfo[] Requests = typeof(hostToBaldwinMsg).GetProperties()
        .Where(p => p.Name != nameof(hostToBaldwinMsg.Key) && p.PropertyType.IsClass && p.CanWrite).ToArray();
    private static readonly Dictionary<string, PropertyInfo> Responses = typeof(baldwinToHostMsg).GetProperties().ToDictionary(p => p.Name);

    private readonly Dictionary<string, object> _state = new();
    private readonly Dictionary<string, Func<object>> _defaults = new();
    private readonly List<byte> _image = new();

    public BaldwinDevice(string model, string serial, string name, string version, string mac, SideT[] sides)
    {
        SoftwareVersion = version;
        Default(() => new deviceInfoGetRspt { modelNumberString = model, serialNumberString = serial, hardwareRevisionString = "1", firmwareRevisionString = SoftwareVersion });
        Default(() => new deviceNameGetRspt { deviceName = new deviceNamet { deviceName = name } });
        Default(() => new bdAddrGetRspt { bdAddr = new macAddrt { macAddr = mac } });
        Default(() => new volumeGetRspt { Volume = 40 });
        Default(() => new autoOnOffGetRspt { autoOnOffStatus = onOffStatust.StatusOn });
        // Models with noise cancellation (DH14, DE16, Calranex 980) start with it off; the others have none (na).
        if (model is "DH14" or "DE16" or "Calranex980") Default(() => new ancTransparencySettingsGetRspt { ancTransparencyMode = ancTransparencyModet.AncTransModeOff });
        // Each control (media, call, assistant, slider) starts unlocked.
        Default(() => new interactionLockGetRspt { lockStatus = uiLockStatust.uiUnlocked });
        // Its touch panels' factory mappings: tap plays or pauses the music, swipes skip tracks.
        Default(() =>
        {
            var mappings = new interactionSelectionMappingsGetRspt();
            foreach (var panel in new[] { uiComponentt.TouchPanelLeft, uiComponentt.TouchPanelRight })
            {
                mappings.Mappings.Add(new interactionMappingt { Component = panel, Gesture = uiGesturet.Tap, Context = uiContextt.ContextMusic, Action = uiActiont.ActionPlayPause });
                mappings.Mappings.Add(new interactionMappingt { Component = panel, Gesture = uiGesturet.SwipeForward, Context = uiContextt.ContextMusic, Action = uiActiont.ActionNextTrack });
                mappings.Mappings.Add(new interactionMappingt { Component = panel, Gesture = uiGesturet.SwipeBackward, Context = uiContextt.ContextMusic, Action = uiActiont.ActionPrevTrack });
            }
            return mappings;
        });
        Default(() => new audioPlaybackStatusGetRspt { audioPlaybackStatus = audioPlaybackStatust.Paused });
        Default(() => new audioSourceGetRspt { audioSource = audioSourcet.BtClassic });
        // No analytics kept: the number of chunks the app asks for first is 0.
        Default(() => new analyticsDataGetRspt { GetIbmData = new ibmDataGetRspt { GetNumberOfChunks = new analyticsDataNumChunksGetRspt() } });
        Default(() => new batteryLevelGetRspt { Percentage = 80, Charging = Chargingt.NotCharging, stateOfHealth = 95, Side = sides[0] });
        Default(() =>
        {
            var multi = new batteryLevelMultiGetRspt();
            multi.batteryInfoes.AddRange(sides.Select((side, i) => new batteryLevelGetRspt { Percentage = (uint)(80 - 5 * i), Charging = Chargingt.NotCharging, stateOfHealth = 95, Side = side }));
            return multi;
        });
    }

    public string SoftwareVersion { get; private set; }

    /// <summary>The language its voice prompts speak (its locale), as the last voice-prompt image installed set it.</summary>
    public string Locale { get; set; } = "en-US";

    /// <summary>The ownership key its owner's app set (0: none).</summary>
    public uint Key { get; private set; }

    /// <summary>Its device history: the Bluetooth devices it has paired with, by index, each connected or not.</summary>
    public List<deviceHistoryGetRspt> History { get; } = new();

    private int _historyAt;

    /// <summary>How it tells each event (voice, tone or nothing); unset: a tone.</summary>
    public Dictionary<audioIndicatorEventt, audioIndicatorMethodt> Indicators { get; } = new();

    /// <summary>Raised with the new version when an update is applied.</summary>
    public event Action<string> SoftwareInstalled;

    /// <summary>Bytes of the software image taken so far over the data characteristic.</summary>
    public int ImageLength
    {
        get { lock (_image) return _image.Count; }
    }

    /// <summary>The feature's state, in the shape of its GetRsp message (made on first use).</summary>
    public T State<T>() where T : class, new() => (T)State(typeof(T).Name[..^"GetRspt".Length], typeof(T));

    /// <summary>A feature's state as JSON ("volume", "ancMode", "deviceName", …), to look at from outside.</summary>
    public string Describe(string feature)
    {
        lock (_state) return _state.TryGetValue(feature, out var state) ? System.Text.Json.JsonSerializer.Serialize(state, state.GetType()) : "(not set)";
    }

    public baldwinToHostMsg Answer(hostToBaldwinMsg request)
    {
        var answer = new baldwinToHostMsg();
        var asked = Requests.FirstOrDefault(p => (bool)typeof(hostToBaldwinMsg).GetMethod("ShouldSerialize" + p.Name)!.Invoke(request, null)!);
        if (asked is null)
        {
            answer.commandNotRecognizedInd = new commandNotRecognizedIndt();
            return answer;
        }

        var body = asked.GetValue(request) ?? Activator.CreateInstance(asked.PropertyType)!;
        var name = asked.Name;
        if (name == nameof(hostToBaldwinMsg.upgradeApplyAndRebootCmd))
        {
            // The image is installed; the reply the app waits for is the commit's.
            SoftwareVersion = Upgrade.Version ?? SoftwareVersion;
            Upgrade.Install(this);
            State<deviceInfoGetRspt>().firmwareRevisionString = SoftwareVersion;
            SoftwareInstalled?.Invoke(SoftwareVersion);
            answer.upgradeCommitRsp = new upgradeCommitRspt();
            // It comes back on the new bank: asked where to resume, it answers after the reboot.
            Upgrade.Handle(name, body, answer.upgradeCommitRsp, this);
            return answer;
        }

        var responseName = name[..^"Req".Length] + "Rsp";
        var response = Activator.CreateInstance(Responses[responseName].PropertyType)!;
        var feature = name.EndsWith("GetReq") || name.EndsWith("SetReq") ? name[..^"GetReq".Length] : name[..^"Req".Length];
        if (name.EndsWith("DefaultSetReq"))
        {
            _state.Remove(feature[..^"Default".Length]);
        }
        else if (name == nameof(hostToBaldwinMsg.deviceInfoV2GetReq))
        {
            var attribute = ((deviceInfoV2GetReqt)body).Attribute;
            var info = State<deviceInfoGetRspt>();
            var value = attribute == deviceInfoAttributet.deviceInfoAttributelocaleString ? Locale
                : typeof(deviceInfoGetRspt).GetProperty(attribute.ToString()["deviceInfoAttribute".Length..])?.GetValue(info) as string;
            response = new deviceInfoV2GetRspt { Attribute = attribute, Value = new deviceInfoAttrStringt { attrString = value ?? "" } };
        }
        else if (body is keySetReqt key)
        {
            Key = key.Key;
        }
        else if (body is batteryChargeLimitSetReqt limit)
        {
            // Its batteries report the charge limit set.
            State<batteryLevelGetRspt>().chargeLimit = limit.Limit;
            State<batteryLevelMultiGetRspt>().batteryInfoes.ForEach(b => b.chargeLimit = limit.Limit);
        }
        else if (body is interactionSelectionMappingsSetReqt mapped)
        {
            // Each mapping set replaces the one of its component, gesture and context.
            var mappings = State<interactionSelectionMappingsGetRspt>().Mappings;
            mappings.RemoveAll(m => mapped.Mappings.Any(n => (n.Component, n.Gesture, n.Context) == (m.Component, m.Gesture, m.Context)));
            mappings.AddRange(mapped.Mappings);
        }
        else if (body is deviceHistoryGetReqt search)
        {
            // Read as a cursor: First starts at the oldest, Next moves on; past the last the index is -1.
            _historyAt = search.Search == deviceHistorySearcht.DeviceHistorySearchFirst ? 0 : _historyAt + 1;
            response = History.ElementAtOrDefault(_historyAt) ?? new deviceHistoryGetRspt { Index = -1 };
        }
        else if (body is deviceHistorySetReqt change && History.FirstOrDefault(h => h.Index == change.Index) is { } paired)
        {
            // Connects, disconnects or forgets that device.
            if (change.deviceAction == deviceHistoryActiont.DeviceHistoryActionRemove) History.Remove(paired);
            else paired.deviceStatus = change.deviceAction == deviceHistoryActiont.DeviceHistoryActionConnect ? deviceHistoryStatust.DeviceHistoryStatusConnected : deviceHistoryStatust.DeviceHistoryStatusDisconnected;
        }
        else if (body is audioIndicatorGetReqt events)
        {
            var indicators = new audioIndicatorGetRspt();
            indicators.audioIndicators.AddRange(events.audioIndicatorEvents.Select(e => new audioIndicatort { audioIndicatorEvent = e, audioIndicatorMethod = Indicators.GetValueOrDefault(e, audioIndicatorMethodt.AudioIndicatorMethodTone) }));
            response = indicators;
        }
        else if (body is audioIndicatorSetReqt told)
        {
            told.audioIndicators.ForEach(i => Indicators[i.audioIndicatorEvent] = i.audioIndicatorMethod);
        }
        else if (body is audioPlaybackControlSetReqt control)
        {
            // Play and pause change what the earbuds are doing; track skips leave it.
            var playback = State<audioPlaybackStatusGetRspt>();
            playback.audioPlaybackStatus = control.audioPlaybackControl switch
            {
                audioPlaybackControlt.Play => audioPlaybackStatust.Playing,
                audioPlaybackControlt.Pause => audioPlaybackStatust.Paused,
                _ => playback.audioPlaybackStatus,
            };
        }
        else if (name.StartsWith("upgrade") || name.StartsWith("data"))
        {
            Upgrade.Handle(name, body, response, this);
        }
        else if (name.EndsWith("GetReq"))
        {
            Copy(State(feature, Responses.GetValueOrDefault(feature + "GetRsp")?.PropertyType, KeyOf(feature, body)), response);
        }
        else
        {
            var state = State(feature, Responses.GetValueOrDefault(feature + "GetRsp")?.PropertyType ?? body.GetType(), KeyOf(feature, body));
            Copy(body, state);
            Copy(state, response);
        }

        Responses[responseName].SetValue(answer, response);
        return answer;
    }

    /// <summary>
    /// A packet written to the data characteristic: its header byte (sequence number, end-of-data bit),
    /// then the next bytes of the software image while a transfer runs.
    /// </summary>
    public int TakeData(byte[] data)
    {
        lock (_image) _image.AddRange(data.Skip(1));
        return 0;
    }

    internal byte[] TakeImage()
    {
        lock (_image)
        {
            var image = _image.ToArray();
            _image.Clear();
            return image;
        }
    }

    internal UpgradeState Upgrade { get; } = new();

    private void Default<T>(Func<T> make) where T : class => _defaults[typeof(T).Name[..^"GetRspt".Length]] = make;

    private object State(string feature, Type shape, string key = null)
    {
        lock (_state)
        {
            if (!_state.TryGetValue(key ?? feature, out var state))
            {
                state = _defaults.TryGetValue(feature, out var make) ? make() : shape is null ? null : Activator.CreateInstance(shape);
                if (state != null) _state[key ?? feature] = state;
            }
            return state;
        }
    }

    /// <summary>
    /// Where a feature's get request names what it asks about (the control of an interaction lock, …),
    /// each of those has its own state: the key is the feature and the request's values of those fields.
    /// </summary>
    private static string KeyOf(string feature, object body)
    {
        var asked = Requests.FirstOrDefault(p => p.Name == feature + "GetReq")?.PropertyType;
        var fields = asked?.GetProperties().Where(p => p.CanWrite && p.GetIndexParameters().Length == 0).ToList() ?? [];
        return fields.Count == 0 ? feature : feature + "/" + string.Join("/", fields.Select(f => body.GetType().GetProperty(f.Name)?.GetValue(body)));
    }

    /// <summary>
    /// Copies the same-named fields (the command status left out), else a field to the one field of its type
    /// (a request's "NewStatus" to the state's "autoOnOffStatus"): values set, lists refilled.
    /// </summary>
    private static void Copy(object from, object to)
    {
        if (from is null || to is null) return;
        static bool IsField(PropertyInfo p) => p.GetIndexParameters().Length == 0 && p.PropertyType != typeof(cmdStatust) && p.PropertyType != typeof(upgradeStatust);
        var targets = to.GetType().GetProperties().Where(IsField).ToList();
        foreach (var source in from.GetType().GetProperties().Where(p => p.CanRead && IsField(p)))
        {
            var sameType = targets.Where(p => p.PropertyType == source.PropertyType).ToList();
            var target = sameType.FirstOrDefault(p => string.Equals(p.Name, source.Name, StringComparison.OrdinalIgnoreCase))
                ?? (sameType.Count == 1 && from.GetType().GetProperties().Count(p => p.PropertyType == source.PropertyType) == 1 ? sameType[0] : null);
            if (target is null) continue;
            var value = source.GetValue(from);
            if (target.CanWrite)
            {
                target.SetValue(to, value);
            }
            else if (target.GetValue(to) is IList list && value is IList items && !ReferenceEquals(list, items))
            {
                list.Clear();
                foreach (var item in items) list.Add(item);
            }
        }
    }
}
