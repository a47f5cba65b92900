/*
 * Product guide page with no behaviour of its own: its only member is a constructor that hands the
 * page model to the ListArchetype base, so everything the page shows comes from that base.
 */
using OneApp.Controls.Providers;
using OneApp.Controls.Views.Common;
using OneApp.Extensions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Support;
using OneApp.Styles;
using OneApp.Views.ListItems;

namespace OneApp.Pages.ProductSetup.Support;
    
public class ProductGuidePage : ListArchetype
{
    public ProductGuidePage(ProductGuidePageModel model) : base(model) { }
}
