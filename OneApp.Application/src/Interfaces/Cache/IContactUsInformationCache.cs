/*
 * Holds one CallUsInformationDto, which callers store with SetDto and read back with GetDto.
 */
using OneApp.Cloud.DTO.Support;

namespace OneApp.Application.Interfaces.Cache;

public interface IContactUsInformationCache
{
    CallUsInformationDto GetDto();

    void SetDto(CallUsInformationDto dto);
}
