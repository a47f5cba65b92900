/*
 * Represents a minimum and maximum pair with an optional modify link. After BindBnrContext binds
 * that link, BuildModifyRangeRequest PUTs a new Range wrapped under "range", and it returns null
 * if no link was received.
 */
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound.Volume
{
    public class Range : IBnrObject
    {
        private const string WrapperKey = "range";

        public Range()
        {
        }

        public Range(int minimum, int maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        /// <summary>
        /// Init-only: values come from JSON or the constructor and then stay fixed, so a changed
        /// range is sent as a new object rather than by changing this one.
        /// </summary>
        [JsonPropertyName("_links")] public BnrModifyLink<EmptyBody>? ModifyLink { get; init; }
        public int? Minimum { get; init; }
        public int? Maximum { get; init; }

        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            ModifyLink?.BindParentContext(protocolApi, path);
        }

        public BnrRequest<EmptyBody>? BuildModifyRangeRequest(int minimum, int maximum)
        {
            var range = new Wrapper<Range>(new Range(minimum, maximum), WrapperKey);

            return ModifyLink?.GetRequestBuilder()?.UnwrapResponse(false).UsePut(range).Build();
        }
    }
}
