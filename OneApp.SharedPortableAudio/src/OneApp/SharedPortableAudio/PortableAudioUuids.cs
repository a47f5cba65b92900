/*
 * Keeps the GATT service and characteristic UUIDs used to reach portable audio products over BLE
 * in one place. Short 16-bit ids are widened to full UUIDs through Plugin.BLE's UuidFromPartial,
 * and the vendor UUIDs are parsed from text. All values are computed once, when the class is first
 * touched, and every getter then returns the same value.
 */
using Plugin.BLE.Abstractions.Extensions;

namespace OneApp.SharedPortableAudio
{
    public static class PortableAudioUuids
    {
        /// <summary>
        /// UuidFromPartial places the 16-bit id into the Bluetooth base UUID, so this property and
        /// the next four compare equal to the full UUIDs a device reports for those short ids.
        /// </summary>
        public static Guid AudioControlServiceGuid { get; } = GuidExtension.UuidFromPartial(0xFE89);
       
        /// <summary>
        /// 0x180F and 0x2A19 are the Bluetooth SIG assigned numbers for the Battery service and its
        /// Battery Level characteristic.
        /// </summary>
        public static Guid BatteryServiceGuid { get; } = GuidExtension.UuidFromPartial(0x180F);

        public static Guid BatteryLevelPercentGuid { get; } = GuidExtension.UuidFromPartial(0x2A19);

        public static Guid FactoryTestServiceGuid { get; } = GuidExtension.UuidFromPartial(0xFFE0);

        public static Guid FactoryTestGuid { get; } = GuidExtension.UuidFromPartial(0xFFC1);

        /// <summary>
        /// The "d" format needs 32 hex digits in 8-4-4-4-12 groups, with hyphens and no braces. A
        /// malformed string throws during type initialization, and then every member of this class
        /// becomes unusable.
        /// </summary>
        public static Guid DeviceInformationExtensionGuid { get; }
            = Guid.ParseExact("3BA91C2E-8B08-4C27-9D4E-4936A793FCFB", "d");

        public static Guid PowerManagementGuid { get; }
            = Guid.ParseExact("7DD2F744-16C4-4C58-88A4-0FAFECC78343", "d");

        public static Guid VolumeGuid { get; }
            = Guid.ParseExact("44FA50B2-D0A3-472E-A939-D80CF17638BB", "d");

        public static Guid AudioControlAndStatusGuid { get; }
            = Guid.ParseExact("4446CF5F-12F2-4C1E-AFE1-B15797535BA8", "d");

        public static Guid TrueWirelessStatusGuid { get; }
            = Guid.ParseExact("D5B5E4C2-D2A7-4EEC-A2D0-6225033A4CAF", "d");

        public static Guid ToneTouchCoefficientsGuid { get; }
            = Guid.ParseExact("95C09F26-95A4-4597-A798-B8E408F5CA66", "d");

        public static Guid OtaGuid { get; }
            = Guid.ParseExact("FA302D24-D775-4343-B9ED-8CC68ACE3284", "d");

        public static Guid SpeakerFunctionConfigurationGuid { get; }
            = Guid.ParseExact("0E1E75ED-8E2F-4343-B36E-C4FD7EADAFBF", "d");

        public static Guid ActionAndNotifyGuid { get; }
            = Guid.ParseExact("4A75C20F-13BD-44A1-B39D-A70F86F607A2", "d");

        public static Guid AlarmGuid { get; }
            = Guid.ParseExact("5F189E51-C6D2-4FFA-8481-0F80EC3A5B69", "d");

        public static Guid CurrentTimeGuid { get; }
            = Guid.ParseExact("8F5C9932-861F-4792-8C3D-E8822BE11225", "d");

        public static Guid HeadphoneFunctionConfigurationGuid { get; }
            = Guid.ParseExact("EDA1E25F-BE65-4D3C-AE8A-23BBAA713773", "d");

        /// <summary>
        /// Differs from AlarmGuid only in the last five hex digits, so a small slip when editing
        /// either one can make the two collide.
        /// </summary>
        public static Guid WirelessChargingGuid { get; }
            = Guid.ParseExact("5F189E51-C6D2-4FFA-8481-0F80EC3BE201", "d");

        public static Guid ProximitySensorConfiguration { get; }
            = Guid.ParseExact("BC243D94-7F7E-44FB-9B59-A45EB5A5CAA2", "d");

        public static Guid LeftRightBatteryConfigurationGuid { get; }
            = Guid.ParseExact("2B6DBFDC-E5CD-4E52-868D-6ED971D771EC", "d");

        public static Guid AncPresetsGuid { get; }
            = Guid.ParseExact("59D8C3DD-0BCE-4183-902A-5FE4EFF53E6F", "d");

        public static Guid BatteryExtendedGuid { get; }
            = Guid.ParseExact("49F11702-7DAA-44A0-9561-E20004715368", "d");

        public static Guid PeerPairingGuid { get; }
            = Guid.ParseExact("9C723392-9C07-4295-9FB3-050252D8502B", "d");

        public static Guid ProofOfOwnershipGuid { get; }
            = Guid.ParseExact("58CBDDA0-EF99-4FFC-BA01-3DE7C4865B2E", "d");

        public static Guid HardwareUIGuid { get; }
            = Guid.ParseExact("C8E17800-97BF-4C80-99EB-003C4F77574C", "d");

        public static Guid BluetoothManagementGuid { get; }
            = Guid.ParseExact("661AE126-8F5D-4EB3-B7E3-830A4A317848", "d");

        public static Guid PromptTonesOrNoneGuid { get; }
            = Guid.ParseExact("22AE5AF2-2D04-4BF2-AEF5-BC1E10BB4889", "d");

        public static Guid PanicLogsGuid { get; }
            = Guid.ParseExact("C87B0A3C-5CA3-43B0-B86B-0F72D1B926B8", "d");

        public static Guid VoiceLanguageGui { get; }
            = Guid.ParseExact("351802C2-C37D-459F-815E-4118BC071533", "d");
    }
}
