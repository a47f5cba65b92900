/*
 * Gathers the zone and system request builders behind one object built from a single
 * BnrProtocolApi. The constructor binds two list links, one for the zone's groups and one for its
 * features, and creates each fixed resource with that same protocol API, so every request it
 * builds resolves against one shared context. SoundGroup and PlayQueueGroup are created lazily
 * under one lock. The Build methods only return requests; the caller sends them, and FeatureSet
 * and GroupTypeSet turn their received arrays into sets in BindBnrContext.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Resources.InputSignal;
using OneApp.Dratedex.Api.Zone.Resources.Playqueue;
using OneApp.Dratedex.Api.Zone.Resources.Snapshot;
using OneApp.Dratedex.Api.Zone.Resources.Sound;
using OneApp.Dratedex.Api.Zone.Resources.Sound.ListeningPreset;
using OneApp.Dratedex.Api.Zone.Resources.Sound.RoomCompensation;
using OneApp.Dratedex.Api.Zone.Resources.Source;
using OneApp.Dratedex.Api.Zone.Resources.Source.ActiveSources;
using OneApp.Dratedex.Api.Zone.Resources.Source.SourceActivation;
using OneApp.Dratedex.Api.Zone.Resources.Stand;
using OneApp.Dratedex.Api.Zone.Resources.System;

namespace OneApp.Dratedex.Api.Zone
{
    /// <summary>
    /// Contexts:
    /// 
    /// "/RalvinexZone/Zone/?list=recursive+groups", available groups
    /// "/RalvinexZone/Zone/?list=recursive+features", available features
    /// 
    /// "/RalvinexZone/Zone/Digits/", POST digit
    /// 
    /// "/RalvinexZone/Zone/{command}", POST body: { (optional) "toBeReleased": true }
    /// "/RalvinexZone/Zone/{command}/Release", POST body: {} // release a command
    /// </summary>
    public class ZoneApi
    {
        /// <summary>
        /// Entry point for zone requests. Fixed resources are built eagerly in the constructor;
        /// SoundGroup and PlayQueueGroup are created on first access.
        /// </summary>
        public const string ServiceName = "RalvinexZone";
        /// <summary>
        /// CommandsApi and the constructor below write this prefix as literals rather than reading
        /// this constant, so changing it does not move those paths.
        /// </summary>
        public const string ZonePath = "/RalvinexZone/Zone/";
        /// <summary>
        /// No trailing slash here; the System resources resolve "./Products/" and "./Settings/"
        /// against this same string, which they also write literally.
        /// </summary>
        public const string SystemPath = "/RalvinexZone/System";

        private readonly BnrProtocolApi _protocolApi;
        private readonly BnrLink<GroupTypeSet> _availableGroupsLink;
        private readonly BnrLink<FeatureSet> _availableFeaturesLink;
        private SoundGroup? _soundGroup;
        private PlayQueueGroup? _playQueueGroup;
        /// <summary>
        /// One lock serves both lazy groups; EnterScope returns a scope that the using block
        /// disposes, so the lock is released even if a group constructor throws.
        /// </summary>
        private readonly System.Threading.Lock _syncLock = new();

        public ZoneApi(BnrProtocolApi protocolApi)
        {
            _protocolApi = protocolApi;
            // "recursive+groups" is a literal query value in the path.
            _availableGroupsLink = new BnrLink<GroupTypeSet>("/RalvinexZone/Zone/?list=recursive+groups")
                .BindParentContext(_protocolApi);
            _availableFeaturesLink = new BnrLink<FeatureSet>("/RalvinexZone/Zone/?list=recursive+features")
                .BindParentContext(_protocolApi);

            // Each resource gets the same protocol API, and because all are assigned here, these
            // properties are never null once construction finishes.
            SystemProductsResource = new SystemProductsResource(_protocolApi);
            SystemSettingsResource = new SystemSettingsResource(_protocolApi);
            SourcesResource = new SourcesResource(this._protocolApi);
            ListeningPresetResource = new ListeningPresetResource(this._protocolApi);
            ActiveSourcesResource = new ActiveSourcesResource(this._protocolApi);
            CommandsApi = new CommandsApi(this._protocolApi);
            SnapshotResource = new SnapshotResource(this._protocolApi);
            RoomCompensationResource = new RoomCompensationResource(this._protocolApi);
            // Target-typed new takes its type from the property being assigned.
            StandResource = new(this._protocolApi);
            InputSignalResource = new(this._protocolApi);
            SourceActivationResource = new SourceActivationResource(this._protocolApi);
        }

        public SoundGroup SoundGroup
        {
            get
            {
                // Double-checked creation: the unlocked check avoids locking after the first call,
                // and ??= inside the lock ensures concurrent first callers share one instance.
                if (_soundGroup == null)
                {
                    using (_syncLock.EnterScope())
                    {
                        _soundGroup ??= new SoundGroup(_protocolApi);
                    }
                }
                // The field is never reset after creation, so every later call returns the same
                // instance.
                return _soundGroup;
            }
        }

        public PlayQueueGroup PlayQueueGroup
        {
            get
            {
                // Same double-checked creation as SoundGroup, sharing the same lock.
                if (_playQueueGroup == null)
                {
                    using (_syncLock.EnterScope())
                    {
                        _playQueueGroup ??= new PlayQueueGroup(_protocolApi);
                    }
                }
                return _playQueueGroup;
            }
        }

        /// <summary>
        /// Assigned once in the constructor; the private setters leave only this class able to
        /// replace them.
        /// </summary>
        public CommandsApi CommandsApi { get; private set; }
        public SourcesResource SourcesResource { get; private set; }
        public ListeningPresetResource ListeningPresetResource { get; private set; }
        public ActiveSourcesResource ActiveSourcesResource { get; private set; }
        public SystemProductsResource SystemProductsResource { get; private set; }
        public SystemSettingsResource SystemSettingsResource { get; private set; }
        public SnapshotResource SnapshotResource { get; private set; }
        public RoomCompensationResource RoomCompensationResource { get; private set; }
        public StandResource StandResource { get; private set; }
        public InputSignalResource InputSignalResource { get; private set; }
        public SourceActivationResource SourceActivationResource { get; private set; }

        /// <summary>
        /// Returns null when the link cannot yet give a request builder.
        /// </summary>
        public BnrRequest<GroupTypeSet>? BuildGetAvailableGroupsRequest()
        {
            // The reply is unwrapped before being read as GroupTypeSet; if it has no "groups"
            // array, GroupTypes stays null rather than empty.
            return _availableGroupsLink.GetRequestBuilder()?
                .UnwrapResponse().Build();
        }

        /// <summary>
        /// Returns null under the same condition as BuildGetAvailableGroupsRequest.
        /// </summary>
        public BnrRequest<FeatureSet>? BuildGetAvailableFeaturesRequest()
        {
            // Any entry that cannot be read as a Feature becomes null, is left out of Features,
            // and logs a warning with the whole array.
            return _availableFeaturesLink.GetRequestBuilder()?
                .UnwrapResponse().Build();
        }
    }
}
