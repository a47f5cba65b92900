/*
 * Shows an intro page for setting speaker roles, with a title, description and meta text, and an
 * image. Its primary button hands control to the setup conductor, which moves on to its next
 * component.
 */
using Microsoft.Maui.Controls;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Common.Text;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.ListeningPosition.Edit;

public class ListeningPositionEditRoleInfoPageModel : ImageTextArchetypeViewModel
{
    public ListeningPositionEditRoleInfoPageModel()
    {
        FooterViewModel.UsePrimaryButton(
            FeatureResources.GeneralBegin,
            new Command(Next));
        PageTitle = FeatureResources.SetRoles;

        FormattedText = new FormattedText(FeatureResources.SetRolesDescription);
        FormattedMetaText = new FormattedText(FeatureResources.SetRolesDescriptionMeta);

        ExternalSpeakerAssetName = "ListeningPositionRolesIntro";
        ImageAspect = ImageAspect.Aspect23By17;
    }

    public override bool TopContentHasSideMargins => false;

    /// <summary>
    /// Runs as async void because a Command invokes it, so an exception from NextComponentAsync is
    /// not caught here.
    /// </summary>
    private async void Next() => await SetupConductor.NextComponentAsync();
}
