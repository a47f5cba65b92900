/*
 * Converts location data between cloud DTOs and core models: suggested location groups, zones, and
 * locations that contain zones. Core models hold ids as strings and DTOs hold them as Guids. A
 * string is parsed into a Guid, and a text that does not parse gives no usable id. A Guid is
 * written back through ToString. A location converts each of its zones with the zone overloads,
 * and the update form sends only the identifying fields.
 */
using OneApp.Cloud.DTO.Location;
using OneApp.Cloud.Models.DTO.Accounts;
using OneApp.Cloud.Models.DTO.Location;
using OneApp.Core.Models.Location;

namespace OneApp.Cloud.Extensions;

/// <summary>
/// Extension methods.
/// </summary>
public static class LocationExtensions
{
    internal static SuggestedLocationItem FromDto(this LocationGroupDto locationGroupDto)
    {
        return new SuggestedLocationItem
        {
            Name = string.IsNullOrEmpty(locationGroupDto.Info) ? "Unknown" : locationGroupDto.Info,
            Description = locationGroupDto.Type.ToString(),
            ProductSerialNumbers = locationGroupDto.Devices.Select(x => x.SerialNumber).ToList(),
            Type = locationGroupDto.Type,
            CountryCode = locationGroupDto.GroupCountryCode
        };
    }

    internal static ZoneDto ToDto(this ZoneItem zone)
    {
        var zoneDto = new ZoneDto
        {
            Name = zone.Name,
            Metadata = zone.Metadata,
            Devices = zone.ProductSerials
        };

        // An id that does not parse leaves Id at whatever ZoneDto gives it by default.
        if (Guid.TryParse(zone.Id, out var id))
        {
            zoneDto.Id = id;
        }

        return zoneDto;
    }

    internal static ZoneItem FromDto(this ZoneDto zoneDto)
    {
        if (zoneDto == null)
        {
            return null;
        }

        return new ZoneItem(zoneDto.Id.ToString(), zoneDto.Name)
        {
            Metadata = zoneDto.Metadata,
            ProductSerials = zoneDto.Devices
        };
    }

    internal static LocationDto ToDto(this LocationItem location)
    {
        if (location == null)
        {
            return null;
        }

        // The parse result is ignored, so an id that does not parse, such as "abc", is sent as
        // Guid.Empty.
        Guid.TryParse(location.Id, out var id);

        return new LocationDto
        {
            Name = location.Name,
            Metadata = location.Metadata,
            Id = id,
            Zones = location.Zones.Select(x => x.ToDto()).ToList(),
            CountryCode = location.CountryCode
        };
    }

    /// <summary>
    /// Builds a DTO with only the country code, name and id, so Metadata and Zones stay at their
    /// defaults in the update payload.
    /// </summary>
    internal static LocationDto ToUpdateDto(this LocationItem location)
    {
        if (location == null)
        {
            return null;
        }

        Guid.TryParse(location.Id, out var id);

        return new LocationDto
        {
            CountryCode = location.CountryCode,
            Name = location.Name,
            Id = id
        };
    }

    internal static LocationItem FromDto(this LocationDto locationDto)
    {
        if (locationDto == null)
        {
            return null;
        }

        // Id.ToString writes the lowercase 36-character hyphenated form, so an uppercase id read
        // in through ToDto comes back lowercase; an unparsed id comes back as all zeros.
        return new LocationItem(locationDto.Id.ToString(), locationDto.Name, locationDto.CountryCode)
        {
            Metadata = locationDto.Metadata,
            Zones = locationDto.Zones.Select(x => x.FromDto()).ToList()
        };
    }
}
