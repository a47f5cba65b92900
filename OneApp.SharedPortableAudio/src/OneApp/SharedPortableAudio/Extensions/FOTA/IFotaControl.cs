/*
 * Contract: initialize, update from a software URI, report FotaStatus changes, dispose
 * asynchronously.
 */
namespace OneApp.SharedPortableAudio.Extensions.FOTA;

public interface IFotaControl
{
    event EventHandler<FotaStatus> StatusChanged;

    Task<bool> InitializeAsync();

    Task UpdateAsync(string softwareUri);

    Task DisposeAsync();
}
