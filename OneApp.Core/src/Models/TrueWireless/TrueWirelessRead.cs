/*
 * Holds a true-wireless status read, as status and channel setting. Both default to Undefined.
 */
namespace OneApp.Core.Models.TrueWireless
{
    public class TrueWirelessRead
    {
        public TWSStatus TwsStatus { get; } = TWSStatus.Undefined;

        public ChannelSettings ChannelSettings { get; } = ChannelSettings.Undefined;

        public TrueWirelessRead()
        {
        }

        /// <summary>
        /// Raw bytes are cast to the enums without any range check, so unknown byte values pass
        /// through as undeclared enum values.
        /// </summary>
        public TrueWirelessRead(byte twsStatus, byte channelSettings)
        {
            TwsStatus = (TWSStatus)twsStatus;
            ChannelSettings = (ChannelSettings)channelSettings;
        }

        public TrueWirelessRead(TWSStatus twsStatus, ChannelSettings channelSettings)
        {
            TwsStatus = twsStatus;
            ChannelSettings = channelSettings;
        }

        public bool IsConnected => TwsStatus == TWSStatus.Connected_As_Master || TwsStatus == TWSStatus.Connected_as_Slave;

        /// <summary>
        /// Paired requires a connection in either role and a defined channel setting. For example,
        /// Connected_As_Master with an Undefined channel setting counts as connected but not
        /// paired.
        /// </summary>
        public bool IsTwsPaired => IsConnected && ChannelSettings != ChannelSettings.Undefined;
    }
}
