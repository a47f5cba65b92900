/*
 * Holds the wired, wireless and masterlink delay values and builds requests that change them
 * through the object's own modify link. Each builder creates a fresh SystemNetworkDelay from the
 * current values, with one or all of them replaced, so the instance itself is left unchanged. The
 * links are bound through BindBnrContext with the path the object was read from. Every builder
 * returns null when "_links" was absent.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.System
{
    public class SystemNetworkDelay : IBnrObject
    {
        public SystemNetworkDelay(int wired, int wireless, int masterlink)
        {
            Wired = wired;
            Wireless = wireless;
            Masterlink = masterlink;
        }

        /// <summary>
        /// No JsonPropertyName is given, so the JSON keys follow the serializer's naming policy for
        /// Wired, Wireless and Masterlink.
        /// </summary>
        [JsonInclude] public int Wired { get; private set; }
        [JsonInclude] public int Wireless { get; private set; }
        [JsonInclude] public int Masterlink { get; private set; }

        [JsonInclude] [JsonPropertyName("_links")] private BnrModifyDeleteLinks<EmptyBody>? Links { get; set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            Links?.BindParentContext(protocolApi, path);
        }

        /// <summary>
        /// Posts the three current values back unchanged and unwrapped. The single-value builders
        /// instead PUT them inside a "networkDelay" wrapper.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildResetRequest()
        {
            var payload = new SystemNetworkDelay(Wired, Wireless, Masterlink);
            return Links?.GetModifyRequestBuilder()?.UsePost(payload).UnwrapResponse().Build();
        }

        /// <summary>
        /// Replaces all three values in one PUT. The payload is sent bare, without the
        /// "networkDelay" wrapper.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildModifyRequest(int wired, int wireless, int masterlink)
        {
            var payload = new SystemNetworkDelay(wired, wireless, masterlink);
            return Links?.GetModifyRequestBuilder()?.UsePut(payload).UnwrapResponse().Build();
        }

        /// <summary>
        /// Example: with Wired 10, Wireless 20 and Masterlink 30, calling
        /// BuildModifyWiredRequest(15) sends 15, 20 and 30, so the other two values are resent as
        /// last read.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildModifyWiredRequest(int wired)
        {
            var payload = new SystemNetworkDelay(wired, Wireless, Masterlink);
            return Links?.GetModifyRequestBuilder()?.UsePut(new Wrapper<SystemNetworkDelay>(payload, "networkDelay")).UnwrapResponse().Build();
        }

        public BnrRequest<EmptyBody>? BuildModifyWirelessRequest(int wireless)
        {
            return Links?.GetModifyRequestBuilder()?.UsePut(new Wrapper<SystemNetworkDelay>(
                new SystemNetworkDelay(Wired, wireless, Masterlink), "networkDelay")).UnwrapResponse().Build();
        }

        public BnrRequest<EmptyBody>? BuildModifyMasterlinkRequest(int masterlink)
        {
            return Links?.GetModifyRequestBuilder()?.UsePut(new Wrapper<SystemNetworkDelay>(
                new SystemNetworkDelay(Wired, Wireless, masterlink), "networkDelay")).UnwrapResponse().Build();
        }
    }
}
