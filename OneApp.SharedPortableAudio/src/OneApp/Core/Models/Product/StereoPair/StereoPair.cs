/*
 * Holds a leader and a slave IPortableProduct together with the stereo channel last assigned, and
 * exposes their friendly names with null turned into an empty string.
 */
using OneApp.Core.Models.TrueWireless;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.Core.Models.Product.StereoPair
{
    public class StereoPair
    {
        public StereoPair(IPortableProduct leaderProduct, IPortableProduct slaveProduct, ChannelSettings stereoChannelSetting)
        {
            LeaderProduct = leaderProduct;
            SlaveProduct = slaveProduct;
            SetLastStereoSideOrDefaultStereoSide(stereoChannelSetting);
        }

        public IPortableProduct LeaderProduct { get; }
        public IPortableProduct SlaveProduct { get; }
        public ChannelSettings LastStereoSide { get; private set; } = ChannelSettings.Left;

        public string LeaderName => LeaderProduct.FriendlyName ?? string.Empty;
        public string SlaveName => SlaveProduct.FriendlyName ?? string.Empty;

        /// <summary>
        /// Only Left or Right is stored. Any other ChannelSettings value is ignored and keeps the
        /// previous side, so a constructor given another value leaves LastStereoSide at its Left
        /// default.
        /// </summary>
        public void SetLastStereoSideOrDefaultStereoSide(ChannelSettings channelSetting)
        {
            if (channelSetting == ChannelSettings.Left || channelSetting == ChannelSettings.Right)
                LastStereoSide = channelSetting;
        }
    }
}
