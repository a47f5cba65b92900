/*
 * Builds a plain-text report of the Bluetooth LE devices connected through the plugin's shared
 * adapter: a header line, then one line per device with its name, serial and case flag, or a
 * single "None" line.
 */
using OneApp.SharedPlatforms.Extensions;
using Plugin.BLE;
using Plugin.BLE.Abstractions.Contracts;
using System.Text;

namespace OneApp.Application.Developer.Bluetooth;

public static class DeveloperBlePluginHelper
{
    public static string GetAllConnectedDevicesAsText()
    {
        var btrDevicesText = new StringBuilder();
        btrDevicesText.AppendLine("Connected devices:");
        // The connected-device collection is read twice, once for this emptiness check and once
        // more for the loop.
        if (CrossBluetoothLE.Current.Adapter.ConnectedDevices.Any())
        {
            foreach (IDevice? device in CrossBluetoothLE.Current.Adapter.ConnectedDevices)
            {
                btrDevicesText.AppendLine($"name={device.Name}, serial={device.GetSerial()}, isCase={device.IsCase()}");
            }
        }
        else
        {
            btrDevicesText.AppendLine("None");
        }

        return btrDevicesText.ToString();
    }
}
