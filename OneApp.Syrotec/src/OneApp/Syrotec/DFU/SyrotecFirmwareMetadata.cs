using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace OneApp.Syrotec.DFU;

/// <summary>
/// Owns the memory stream and the zip archive for its whole lifetime, because partitions are read
/// from the archive on demand. Dispose this object to free them.
/// </summary>
public class SyrotecFirmwareMetadata : ISyrotecFirmwareMetadata, IDisposable
{
    private SyrotecFirmwareMetadata(SyrotecZipFileManifest manifest, MemoryStream stream, ZipArchive zipArchive)
    {
        _manifest = manifest;
        _stream = stream;
        _zipArchive = zipArchive;
    }

    private const string ZipFileExtension = ".zip";
    private readonly SyrotecZipFileManifest _manifest;
    private readonly MemoryStream _stream;
    private readonly ZipArchive _zipArchive;

    public string Version => _manifest.Update.Version;

    public string ReleaseDate => _manifest.Update.ReleaseDate;

    public string ProductType => _manifest.Update.ProductType;

    /// <summary>
    /// The first partition's name is used as the package name. It is empty when there are no
    /// partitions.
    /// </summary>
    public string PackageName => _manifest.Update.Partitions.FirstOrDefault()?.Name ?? string.Empty;

    public bool Force { get; set; }

    public uint DfuId => _manifest.Update.DfuId;

    public static byte[]? GetLanguageZipFileBytesOrDefault(byte[] zipFileBytes, string selectedLanguageCode)
    {
        // Read the language pack for the given language from the firmware package.
        using ZipArchive zipArchive = new ZipArchive(new MemoryStream(zipFileBytes), ZipArchiveMode.Read);

        // Matches the first entry whose name ends with the language code plus ".zip", ignoring
        // case. A null code matches any ".zip" entry.
        ZipArchiveEntry? zipArchiveEntryToFind = zipArchive.Entries.FirstOrDefault(x => x.Name?.ToLower().EndsWith(selectedLanguageCode?.ToLower() + ZipFileExtension) ?? false);

        if (zipArchiveEntryToFind != null)
        {
            using Stream stream = zipArchiveEntryToFind.Open();
            using MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);

            return ms.ToArray();
        }

        return null;
    }

    // Read the actual firmware file to get the version, product type and partitions
    public static ISyrotecFirmwareMetadata? ReadFirmwareFile(byte[] zipFileBytes)
    {
        // Ownership passes to the new object only on success. The finally block frees the stream
        // and archive on every other path, including exceptions.
        SyrotecFirmwareMetadata? firmwareMetadata = null;
        MemoryStream? stream = null;
        ZipArchive? zipArchive = null;
        try
        {
            // Convert the bytes to a reusable in-memory stream
            stream = new MemoryStream(zipFileBytes);

            // Initialize the ZipArchive
            zipArchive = new ZipArchive(stream, ZipArchiveMode.Read);

            // Read the manifest file
            ZipArchiveEntry? zipEntry = zipArchive
                .Entries
                .FirstOrDefault(e => e.Name.Equals("manifest.json", StringComparison.InvariantCultureIgnoreCase));

            if (zipEntry != null)
            {
                // Use the stream reader
                using var reader = new StreamReader(zipEntry.Open());

                // Read the manifest content in a string
                string manifestContent = reader.ReadToEnd();

                // parse it from string
                SyrotecZipFileManifest? manifest = SyrotecZipFileManifest.ParseFromString(manifestContent);
                // The manifest is only parsed here and not validated. Callers must call Validate
                // before using the partitions.
                if (manifest != null)
                {
                    firmwareMetadata = new SyrotecFirmwareMetadata(manifest, stream, zipArchive);
                }
            }
        }
        finally
        {
            // Do not dispose the stream and the archive if we have returned a valid result
            if (firmwareMetadata == null)
            {
                // Dispose the archive
                zipArchive?.Dispose();
                // Dispose the stream
                stream?.Dispose();
            }
        }

        return firmwareMetadata;
    }

    // Return all partitions from the update
    public Partition[] GetAllPartitions()
    {
        return _manifest.Update.Partitions;
    }

    public void Validate()
    {
        _manifest.Validate();
    }

    public void Dispose()
    {
        _stream.Dispose();
        _zipArchive.Dispose();
    }

    /// <summary>
    /// Retrieve an individual partition from the firmware file
    /// </summary>
    /// <param name="partition"></param>
    public byte[]? GetPartitionBytes(Partition partition)
    {
        // Entries are matched by file name only, ignoring case and any folder path. The first
        // match wins.
        ZipArchiveEntry? zipEntry = _zipArchive
            .Entries
            .FirstOrDefault(e => e.Name.Equals(partition.Name, StringComparison.InvariantCultureIgnoreCase));

        if (zipEntry != null)
        {
            // Read the partition from the DFU firmware file to a byte array
            using Stream stream = zipEntry.Open();
            using MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            return ms.ToArray();
        }

        return null;
    }
}
