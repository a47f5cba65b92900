/*
 * Builds requests that read and change which sources are active in the zone. The constructor makes
 * three links, all bound to "/RalvinexZone/Zone/". One GETs ActiveSources, one takes POSTs of
 * ActiveSources bodies for the primary, secondary, legacy and radio variants, and one POSTs
 * listener lists to the primary experience. The delete builders instead create a new link on each
 * call, bound through the inherited ProtocolApi. Builders that take a nullable string return null
 * when it is null.
 */
using System;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Source.ActiveSources
{
    public class ActiveSourcesResource : Core.Resource
    {
        /// The relative path to this resource
        public const string Path = "./ActiveSources/";

        public const string CreatePath = "./primaryExperience/";

        /// The relative path to this resource for the primary experience
        public const string PrimaryExperiencePath = "./ActiveSources/primaryExperience/";

        /// <summary>
        /// _getLink and _modifyLink share Path and differ only in the response type they
        /// deserialize.
        /// </summary>
        private readonly BnrLink<ActiveSources> _getLink;
        private readonly BnrLink<EmptyBody> _modifyLink;
        private readonly BnrLink<EmptyBody> _createLink;

        /// <summary>
        /// A link's path is resolved against "/RalvinexZone/Zone/", so "./ActiveSources/" refers to
        /// the ActiveSources resource of the zone.
        /// </summary>
        public ActiveSourcesResource(BnrProtocolApi protocolApi) : base(protocolApi)
        {
            _getLink = new BnrLink<ActiveSources>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
            _modifyLink = new BnrLink<EmptyBody>(Path).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
            _createLink = new BnrLink<EmptyBody>(PrimaryExperiencePath).BindParentContext(protocolApi, "/RalvinexZone/Zone/");
        }

        public override Feature? GetRequiredFeature() => null;

        public BnrRequest<ActiveSources>? BuildGetRequest()
        {
            return _getLink.GetRequestBuilder()?.UseGet().UnwrapResponse(false).Build();
        }

        /// <summary>
        /// Only the primary experience is passed to ActiveSources here.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildModifyPrimaryExperience(BnrSource bnrSource)
        {
            return
                _modifyLink.GetRequestBuilder()?
                    .UsePost(new ActiveSources(new ActiveSourceExperience(bnrSource))).UnwrapResponse(false)
                    .Build();
        }

        /// <summary>
        /// The named argument sets only the secondary experience.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildModifySecondaryExperience(BnrSource bnrSource)
        {
            return
                _modifyLink.GetRequestBuilder()?
                    .UsePost(new ActiveSources(secondaryExperience: new ActiveSourceExperience(bnrSource))).UnwrapResponse(false)
                    .Build();
        }

        /// <summary>
        /// Sends both experiences in one POST rather than two separate requests.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildModifyExperieces(BnrSource primaryExperienceBnrSource, BnrSource secondaryExperienceBnrSource)
        {
            var data = new ActiveSources(new ActiveSourceExperience(primaryExperienceBnrSource), new ActiveSourceExperience(secondaryExperienceBnrSource));
            return _modifyLink.GetRequestBuilder()?.UsePost(data).UnwrapResponse(false).Build();
        }

        /// <summary>
        /// POSTs a listener list holding one Listener for listenerJid to the primary experience
        /// path.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildExpandExperienceRequest(string listenerJid)
        {
            return _createLink.GetRequestBuilder()?.UsePost(new OneApp.Dratedex.Api.Zone.Resources.Source.ListenerList(new Listener(listenerJid))).UnwrapResponse(false).Build();
        }

        public BnrRequest<EmptyBody>? BuildDeleteListenerRequest(string? listenerJid)
        {
            if (listenerJid is null)
            {
                return null;
            }

            // The jid is escaped with Uri.EscapeDataString before it goes into the query. For
            // example, "a b@c" becomes "a%20b%40c", giving the path
            // "./ActiveSources/primaryExperience/?jid=a%20b%40c". A new link is built on each call
            // because the query changes.
            var deleteLink = new BnrLink<EmptyBody>($"{PrimaryExperiencePath}?jid={Uri.EscapeDataString(listenerJid)}")
                .BindParentContext(ProtocolApi, "/RalvinexZone/Zone/");

            return deleteLink.GetRequestBuilder()?.UseDelete().Build();
        }

        public BnrRequest<EmptyBody>? BuildDeletePrimaryExperience()
        {
            var deleteLink = new BnrLink<EmptyBody>(PrimaryExperiencePath)
                .BindParentContext(ProtocolApi, "/RalvinexZone/Zone/");

            return deleteLink.GetRequestBuilder()?.UseDelete().Build();
        }

        /// <summary>
        /// Sends the source string inside ActiveSourcesLegacy instead of an ActiveSourceExperience;
        /// a null source returns null without touching the link.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildModifyPrimaryMk1Request(string? source)
        {
            if (source is null)
            {
                return null;
            }

            return
                _modifyLink.GetRequestBuilder()?
                    .UsePost(new ActiveSources(new ActiveSourcesLegacy(source))).UnwrapResponse(false)
                    .Build();
        }

        /// <summary>
        /// ContentId carries radioId alongside the primary experience in the same POST body.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildStartRadioExperienceRequest(BnrSource bnrSource, string radioId)
        {
            var data = new ActiveSources(new ActiveSourceExperience(bnrSource))
            {
                ContentId = radioId
            };

            return _modifyLink.GetRequestBuilder()?.UsePost(data).UnwrapResponse(false).Build();
        }
    }
}
