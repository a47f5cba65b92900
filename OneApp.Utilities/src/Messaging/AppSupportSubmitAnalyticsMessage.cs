using System.Text.Json.Nodes;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Core.Models.Product;

namespace OneApp.Utilities.Messaging;

/// <summary>
/// This message is for submitted app support tickets for the analytical purpose
/// </summary>
public class AppSupportSubmitAnalyticsMessage : AnalyticsMessage
{
    private readonly string _product;
    /// <summary>
    /// Always 1; each message stands for one submitted support request.
    /// </summary>
    private int _numberOfSubmittedTickets;

    /// <summary>
    /// The analytical message for a submitted app support ticket.
    /// </summary>
    /// <param name="eventType"> The enum <see cref="AnalyticTypes"/> type of the event </param>
    /// <param name="productInfo"> The related <see cref="ProductType"/> object </param>
    [Obsolete("Obsolete")]
    public AppSupportSubmitAnalyticsMessage(AnalyticTypes eventType, ProductType? productInfo)
        : base(eventType)
    {
        _numberOfSubmittedTickets = 1;
        // A missing product becomes an empty string, which means no Product entry is added to the
        // properties.
        _product = productInfo != null ? productInfo.FamilyName : string.Empty;
    }

    /// <summary>
    /// Implementing abstract property for adding ticket info to analytic
    /// </summary>
    public override Dictionary<string, JsonNode?> GetProperties
    {
        get
        {
            var returnDictionary = new Dictionary<string, JsonNode?>
            {
                { "NumberOfSubmittedTickets", _numberOfSubmittedTickets }
            };

            // If product name exists, add it
            if (_product != string.Empty)
            {
                returnDictionary.Add("Product", _product);
            }

            return returnDictionary;
        }
    }

    /// <summary>
    /// Creates 'App support submitted' message
    /// </summary>
    /// <returns>The instance of <see cref="AppSupportSubmitAnalyticsMessage"/></returns>
    public static AppSupportSubmitAnalyticsMessage AppSupportSubmit()
    {
        return new AppSupportSubmitAnalyticsMessage(AnalyticTypes.AppSupportSubmit, null);
    }

    /// <summary>
    /// Creates 'App support for specific product submitted' message
    /// </summary>
    /// <param name="product">A <see cref="ProductType"/> object</param>
    /// <returns>The instance of <see cref="AppSupportSubmitAnalyticsMessage"/></returns>
    public static AppSupportSubmitAnalyticsMessage AppSupportSubmitProduct(ProductType product)
    {
        return new AppSupportSubmitAnalyticsMessage(AnalyticTypes.AppSupportSubmitProductSpecific, product);
    }
}
