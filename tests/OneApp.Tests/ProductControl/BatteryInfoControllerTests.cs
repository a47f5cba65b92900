using OneApp.Application.Interfaces.Managers;
using OneApp.Controllers.Battery;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Interfaces.Product.Battery;
using OneApp.Interfaces;
using OneApp.Syrotec.Interfaces;
using OneApp.Tests.Helpers;
using Xunit;

namespace OneApp.Tests.ProductControl;

public class BatteryInfoControllerTests
{
    public interface IChargerBatteryManager : IProductBatteryManager, IProductChargerManager
    {
    }

    [Fact]
    public async Task TheBatteryAlertActionOpensTheUnsupportedChargerSheet()
    {
        var sheets = new List<ListSheetModel>();
        var sheetManager = SpeakerFavoriteAssignerTests.Fake.Of<ISheetManager>((m, a) =>
        {
            if (m.Name == nameof(ISheetManager.DisplayListSheetAsync))
            {
                sheets.Add((ListSheetModel)a[0]);
            }

            return m.ReturnType == typeof(Task) ? Task.CompletedTask : null;
        });
        var battery = SpeakerFavoriteAssignerTests.Fake.Of<IChargerBatteryManager>((_, _) => null);
        var product = SpeakerFavoriteAssignerTests.Fake.Of<IProduct>((m, _) => m.Name == "get_BatteryManager" ? battery : null);
        var controller = new AppPageAndProductControlRalvinexBatteryInfoController(new Lazy<ISheetManager>(sheetManager),
            SpeakerFavoriteAssignerTests.Fake.Of<ICaseManager>((_, _) => null), SpeakerFavoriteAssignerTests.Fake.Of<ISyrotecDialogManager>((_, _) => null));
        controller.SupplyWithProduct(product);

        controller.UiBatteryInfoVm.AlertActionCommand!.Execute(null);
        for (var i = 0; i < 50 && sheets.Count == 0; i++)
        {
            await Task.Delay(20);
        }

        Assert.Single(sheets);
    }
}
