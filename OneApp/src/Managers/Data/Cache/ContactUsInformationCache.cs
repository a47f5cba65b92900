/*
 * Caches the contact-us call information for 24 hours under the file key
 * "ContactUsInformationCache", creating its own StorageService instance rather than receiving one.
 * GetDto and SetDto simply forward to the expiring cache's Get and Set.
 */
using System;
using OneApp.Application.Interfaces.Cache;
using OneApp.Cloud.DTO.Support;
using OneApp.Services;

namespace OneApp.Managers.Data.Cache;
public class ContactUsInformationCache : CacheWithExpiry<CallUsInformationDto>, IContactUsInformationCache
{
    public ContactUsInformationCache() : base(new StorageService(), "ContactUsInformationCache", TimeSpan.FromHours(24))
    {
    }

    public CallUsInformationDto? GetDto()
    {
        return Get();
    }

    public void SetDto(CallUsInformationDto dto)
    {
        Set(dto);
    }
}
