/*
 * Whether TV integration is on, with an optional screen size.
 */
namespace OneApp.Core.Models.Product.TvIntegration;

public class TvIntegrationInfo
{
    public bool IsIntegrated { get; set; }

    public int? ScreenSize { get; set; }
}
