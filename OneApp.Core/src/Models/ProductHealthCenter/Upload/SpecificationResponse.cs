using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace OneApp.Core.Models.ProductHealthCenter.Upload
{

    /// <summary>
    /// The model for the response from the ProductHealthCenter.
    /// Contains data about id, uploadUrl and headers.
    /// </summary>
    public class SpecificationResponse
    {
        /// <summary>
        /// Unique id for the set of debugMessageFiles. Split with "_", by the internal DDM.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// The url to where the product should upload to.
        /// </summary>
        [JsonPropertyName("uploadUrl")]
        public string UploadUrl { get; set; }

        /// <summary>
        /// The expected http-method for the upload to the uploadUrl.
        /// </summary>
        [JsonPropertyName("httpMethod")]
        public string HttpMethod { get; set; }

        /// <summary>
        /// The headers that has to be set with the call to the uploadUrl.
        /// </summary>
        [JsonPropertyName("headers")]
        public Dictionary<string, string> Headers { get; set; }
    }
}
