/*
 * Builds POST requests that send Command values and numeric digits to a zone. Run and
 * continuous-run requests share one templated link and differ only in the body: either an empty
 * body, or a toBeReleased flag set to true. The release request posts an empty body to the same
 * command path followed by "/Release". Each builder returns null when its link yields no path
 * binder or request builder.
 */
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone
{
    /// <summary>
    /// The constructor binds three links to one protocol API, and the builders only read them, so
    /// one instance can build any number of requests.
    /// </summary>
    public class CommandsApi
    {
        /// <summary>
        /// Expands to "/RalvinexZone/Zone/{command}"; the tripled braces give one literal pair around
        /// the parameter name. KeyCommand is a const, so using it here in a static initializer
        /// declared before it is fine.
        /// </summary>
        private static readonly string TemplatedPath = $"/RalvinexZone/Zone/{{{KeyCommand}}}";
        /// <summary>
        /// Release path: "/RalvinexZone/Zone/{command}/Release", e.g. ".../Stream/Wind/Release".
        /// </summary>
        private static readonly string TemplatedReleasePath = TemplatedPath + "/Release";

        private const string KeyCommand = "command";
        private const string DigitsPath = "./Digits/";

        private readonly BnrTemplatedLink<EmptyBody> _executeCommandLink;
        private readonly BnrTemplatedLink<EmptyBody> _releaseCommandLink;
        private readonly BnrLink<EmptyBody>          _digitLink;
        
        public CommandsApi(BnrProtocolApi protocolApi)
        {
            _executeCommandLink = new BnrTemplatedLink<EmptyBody>(TemplatedPath).BindParentContext(protocolApi);
            _releaseCommandLink = new BnrTemplatedLink<EmptyBody>(TemplatedReleasePath).BindParentContext(protocolApi);
            // Digits are resolved relative to "/RalvinexZone/Zone/", giving "/RalvinexZone/Zone/Digits/".
            _digitLink = new BnrLink<EmptyBody>(DigitsPath).BindParentContext(protocolApi,"/RalvinexZone/Zone/");
        }

        public BnrRequest<EmptyBody> BuildRunCommandRequest(Command command)
        {
            return BuildCommandRequest(command, false);
        }

        public BnrRequest<EmptyBody> BuildRunCommandContinuousRequest(Command command)
        {
            return BuildCommandRequest(command, true);
        }

        /// <summary>
        /// Uses the same Command.Path as the run requests, so both target the same command. Returns
        /// null if the release link gives no path binder or request builder.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildReleaseCommandRequest(Command command)
        {
            return _releaseCommandLink.GetPathBinder()?.BindParam(KeyCommand, command.Path)
                .GetRequestBuilder()?.UsePost(new EmptyBody()).UnwrapResponse().Build();
        }

        /// <summary>
        /// The digit is not range-checked here. Any int is posted, wrapped with the name "digits".
        /// Unlike the command requests, this chain does not call UnwrapResponse.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildDigitCommandRequest(int digit)
        {
            return _digitLink.GetRequestBuilder()?.
                UsePost(new Wrapper<int>(digit, "digits")).Build();
        }

        private BnrRequest<EmptyBody>? BuildCommandRequest(Command command, bool continuous)
        {
            // Starts as an EmptyBody and is replaced only for continuous commands. It is typed as
            // object so that either body type can be passed to UsePost.
            object bodyToBeSent = new EmptyBody();
            if (continuous)
            {
                bodyToBeSent = new Wrapper<bool>(true, "toBeReleased");
            }
            // The chain stops with null if the link has no path binder, or if the bound path has
            // no request builder.
            return _executeCommandLink.GetPathBinder()?.BindParam(KeyCommand, command.Path)
                .GetRequestBuilder()?.UsePost(bodyToBeSent).UnwrapResponse().Build();
        }
    }
}
