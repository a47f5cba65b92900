/*
 * Full speaker group: the base id, name and deletable flag, plus crossover, phase compensation,
 * member speakers, latency profile, room compensation id and preset. The optional values are
 * nullable, so null means unset rather than zero or false. Items has no initial value and stays
 * null until assigned.
 */
using System;
using System.Collections.Generic;

namespace OneApp.Core.Models.Product.ListeningPosition;

public class SpeakerGroup : SpeakerGroupInfo
{
    public SpeakerGroup()
    {
    }

    public SpeakerGroup(string id, string friendlyName, bool isDeleteable = false) : base(id, friendlyName, isDeleteable)
    {
    }

    public int? CrossoverFrequency { get; set; }

    public bool? EnablePhaseCompensation { get; set; }

    public List<SpeakerItem> Items { get; set; }

    public LatencyProfile LatencyProfile { get; set; }

    public Guid? RoomCompensationId { get; set; }

    public int? SpeakerPreset { get; set; }
}
