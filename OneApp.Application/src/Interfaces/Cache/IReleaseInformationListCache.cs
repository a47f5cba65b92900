/*
 * Exposes cached ReleaseInformation, read one at a time by product type cloud Guid or as a whole
 * list, with initialization and clearing.
 */
using OneApp.Core.Models.Product;

namespace OneApp.Application.Interfaces.Cache;

public interface IReleaseInformationListCache
{
    Task InitializeAsync();

    ReleaseInformation Get(Guid productTypeCloudId);

    IList<ReleaseInformation> GetAll();

    void ClearAll();
}
