/*
 * Lists up to ten earlier software releases with release notes for the product whose jabber id is
 * passed to the page. View initialization resolves the product, fetches release notes for its
 * product type from the repository, filters them and wraps each in a SoftwareUpdateReleaseInfo
 * while a loading scope is active. The list starts empty and stays empty when nothing is fetched
 * or nothing passes the filter.
 */
using System.Linq;
using OneApp.Application.Factories;
using OneApp.Cloud;
using OneApp.Core.Interfaces.Managers;
using OneApp.PageModels.Base;
using OneApp.Strings;
using OneApp.Utilities.Messaging.SoftwareUpdate;
using System.Collections.Generic;

namespace OneApp.PageModels.Features.Products.Software;

public class EarlierReleasesPageModel : PageViewModelBase
{
    public const string JabberIdKey = "JabberIdKey";

    private readonly IAppManagers _appManagers;
    private readonly IRepository _repository;
    private List<SoftwareUpdateReleaseInfo> _earlierReleases;
    private Core.Interfaces.IProduct? _product;

    public EarlierReleasesPageModel(IAppManagers appManagers, IRepository repository)
    {
        Unfinished.Maintenance.REFACTOR("This should be a ListArchetype");

        PageTitle = FeatureResources.SoftwareEarlierReleases;
        _earlierReleases = new List<SoftwareUpdateReleaseInfo>();
        _appManagers = appManagers;
        _repository = repository;
    }

    public List<SoftwareUpdateReleaseInfo> EarlierReleases
    {
        get => _earlierReleases;
        set => Set(ref _earlierReleases, value);
    }

    public string NoReleasesText => FeatureResources.SoftwareNoEarlierReleases;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        // The indexer requires JabberIdKey in the parameters; an absent key throws instead of
        // returning.
        _product = _appManagers.ProductList.ResolveByJabberId(parameters[JabberIdKey]);
        // The loading scope is disposed when the block ends, including on an exception.
        using (PageLoader.CreateLoadingScope())
        {
            if (_product.ProductType.FirstTypeNumber != null)
            {
                // Guid.Empty is sent when no product type matches the product info.
                var earlierReleasesForProductType = await _repository
                    .GetReleaseNotesForProductTypeAsync(ProductTypeFactory.GetByProductInfo(_product?.ProductInfo)
                         ?.CloudId ?? Guid.Empty);
                if (earlierReleasesForProductType != null && earlierReleasesForProductType.Count > 0)
                {
                    // Keeps releases with release notes that are dated within five years of now or
                    // carry the default date, and whose version is not above the product's current
                    // software; of those, the first ten in repository order are kept.
                    EarlierReleases = earlierReleasesForProductType
                        .Where(release => release.ReleaseNotes?.Length > 0 && (release.Released > DateTime.Now.AddYears(-5) || release.Released == default) && release.OfficialVersion <= _product.ProductInfo.ProductSoftwareVersion())
                        .Take(10)
                        .Select(release => new SoftwareUpdateReleaseInfo(release))
                        .ToList();
                }
            }

            await base.OnViewInitializedAsync(parameters);
        }
    }
}
