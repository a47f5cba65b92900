/*
 * Converts product records and speaker-link pairing roles into device info and cloud
 * configuration, and maps roles and channels to and from the cloud's strings. The
 * ToDeviceCloudConfiguration overloads and ClearDeviceCloudConfiguration edit the configuration
 * they are given, creating one only when it is null, and take their role and channel strings from
 * the ToCloud mappings. GetPrimaryAndSecondary sorts a left/right pair by role.
 */
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Device;
using DeviceInfo = OneApp.Core.Models.Product.Device.DeviceInfo;
using OneApp.Core.Models.Product.SpeakerLink;

namespace OneApp.Core.Extensions;

public static class ProductInfoExtensions
{
    /// <summary>
    /// Copies fields one to one into a new DeviceInfo, with IpAddress becoming LocalIp and
    /// PhysicalAddress becoming MacAddress.
    /// </summary>
    public static DeviceInfo ToDeviceInfo(this ProductInfo productInfo) =>
        new()
        {
            SerialNumber = productInfo.Serial,
            JabberId = productInfo.JabberId,
            HttpPort = productInfo.HttpPort,
            CoapPort = productInfo.CoapPort,
            FriendlyName = productInfo.FriendlyName,
            ItemNumber = productInfo.ItemNumber,
            ProxyLinkType = productInfo.ProxyLinkType,
            TypeNumber = productInfo.TypeNumber,
            LocalIp = productInfo.IpAddress,
            MacAddress = productInfo.PhysicalAddress,
            ServiceName = productInfo.ServiceName,
            SoftwareVersion = productInfo.SoftwareVersion,
            PreviousSoftwareVersion = productInfo.PreviousSoftwareVersion,
            BleUuid = productInfo.BleUuid,
            ColorMap = productInfo.ColorMap,
            Tags = productInfo.Tags,
            DeviceCloudConfiguration = productInfo.DeviceCloudConfiguration,
            ExtendedWarrantyStatus = productInfo.ExtendedWarrantyStatus
        };

    public static DeviceCloudConfiguration ToDeviceCloudConfiguration(this SpeakerLinkProduct speakerLinkProduct,
        DeviceCloudConfiguration? oldConfig, IEnumerable<string>? secondarySpeakers = null) =>
        speakerLinkProduct.SpeakerLinkRole.ToDeviceCloudConfiguration(oldConfig, secondarySpeakers);

    /// <summary>
    /// Mutates and returns the same instance it receives, so a caller holding oldConfig sees the
    /// new values.
    /// </summary>
    public static DeviceCloudConfiguration ToDeviceCloudConfiguration(this SpeakerLinkPairRole speakerLinkPairRole,
        DeviceCloudConfiguration? oldConfig, IEnumerable<string>? secondarySpeakers = null)
    {
        oldConfig ??= new DeviceCloudConfiguration();
        oldConfig.Role = speakerLinkPairRole.Role.ToCloud();
        oldConfig.Channel = speakerLinkPairRole.Channel.ToCloud();
        // Only a secondary keeps a primary serial; for a primary or standalone role Primary is
        // cleared.
        oldConfig.Primary = speakerLinkPairRole.Role == SpeakerLinkRole.Secondary ? speakerLinkPairRole.Primary : null;
        // Secondaries is replaced, not merged: leaving out secondarySpeakers clears any earlier
        // list, and a given sequence is turned into a new list.
        oldConfig.Secondaries = secondarySpeakers?.ToList();

        return oldConfig;
    }

    /// <summary>
    /// The left speaker decides when the roles do not form a full pair. (Primary, Secondary) gives
    /// (left, right) and (Secondary, Primary) gives (right, left). A left Primary or Secondary with
    /// any other right role fills only that slot. Every other combination, including a lone right
    /// Primary, gives (null, null).
    /// </summary>
    public static (SpeakerLinkProduct? primarySpeaker, SpeakerLinkProduct? secondarySpeaker) GetPrimaryAndSecondary(
        this Models.Setup.TaskParams.SpeakerLinkPairGroupParameter speakerLinkPairGroup)
    {
        var leftSpeakerRole = speakerLinkPairGroup.LeftSpeaker.SpeakerLinkRole.Role;
        var rightSpeakerRole = speakerLinkPairGroup.RightSpeaker.SpeakerLinkRole.Role;
        return (leftSpeakerRole, rightSpeakerRole) switch
        {
            (SpeakerLinkRole.Primary, SpeakerLinkRole.Secondary) =>
                (speakerLinkPairGroup.LeftSpeaker, speakerLinkPairGroup.RightSpeaker),
            (SpeakerLinkRole.Secondary, SpeakerLinkRole.Primary) =>
                (speakerLinkPairGroup.RightSpeaker, speakerLinkPairGroup.LeftSpeaker),
            (SpeakerLinkRole.Primary, _) => (speakerLinkPairGroup.LeftSpeaker, null),
            (SpeakerLinkRole.Secondary, _) => (null, speakerLinkPairGroup.LeftSpeaker),
            _ => (null, null)
        };
    }

    public static string? ToCloud(this SpeakerLinkRole role) =>
        role switch
        {
            SpeakerLinkRole.Primary => "Primary",
            SpeakerLinkRole.Secondary => "Secondary",
            _ => "Standalone"
        };

    /// <summary>
    /// None maps to null, leaving the cloud field empty; any value other than the four listed
    /// throws.
    /// </summary>
    public static string? ToCloud(this SpeakerLinkChannel channel) =>
        channel switch
        {
            SpeakerLinkChannel.Left => "Left",
            SpeakerLinkChannel.Right => "Right",
            SpeakerLinkChannel.All => "All",
            SpeakerLinkChannel.None => null,
            _ => throw new ArgumentOutOfRangeException("Unsupported by cloud")
        };

    /// <summary>
    /// Only "Left" and "Right" are recognised; any other string, null included, gives None.
    /// </summary>
    public static SpeakerLinkChannel FromCloud(this string? channel) =>
        channel switch
        {
            "Left" => SpeakerLinkChannel.Left,
            "Right" => SpeakerLinkChannel.Right,
            _ => SpeakerLinkChannel.None
        };

    /// <summary>
    /// Resets the pairing fields to a standalone state and leaves the other fields of oldConfig as
    /// they were.
    /// </summary>
    public static DeviceCloudConfiguration ClearDeviceCloudConfiguration(DeviceCloudConfiguration? oldConfig)
    {
        oldConfig ??= new DeviceCloudConfiguration();
        oldConfig.Role = SpeakerLinkRole.Standalone.ToCloud();
        oldConfig.Channel = null;
        oldConfig.Primary = null;
        oldConfig.Secondaries = null;

        return oldConfig;
    }
}
