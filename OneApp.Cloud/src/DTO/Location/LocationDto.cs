using System;
using System.Collections.Generic;

namespace OneApp.Cloud.DTO.Location;

/// <summary>
/// A home the user has defined (api/v1/devicelocation/locations) with its rooms.
/// </summary>
public class LocationDto
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public string CountryCode { get; set; }

    public Dictionary<string, string> Metadata { get; set; }

    public List<ZoneDto> Zones { get; set; }
}
