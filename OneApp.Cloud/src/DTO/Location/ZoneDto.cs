using System;
using System.Collections.Generic;

namespace OneApp.Cloud.DTO.Location;

/// <summary>
/// A room of a home; Devices holds the serial numbers of the products placed in it.
/// </summary>
public class ZoneDto
{
    public Guid Id { get; set; }

    public string Name { get; set; }

    public Dictionary<string, string> Metadata { get; set; }

    public List<string> Devices { get; set; }
}
