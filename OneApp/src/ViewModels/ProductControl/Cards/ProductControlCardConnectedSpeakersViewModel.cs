/*
 * Card that asks the user to connect speakers. Visibility rests on the product's connected-speaker
 * list, and the card stays hidden when that list is null. For the EZ4 product type, the card shows
 * only if both outputs "pl1l" and "pl1r" are online and each has no type or the type "Other". For
 * every other product type, the card shows only when the list is empty. Tapping it starts speaker
 * identification setup, marked as started from product control.
 */
using OneApp.Application.Factories;
using OneApp.Application.Providers.ProductSetup;
using OneApp.Application.Services;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Product.Output;
using OneApp.Strings;
using OneApp.ViewModels.ProductControl.Cards.Base;

namespace OneApp.ViewModels.ProductControl.Cards;

public class ProductControlCardConnectedSpeakersViewModel : ProductControlCardBaseViewModel
{
    public ProductControlCardConnectedSpeakersViewModel(IProduct product)
        : base(product)
    {
    }

    public override string Text => FeatureResources.GeneralConnectSpeakers;
    public override ImageType? ImageType => OneApp.Core.Models.Images.ImageType.ConnectSpeakerUSBC;

    public async override Task<bool> ShouldBeShownAsync()
    {
        var connectedSpeakers = await Product.Output.GetConnectedSpeakersAsync(false);
        // A null list hides the card for every product type.
        if(connectedSpeakers is not null)
        {
            if(Product.ProductType.Equals(ProductTypeFactory.AllProducts.EZ4))
            {
                var leftSpeaker = connectedSpeakers.FirstOrDefault(x => x.Id == "pl1l" && x.Status == OutputStatus.Online);
                var rightSpeaker = connectedSpeakers.FirstOrDefault(x => x.Id == "pl1r" && x.Status == OutputStatus.Online);
                // All four conditions must hold. For example, if both are online with types null
                // and "Other", the card shows. If the right one is offline or typed as anything
                // else, it does not.
                if (leftSpeaker is not null && rightSpeaker is not null &&
                    (leftSpeaker.Type is null || leftSpeaker.Type == "Other") &&
                    (rightSpeaker.Type is null || rightSpeaker.Type == "Other"))
                {
                    return true;
                }

            }
            else if(connectedSpeakers.Count == 0)
            {
                return true;
            }
        }

        // Reached whenever the card is hidden, including the EZ4 case where the pair check fails.
        HaveBeenShown();
        return false;
    }

    public override void OnTap()
    {
        base.OnTap();
        // The returned task is not awaited, so the tap returns before setup begins or finishes.
        ServiceHelper.GetService<IProductSetupInitializer>()
            .InitializeWisaPowerLinkSpeakerIdentificationFromSettingsAsync(Product, Core.Models.Enums.SetupStartType.FromProductControl);
    }
}
