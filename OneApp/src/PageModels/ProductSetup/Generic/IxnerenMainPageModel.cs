/*
 * Shows a fixed title, a remote image stretched with the Fill aspect and a description text. Its
 * only action is the hero footer button, whose relay command asks the navigation service to open
 * the join flow. The products passed to the constructor are not read.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Common;
using OneApp.Core.Models.Common.Text;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using ProductInfo = OneApp.Dratedex.Api.Zone.Resources.Source.ProductInfo;

namespace OneApp.PageModels.ProductSetup.Generic
{
    public class IxnerenMainPageModel : ImageTextArchetypeViewModel
    {
        private INavigationService _navigationService;

        public IxnerenMainPageModel(INavigationService navigationService, IEnumerable<ProductInfo> products)
        {
            PageTitle = FeatureResources.IxnerenCommandActionTitle;
            _navigationService = navigationService;
            ImageAspect = ImageAspect.Fill;
            ImageUrl = "https://cdn.example/resource-files/care.png";
            FormattedText = new FormattedText(FeatureResources.IxnerenDescription);

            // The hero button runs OpenJoinIxnerenSheet through a RelayCommand, so the page keeps
            // no state about whether the join flow was opened.
            FooterViewModel.UseHeroButton(FeatureResources.IxnerenJoinTitle, new RelayCommand(OpenJoinIxnerenSheet));
        }

        private void OpenJoinIxnerenSheet()
        {
            _navigationService.NavigateToJoinIxneren(string.Empty);
        }
    }
}
