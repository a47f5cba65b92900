/*
 * Describes, for protobuf-net, the reply to an options query: a command status, a list of options
 * and a packed boolean array, with unrecognised fields kept as extension data.
 */
#pragma warning disable CS8981 // The type name only contains lower-cased ascii characters. Such names may become reserved for the language.
#pragma warning disable CS8981

namespace OneApp.Syrotec.Ble.Protocol;

using ProtoBuf;
using System.Collections.Generic;

[ProtoContract(Name = @"optionsGetRsp_t")]
public class optionsGetRspt : IExtensible, IBaldwinResponse
{
    /// <summary>
    /// Holds fields not declared here, so they survive a round trip.
    /// </summary>
    private IExtension __pbn__extensionData;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        => Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

    [ProtoMember(1, Name = @"status")]
    public cmdStatust Status { get; set; }

    [ProtoMember(3, Name = @"values", IsPacked = true)]
    public bool[] Values { get; set; }
    /// <summary>
    /// Getter-only and preset to an empty list, so deserialization adds items to it instead of
    /// replacing it.
    /// </summary>
    [ProtoMember(2, Name = @"options", IsPacked = true)]
    public List<Optionst> Options { get; } = [];
}

#pragma warning restore CS8981 // The type name only contains lower-cased ascii characters. Such names may become reserved for the language.
#pragma warning restore CS8981
