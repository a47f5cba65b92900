using System.Collections.Generic;
using OneApp.Cloud.DTO.Accounts;
using OneApp.Core.Models.Location;

namespace OneApp.Cloud.Models.DTO.Location;

/// <summary>
/// A grouping of the account's products that the cloud suggests as a home
/// (api/v1/devices/groupings). Info names the group and may be empty.
/// </summary>
internal class LocationGroupDto
{
    public string Info { get; set; }

    public DeviceGroupingType? Type { get; set; }

    public string GroupCountryCode { get; set; }

    public List<DeviceDto> Devices { get; set; }
}
