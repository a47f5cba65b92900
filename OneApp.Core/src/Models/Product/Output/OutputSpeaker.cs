/*
 * Describes one output speaker: identity, firmware, type, status and configurability, plus the
 * Guids of the speaker groups it belongs to. SpeakerGroups has no initial value, so it is null
 * until set.
 */
using System;
using System.Collections.Generic;

namespace OneApp.Core.Models.Product.Output;

public class OutputSpeaker
{
    public bool FirmwareUpdateAvailable { get; set; }

    public string FirmwareVersion { get; set; }

    public string FriendlyName { get; set; }

    public string Id { get; set; }

    public bool IsConfigurable { get; set; }

    public bool IsDeleteable { get; set; }

    public string MacAddress { get; set; }

    public OutputType OutputType { get; set; }

    public string SerialNumber { get; set; }

    public ICollection<Guid> SpeakerGroups { get; set; }

    public OutputStatus Status { get; set; }

    public string Type { get; set; }

    public string TypeId { get; set; }
}
