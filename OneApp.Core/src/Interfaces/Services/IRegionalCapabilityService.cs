/*
 * Contract for regional checks, such as Google availability, and for adjusting a CDN address.
 */
namespace OneApp.Core.Interfaces.Services;

public interface IRegionalCapabilityService
{
  Task<bool> IsGoogleAvailableAsync();

  Task<bool> CheckIfUserIsInChinaAsync();

  Task<string> UpdateCdnUriAsync(string uri);
}
