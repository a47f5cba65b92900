/*
 * Turns device history messages from the headphones, whether a get response or a pushed
 * indication, into SyrotecBluetoothManagementDevice models, and turns a model's device class into
 * display text. Both public Convert overloads pass index, friendly name and connection time
 * through unchanged. They map the status and the major class through the switch-based Convert
 * overloads further down. GetDeviceClassName then works on the class those overloads produce, so
 * the two class mappings must stay in step.
 */
using OneApp.Syrotec.Ble.Protocol;
using OneApp.Core.Models.Product.DeviceHistory;
using OneApp.Strings;

namespace OneApp.Syrotec.Api.BluetoothManagement;

/// <summary>
/// Maps protocol device history messages to app models and display names.
/// </summary>
public static class BluetoothManagementExtensions
{
    /// <summary>
    /// The overload is picked by the receiver's type. A get response comes here, and an indication
    /// goes to the matching overload at the end of the class.
    /// </summary>
    public static SyrotecBluetoothManagementDevice Convert(this deviceHistoryGetRspt deviceData)
    {
        // The arguments follow the model constructor's order: index, name, connection time,
        // status, class. The last two call the private and public Convert extensions on their
        // protocol enums.
        return new(deviceData.Index,
                   deviceData.friendlyName,
                   deviceData.ConnectionTime,
                   deviceData.deviceStatus.Convert(),
                   deviceData.majorClass.Convert());
    }

    /// <summary>
    /// Any status value not listed is treated as Disconnected, so an unknown device never appears
    /// connected.
    /// </summary>
    public static DeviceHistoryStatusEnum Convert(this deviceHistoryStatust status)
    {
        // Na and Playing keep their own app values. Only a value outside the four named members
        // reaches the discard arm, for example an integer cast to the enum.
        return status switch
        {
            deviceHistoryStatust.DeviceHistoryStatusConnected => DeviceHistoryStatusEnum.Connected,
            deviceHistoryStatust.DeviceHistoryStatusDisconnected => DeviceHistoryStatusEnum.Disconnected,
            deviceHistoryStatust.DeviceHistoryStatusNa => DeviceHistoryStatusEnum.Na,
            deviceHistoryStatust.DeviceHistoryStatusPlaying => DeviceHistoryStatusEnum.Playing,
            _ => DeviceHistoryStatusEnum.Disconnected,
        };
    }

    /// <summary>
    /// Both Uncategorized and Na, and any other value, display as the uncategorised text.
    /// </summary>
    public static string GetDeviceClassName(this SyrotecBluetoothManagementDeviceClassEnum deviceClass)
    {
        Unfinished.DH14.TODO("We might not be able to rely on Airoha to give us the class name - TELNEMEX-5514");
        // Each named class returns its own FeatureResources string. A member added to
        // SyrotecBluetoothManagementDeviceClassEnum without an arm here will show as uncategorised
        // text.
        return deviceClass switch
        {
            SyrotecBluetoothManagementDeviceClassEnum.Misc => FeatureResources.GeneralMisc,
            SyrotecBluetoothManagementDeviceClassEnum.Computer => FeatureResources.GeneralComputer,
            SyrotecBluetoothManagementDeviceClassEnum.Phone => FeatureResources.GeneralPhone,
            SyrotecBluetoothManagementDeviceClassEnum.LanNetwork => FeatureResources.GeneralLanNetwork,
            SyrotecBluetoothManagementDeviceClassEnum.AudioVideo => FeatureResources.GeneralAudioVideo,
            SyrotecBluetoothManagementDeviceClassEnum.Peripheral => FeatureResources.GeneralPeripheral,
            SyrotecBluetoothManagementDeviceClassEnum.Imagining => FeatureResources.GeneralImagining,
            SyrotecBluetoothManagementDeviceClassEnum.Wearable => FeatureResources.GeneralWearable,
            SyrotecBluetoothManagementDeviceClassEnum.Toy => FeatureResources.GeneralToy,
            SyrotecBluetoothManagementDeviceClassEnum.Health => FeatureResources.GeneralHealth,
            _ => FeatureResources.GeneralUncategorized,
        };
    }

    /// <summary>
    /// A class value not listed maps to Na, which is kept apart from the explicit Uncategorized
    /// class.
    /// </summary>
    private static SyrotecBluetoothManagementDeviceClassEnum Convert(this btDeviceClassMajort deviceClassMajort)
    {
        // For example, BtDeviceClassMajorImaging maps to Imagining, which GetDeviceClassName then
        // shows as GeneralImagining. This overload is private, so only the two public Convert
        // methods in this class reach it.
        return deviceClassMajort switch
        {
            btDeviceClassMajort.BtDeviceClassMajorMiscellaneous => SyrotecBluetoothManagementDeviceClassEnum.Misc,
            btDeviceClassMajort.BtDeviceClassMajorComputer => SyrotecBluetoothManagementDeviceClassEnum.Computer,
            btDeviceClassMajort.BtDeviceClassMajorPhone => SyrotecBluetoothManagementDeviceClassEnum.Phone,
            btDeviceClassMajort.BtDeviceClassMajorLanNetwork => SyrotecBluetoothManagementDeviceClassEnum.LanNetwork,
            btDeviceClassMajort.BtDeviceClassMajorAudioVideo => SyrotecBluetoothManagementDeviceClassEnum.AudioVideo,
            btDeviceClassMajort.BtDeviceClassMajorPeripheral => SyrotecBluetoothManagementDeviceClassEnum.Peripheral,
            btDeviceClassMajort.BtDeviceClassMajorImaging => SyrotecBluetoothManagementDeviceClassEnum.Imagining,
            btDeviceClassMajort.BtDeviceClassMajorWearable => SyrotecBluetoothManagementDeviceClassEnum.Wearable,
            btDeviceClassMajort.BtDeviceClassMajorToy => SyrotecBluetoothManagementDeviceClassEnum.Toy,
            btDeviceClassMajort.BtDeviceClassMajorHealth => SyrotecBluetoothManagementDeviceClassEnum.Health,
            btDeviceClassMajort.BtDeviceClassMajorUncategorized => SyrotecBluetoothManagementDeviceClassEnum.Uncategorized,
            _ => SyrotecBluetoothManagementDeviceClassEnum.Na,
        };
    }


    /// <summary>
    /// Builds the same model as the get-response conversion, so polled and pushed devices look
    /// alike to callers.
    /// </summary>
    public static SyrotecBluetoothManagementDevice Convert(this deviceHistoryIndt deviceData)
    {
        // The argument list repeats the get-response overload field for field. A change to the
        // model's constructor or to the field mapping has to be made in both places, or polled and
        // pushed devices will differ.
        return new(deviceData.Index,
                   deviceData.friendlyName,
                   deviceData.ConnectionTime,
                   deviceData.deviceStatus.Convert(),
                   deviceData.majorClass.Convert());
    }
}
