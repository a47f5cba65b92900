/*
 * Maps software update releases and their release notes between cloud DTOs and core models in both
 * directions. Only the release mapping changes a value: the DTO's version string becomes a
 * System.Version and back, while the notes mapping copies its three fields unchanged.
 */
using OneApp.Cloud.DTO.SoftwareUpdate;
using OneApp.Core.Models.SoftwareUpdate;

namespace OneApp.Cloud.Extensions
{
    internal static class SoftwareUpdateExtensions
    {
        internal static SoftwareUpdateRelease ToModel(this SoftwareUpdateReleaseDto dto)
        {
            return new SoftwareUpdateRelease
            {
                Id = dto.Id,
                OfficialVersion = System.Version.TryParse(dto.OfficialVersion, out var v) ? v : null,
                Name = dto.Name,
                ReleaseNotes = dto.ReleaseNotes,
                Released = dto.Released
            };
        }

        internal static SoftwareUpdateReleaseDto ToDto(this SoftwareUpdateRelease model)
        {
            return new SoftwareUpdateReleaseDto
            {
                Id = model.Id,
                OfficialVersion = model.OfficialVersion?.ToString(),
                Name = model.Name,
                ReleaseNotes = model.ReleaseNotes,
                Released = model.Released
            };
        }

        internal static SoftwareUpdateReleaseNotes ToModel(this SoftwareUpdateReleaseNotesDto dto)
        {
            return new SoftwareUpdateReleaseNotes
            {
                OfficialVersion = dto.OfficialVersion,
                ReleaseNotes = dto.ReleaseNotes,
                Created = dto.Created
            };
        }

        internal static SoftwareUpdateReleaseNotesDto ToDto(this SoftwareUpdateReleaseNotes model)
        {
            return new SoftwareUpdateReleaseNotesDto
            {
                OfficialVersion = model.OfficialVersion,
                ReleaseNotes = model.ReleaseNotes,
                Created = model.Created
            };
        }
    }
}
