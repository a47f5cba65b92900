/*
 * Describes headphone volume state (range, level, mute, default level and continuous level action)
 * and builds requests for the headphone mute value. The constructor creates two links on
 * MutedPath, but they resolve only once BindBnrContext binds them, together with the nested Range,
 * to a protocol API and path. The get link reads a VolumeMuted and the modify link PUTs one.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume
{
    public class HeadphoneInfo : IBnrObject
    {
        public const string MutedPath = "./Headphone/Muted";

        /// <summary>
        /// JsonIgnore keeps these links out of the serialized headphone info.
        /// </summary>
        [JsonIgnore] private readonly BnrLink<VolumeMuted>? _getVolumeMutedLink;
        [JsonIgnore] private readonly BnrLink<EmptyBody>? _modifyVolumeMutedLink;

        public HeadphoneInfo()
        {
            _getVolumeMutedLink = new BnrLink<VolumeMuted>(MutedPath);
            _modifyVolumeMutedLink = new BnrLink<EmptyBody>(MutedPath);
        }

        public Range? Range { get; set; }
        public int? Level { get; set; }
        public bool? Muted { get; set; }
        public int? DefaultLevel { get; set; }
        public string? ContinuousLevelAction { get; set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            Range?.BindBnrContext(protocolApi, path);
            _getVolumeMutedLink?.BindParentContext(protocolApi, path);
            _modifyVolumeMutedLink?.BindParentContext(protocolApi, path);
        }

        public BnrRequest<VolumeMuted>? BuildGetVolumeMutedRequest()
        {
            return _getVolumeMutedLink?.GetRequestBuilder()?.UseGet().UnwrapResponse(false).Build();
        }

        /// <summary>
        /// The body is a new VolumeMuted carrying newValue; null when the link yields no builder.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildModifyVolumeMutedRequest(bool newValue)
        {
            return _modifyVolumeMutedLink?.GetRequestBuilder()?.UsePut(new VolumeMuted(newValue)).UnwrapResponse(false)
                .Build();
        }
    }
}
