/*
 * Chooses the localized text shown when Bluetooth permission for product scanning is missing. On
 * Android the text depends on whether the OS version is at least 12.0, iOS uses a single text, and
 * any other platform gets an empty string.
 */
using System;
using OneApp.Core.Models.DeviceInfo;
using OneApp.Strings;

namespace OneApp.Application.Providers;

public static class MissingPermissionTextProvider
{
    public static string GetMissingBLEPermissionTextForScanningProducts(CoreDeviceInformation deviceInformation)
    {
        var missingTextBuilder = string.Empty;

        switch (deviceInformation.PlatformType)
        {
            case PlatformType.Android:
                {
                    // Example: version 11.0 compares below 12.0 and picks the old text.
                    var osVersionIs121OrLater = deviceInformation.DeviceVersion >= new Version(12, 0);
                    missingTextBuilder = osVersionIs121OrLater ? 
                                            FeatureResources.PermissionAndroidBluetoothPermissionNotGrantedNewText : FeatureResources.PermissionAndroidBluetoothPermissionNotGrantedOldText;
                    break;
                }
            case PlatformType.iOS:
                missingTextBuilder = FeatureResources.PermissionIOSBluetoothPermissionNotGrantedText;
                break;
        }

        return missingTextBuilder;
    }
}
