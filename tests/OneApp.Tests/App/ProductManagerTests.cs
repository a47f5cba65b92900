using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Tests.Jobs;
using Xunit;
using static OneApp.Tests.Helpers.SpeakerFavoriteAssignerTests;

namespace OneApp.Tests.App;

/// <summary>The app's product manager, as the app joins it: which product is selected.</summary>
[Collection(AppJoin.Globals)]
public class ProductManagerTests
{
    [Fact]
    public void ASelectableProductThatIsNotOnTheHomePageIsNotSelected()
    {
        using var app = new AppJoin();
        var products = app.Get<IProductManager>();
        var selected = products.SelectedProduct;

        Assert.False(products.SetSelectedProduct(Fake.Of<IProduct>((m, _) => m.Name == "get_CanBeSelected" ? true : null)));

        Assert.Same(selected, products.SelectedProduct);
    }
}
