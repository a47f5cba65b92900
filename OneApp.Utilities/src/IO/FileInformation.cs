namespace OneApp.Utilities.IO;

/// <summary>
/// A file written to disk: its full path and size in bytes.
/// </summary>
public readonly struct FileInformation
{
    public FileInformation(string path, long length)
    {
        Path = path;
        Length = length;
    }

    public string Path { get; }

    public long Length { get; }
}
