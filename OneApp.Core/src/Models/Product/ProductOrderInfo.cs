using System.Text.Json.Serialization;

namespace OneApp.Core.Models.Product
{
    public class ProductOrderInfo
    {
        public ProductOrderInfo()
        {
        }

        /// <summary>
        /// order of products (serial numbers) as in xs:sequence in SOAP request übSettingsData.xml/SetProductOrder
        /// </summary>
        [JsonPropertyName("productorder")]
        public List<string> ProductOrder { get; set; } = new();
    }
}
