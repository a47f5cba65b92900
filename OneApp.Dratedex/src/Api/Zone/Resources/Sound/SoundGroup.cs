/*
 * Collects the sound-related resources of a zone behind one object. The constructor creates each
 * resource with the same protocol API, so they share one connection context. The properties are
 * get-only and assigned once here, so the set of resources stays fixed for the group's lifetime.
 * GetGroupType labels the group as Sound for code that handles Group objects generically.
 */
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;
using OneApp.Dratedex.Api.Zone.Resources.Sound.ListeningPreset;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundWall;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundMode;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerEnable;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SoundExplore;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerGroup;
using OneApp.Dratedex.Api.Zone.Resources.Sound.SpeakerWired;
using OneApp.Dratedex.Api.Zone.Resources.Sound.Volume;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    public class SoundGroup : Group
    {
        public VolumeResource VolumeResource { get; }
        public VolumeLevelSpeakerResource VolumeLevelSpeakerResource { get; }
        public VolumeLevelHeadphoneResource VolumeLevelHeadphoneResource { get; }
        public VolumeDefaultLevelResource VolumeDefaultLevelResource { get; }
        public VolumeContinuousSpeakerResource VolumeContinuousSpeakerResource { get; }
        public VolumeContinuousHeadphoneResource VolumeContinuousHeadphoneResource { get; }

        public AdjustmentResource AdjustmentResource { get; }
        public SoundModeResource SoundModeResource { get; }
        public SpeakerGroupResource SpeakerGroupResource { get; }
        public SpeakerDigitalPowerlinkSetupResource SpeakerDigitalPowerlinkSetupResource { get; }
        public SoundWallSetupApi SoundWallSetupApi { get; }
        public ListeningPresetResource ListeningPresetResource { get; }
        public DspFilterResource DspFilterResource { get; }
        public ToneTouchResource ToneTouchResource { get; }
        public SpeakerEnableResource SpeakerEnableResource { get; }
        public SoundExploreResource SoundExploreResource { get; }


        /// <summary>
        /// Each resource receives only protocolApi, so none depends on another and the construction
        /// order carries no meaning.
        /// </summary>
        public SoundGroup(BnrProtocolApi protocolApi) : base(protocolApi)
        {
            VolumeResource = new VolumeResource(protocolApi);
            VolumeLevelSpeakerResource = new VolumeLevelSpeakerResource(protocolApi);
            VolumeLevelHeadphoneResource = new VolumeLevelHeadphoneResource(protocolApi);
            VolumeDefaultLevelResource = new VolumeDefaultLevelResource(protocolApi);
            VolumeContinuousSpeakerResource = new VolumeContinuousSpeakerResource(protocolApi);
            VolumeContinuousHeadphoneResource = new VolumeContinuousHeadphoneResource(protocolApi);

            // AdjustmentResource, DspFilterResource and ToneTouchResource bind their links to
            // "/RalvinexZone/Zone/" inside their own constructors. Creating them here is therefore
            // all they need before their request builders can be called.
            AdjustmentResource = new AdjustmentResource(protocolApi);
            SoundModeResource = new SoundModeResource(protocolApi);
            SpeakerGroupResource = new SpeakerGroupResource(protocolApi);
            SpeakerDigitalPowerlinkSetupResource = new SpeakerDigitalPowerlinkSetupResource(protocolApi);
            SoundWallSetupApi = new SoundWallSetupApi(protocolApi);
            ListeningPresetResource = new ListeningPresetResource(protocolApi);
            DspFilterResource = new DspFilterResource(protocolApi);
            ToneTouchResource = new ToneTouchResource(protocolApi);
            SpeakerEnableResource = new SpeakerEnableResource(protocolApi);
            SoundExploreResource = new SoundExploreResource(protocolApi);
        }

        /// <summary>
        /// Identifies this group as GroupType.Sound to code that works with the Group base type.
        /// </summary>
        public override GroupType GetGroupType() => GroupType.Sound;
    }
}
