/*
 * Holds the DSP filters returned by the zone and passes BindBnrContext on to each of them with the
 * same protocol API and path, so all their links are bound in one call after deserialization.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using OneApp.Dratedex.Api.Common.Links;
using OneApp.Dratedex.Api.Core;

namespace OneApp.Dratedex.Api.Zone.Resources.Sound
{
    public class DspFilterList : IBnrObject
    {
        [JsonPropertyName("dspFilter")]
        [JsonInclude]
        public List<DspFilter>? DspFilters { get; protected set; }

        public DspFilterList()
        {
            DspFilters = null;
        }

        /// <summary>
        /// Does nothing when the payload had no dspFilter array.
        /// </summary>
        public void BindBnrContext(BnrProtocolApi protocolApi, string path)
        {
            if (DspFilters is not null)
            {
                foreach (var dspFilter in DspFilters)
                {
                    dspFilter.BindBnrContext(protocolApi, path);
                }
            }
        }
    }
}
