/*
 * Zone-level play pointer access that needs no fetched queue, because both links are fixed at
 * construction to ./PlayQueue/PlayPointer under /RalvinexZone/Zone/. One link reads the pointer
 * with GET. The other changes it with a POST of a PlayPointer wrapped under playPointer.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Playqueue
{
    public class PlayPointerResource : Core.Resource
    {
        public const string Path = "./PlayQueue/PlayPointer";

        /// <summary>
        /// Both links use the same path and differ only in the response type the request is built
        /// for.
        /// </summary>
        private readonly BnrLink<PlayPointer> _selfLink;
        private readonly BnrLink<EmptyBody> _modifyLink;

        public PlayPointerResource(BnrProtocolApi protocolApi) : base(protocolApi)
        {
            _selfLink = new BnrLink<PlayPointer>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
            _modifyLink = new BnrLink<EmptyBody>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        }

        /// <summary>
        /// Reports Feature.PlayqueuePlaypointer as the feature this resource depends on.
        /// </summary>
        public override Feature? GetRequiredFeature() => Feature.PlayqueuePlaypointer;

        /// <summary>
        /// Returns a new GET request for the play queue pointer.
        /// </summary>
        /// <returns>A new <see cref="BnrRequest{PlayPointer}"/>.</returns>
        public BnrRequest<PlayPointer> BuildGetRequest() =>
            _selfLink.GetRequestBuilder()?.UseGet()
                .UnwrapResponse()
                .Build();

        /// <summary>
        /// Sends both fields. For example, seek 30 on item "a" posts playPointer with
        /// playQueueItemId "a" and position 30. The result is null if the link gives no builder.
        /// </summary>
        public BnrRequest<EmptyBody> BuildModifySeekPositionRequest(int newSeekPosition, string playQueueItemId) =>
            _modifyLink.GetRequestBuilder()?
                .UsePost(new Wrapper<PlayPointer>(new PlayPointer(playQueueItemId, newSeekPosition), "playPointer"))
                .UnwrapResponse(false, 1)
                .Build();

        public BnrRequest<EmptyBody> BuildModifyPlayNowIdRequest(string newPlayNowId)
        {
            // A null id yields no request at all. A non-null id is posted with position 0, set by
            // the single-argument PlayPointer constructor.
            return newPlayNowId == null
                ? null
                : _modifyLink.GetRequestBuilder()?
                    .UsePost(new Wrapper<PlayPointer>(new PlayPointer(newPlayNowId), "playPointer"))
                    .UnwrapResponse(false, 1)
                    .Build();
        }
    }
}
