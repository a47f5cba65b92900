using OneApp.Core.Models;

namespace OneApp.Cloud.DTO.Accounts;

/// <summary>
/// A paired product as the cloud returns it: the device fields plus what only the cloud knows.
/// </summary>
internal class RegisteredDeviceDto : DeviceDto
{
    public BrandProtectionEnum? BrandProtection { get; set; }

    public string ErrorCode { get; set; }

    public bool IsReloved { get; set; }
}
