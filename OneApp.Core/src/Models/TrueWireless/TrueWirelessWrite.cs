/*
 * Describes a true-wireless write: a command plus an optional channel-switch body.
 */
namespace OneApp.Core.Models.TrueWireless
{
    public class TrueWirelessWrite
    {
        public TrueWirelessWrite(TWSWriteCommand tWSWriteCommand, TWSChannelSwitchCmdBody? commandBody = null)
        {
            TWSWriteCommand = tWSWriteCommand;
            CommandBody = commandBody;
        }

        public TWSWriteCommand TWSWriteCommand { get; }

        public TWSChannelSwitchCmdBody? CommandBody { get; }
    }

    public class TWSChannelSwitchCmdBody
    {
        /// <summary>
        /// The body payload is the single byte of the chosen channel setting's enum value; the
        /// setting is kept alongside it.
        /// </summary>
        public TWSChannelSwitchCmdBody(ChannelSettings channelSwitch)
        {
            Content = [(byte)channelSwitch];
            ChannelSettings = channelSwitch;
        }

        public ChannelSettings ChannelSettings { get; private set; }

        public byte[] Content { get; private set; }
    }
}
