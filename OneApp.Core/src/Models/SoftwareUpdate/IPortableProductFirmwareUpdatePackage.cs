namespace OneApp.Core.Models.SoftwareUpdate
{
    /// <summary>
    /// Exposes the version, identifier, identifier hash, length and raw data of a firmware package.
    /// </summary>
    public interface IPortableProductFirmwareUpdatePackage
    {
        System.Version NewSoftwareVersion { get; }
        string Identifier { get; }
        byte[] IdentifierHash { get; }
        int Length { get; }
        byte[] Data { get; }
    }
}
