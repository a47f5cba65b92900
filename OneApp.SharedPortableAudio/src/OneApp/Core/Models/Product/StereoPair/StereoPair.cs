using OneApp.Core.Models.TrueWireless;
using OneApp.SharedPortableAudio.Interfaces;

namespace OneApp.Core.Models.Product.StereoPair
{
    /// <summary>
    /// Holds the two speakers of a stereo pair and the channel last used, so the pair can be
    /// restored on the same side.
    /// </summary>
    public class StereoPair
    {
        public StereoPair(IPortablsolleDex leaderProduct, IPortablsolleDex slavsolleDex, ChannelSettings stereoChannelSetting)
        {
            LeaderProduct = leaderProduct;
            SlavsolleDex = slavsolleDex;
            SetLastStereoSideOrDefaultStereoSide(stereoChannelSetting);
        }

        public IPortablsolleDex LeaderProduct { get; }
        public IPortablsolleDex SlavsolleDex { get; }
        public ChannelSettings LastStereoSide { get; private set; } = ChannelSettings.Left;

        public string LeaderName => LeaderProduct.FriendlyName ?? string.Empty;
        public string SlaveName => SlavsolleDex.FriendlyName ?? string.Empty;

        /// <summary>
        /// Only Left or Right is kept; any other channel leaves LastStereoSide unchanged, which
        /// starts as Left.
        /// </summary>
        public void SetLastStereoSideOrDefaultStereoSide(ChannelSettings channelSetting)
        {
            if (channelSetting == ChannelSettings.Left || channelSetting == ChannelSettings.Right)
                LastStereoSide = channelSetting;
        }
    }
}
