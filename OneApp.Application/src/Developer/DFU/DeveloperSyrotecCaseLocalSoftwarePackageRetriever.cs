/*
 * Lets a developer pick a local zip and turn it into a firmware update package for a Syrotec case.
 * The file goes through a chain of checks: pick, read metadata, match the product type, confirm
 * with the user. Any step that fails ends the flow.
 */
using OneApp.Syrotec.DFU;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Product;
using OneApp.SharedPortableAudio.Models.SoftwareUpdate;
using OneApp.Application.Services;
using OneApp.Strings;
using System.Text;

namespace OneApp.Application.Developer.DFU;

public class DeveloperSyrotecCaseLocalSoftwarePackageRetriever
{
    /// <summary>
    /// This returns null if picking is cancelled, the metadata is not Syrotec, the product type
    /// does not match, or the user declines the prompt.
    /// </summary>
    public async Task<OneApp.Core.Models.SoftwareUpdate.IPortableProductFirmwareUpdatePackage?> GetLocalZipDownloadPackageAsync()
    {
        var fileService = ServiceHelper.GetService<IAppEssentialsService>();
        var dialogService = ServiceHelper.GetService<IDialogService>();
        // A failed or cancelled pick gives a result with IsSuccess false, and nothing further is
        // read from it.
        var zipUpdatePackageResult = await fileService.PickFileAsync(DebugStrings.NoNeedForTranslation("Pick update package zip"), "application/zip");

        if (!zipUpdatePackageResult.IsSuccess)
            return null;

        // The picked file's content is handed to the Syrotec metadata reader, and only a
        // SyrotecFirmwareMetadata instance lets the flow go on.
        var firmwareMetaData = SyrotecFirmwareMetadata.ReadFirmwareFile(zipUpdatePackageResult.Result);

        if (firmwareMetaData is not SyrotecFirmwareMetadata baldwinMetaData)
            return null;

        // The product type is compared as a string against the literal "7003", so a numerically
        // equal value written differently does not match.
        if (baldwinMetaData.ProductType != "7003")
            return null;

        // The prompt shows the version, DFU id and package name, so the user can check the package
        // before it is accepted.
        StringBuilder msgBuilder = new StringBuilder()
            .AppendLine("You are about to install local package:")
            .AppendLine($"version={baldwinMetaData.Version}")
            .AppendLine($"dfuId={baldwinMetaData.DfuId}")
            .AppendLine($"packageName={baldwinMetaData.PackageName}");

        if (!await dialogService.ShowPromptAsync(DebugStrings.NoNeedForTranslation(msgBuilder.ToString()), DebugStrings.NoNeedForTranslation("Warning"), DebugStrings.NoNeedForTranslation("install"), DebugStrings.NoNeedForTranslation("cancel")))
            return null;

        // The package reuses the picked file result as its data. The metadata version string goes
        // through VersionIdentifier and is then cast to Version, and the numeric DfuId becomes the
        // string identifier.
        return new PortableProductFirmwareUpdatePackage()
        {
            Data = zipUpdatePackageResult.Result,
            NewSoftwareVersion = (Version)new VersionIdentifier(baldwinMetaData.Version),
            Identifier = baldwinMetaData.DfuId.ToString()
        };
    }
}
