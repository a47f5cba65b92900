/*
 * Represents one entry of the system product list and builds delete and modify requests through
 * its own links. The parameterless constructor serves deserialization. The other two constructors
 * build partial payloads for the borrow and integrate requests, which wrap them under the name
 * "products". Each builder returns null when the product came without "_links".
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;
using OneApp.Dratedex.Api.Zone.Resources.Source;

namespace OneApp.Dratedex.Api.Zone.Resources.System
{
    public class SystemProduct : IBnrObject
    {
        public SystemProduct()
        {
        }

        /// <summary>
        /// Sets the borrow fields and IrReroute; Integrate and the descriptive properties stay
        /// null.
        /// </summary>
        public SystemProduct(bool borrowSource, int borrowPriority, IrReroute irReroute)
        {
            BorrowPriority = borrowPriority;
            BorrowSource = borrowSource;
            IrReroute = irReroute;
        }

        /// <summary>
        /// Sets IrReroute to Unknown rather than copying a product's value, and leaves the borrow
        /// fields null.
        /// </summary>
        public SystemProduct(bool integrate)
        {
            IrReroute = IrReroute.Unknown;
            Integrate = integrate;
        }

        [JsonPropertyName("jid")]
        public string? Jid { get; set; }

        [JsonPropertyName("friendlyName")]
        public string? FriendlyName { get; set; }

        [JsonPropertyName("online")]
        public bool? Online { get; set; }

        [JsonInclude]
        [JsonPropertyName("integrate")]
        public bool? Integrate { get; private set; }

        [JsonInclude]
        [JsonPropertyName("borrowSource")]
        public bool? BorrowSource { get; private set; }

        /// <summary>
        /// Excluded from JSON in both directions, so only the borrow constructor ever sets it.
        /// </summary>
        [JsonIgnore]
        public int? BorrowPriority { get; private set; }

        /// <summary>
        /// Has no JsonPropertyName, so its key follows the serializer's naming policy for
        /// PrimaryExperience.
        /// </summary>
        public Experience? PrimaryExperience { get; set; }

        [JsonPropertyName("integrated")]
        public IntegratedInfo? Integrated { get; set; }

        /// <summary>
        /// Written and read as the enum name. Because it is not nullable, a response without
        /// "irReroute" leaves the enum's default value.
        /// </summary>
        [JsonPropertyName("irReroute")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public IrReroute IrReroute { get; set; }

        [JsonPropertyName("_links")]
        public BnrModifyDeleteLinks<EmptyBody>? Links { get; set; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            Links?.BindParentContext(protocolApi, path);
        }

        public BnrRequest<EmptyBody>? BuildDeleteRequest()
        {
            return Links?.GetDeleteRequestBuilder()?.UseDelete().UnwrapResponse().Build();
        }

        public BnrRequest<EmptyBody>? BuildBorrowRequest(bool borrowSource, int borrowPriority)
        {
            // Passes this product's current IrReroute into the payload alongside the new borrow
            // settings.
            var payload = new SystemProduct(borrowSource, borrowPriority, IrReroute);
            return Links?.GetModifyRequestBuilder()?.UsePut(new Wrapper<SystemProduct>(payload, "products")).UnwrapResponse().Build();
        }

        /// <summary>
        /// Builds the body from two Wrapper layers, with the value named "irReroute" inside one
        /// named "products", and uses no SystemProduct payload.
        /// </summary>
        public BnrRequest<EmptyBody>? BuildRerouteRequest(IrReroute irReroute)
        {
            return Links?.GetModifyRequestBuilder()?.UsePut(
                new Wrapper<Wrapper<IrReroute>>(new Wrapper<IrReroute>(irReroute, "irReroute"), "products")).UnwrapResponse().Build();
        }

        public BnrRequest<EmptyBody>? BuildIntegrateRequest(bool integrate)
        {
            var payload = new SystemProduct(integrate);
            return Links?.GetModifyRequestBuilder()?.UsePut(new Wrapper<SystemProduct>(payload, "products")).UnwrapResponse().Build();
        }
    }
}
