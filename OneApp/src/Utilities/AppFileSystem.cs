/*
 * Implements IFileSystem over the device's local storage, and resolves each relative path against
 * the app's internal files folder before calling the System.IO File and Directory APIs. Each
 * public member that takes a path first passes it through EnsurePathIsRooted, so callers may pass
 * absolute paths or paths relative to AppFolderPath. The two directory listings share one private
 * helper, which returns an empty list instead of throwing when the folder is missing. Stream
 * writes create missing parent folders first, but text writes expect the folder to exist already.
 */
using OneApp.Utilities.IO;

namespace OneApp.Utilities;

public class AppFileSystem : IFileSystem
{
    /// <summary>
    /// Set on the first read of BinaryCacheFolderPath and reused afterwards.
    /// </summary>
    private string? _binaryCacheFolderPath;

    public AppFileSystem()
    {
        // Read once here, so the app folder stays fixed for the object's lifetime, and relative
        // paths in all the calls below resolve against it.
        AppFolderPath = GetAppFolderPath();
    }

    public string AppFolderPath { get; }

    /// <summary>
    /// Combines the MAUI cache directory with a subfolder name that ends in a slash; this only
    /// computes the path and creates no folder.
    /// </summary>
    public string BinaryCacheFolderPath => _binaryCacheFolderPath ?? (_binaryCacheFolderPath = Path.Combine(Microsoft.Maui.Storage.FileSystem.CacheDirectory, "binary-cache/"));

    public List<string> GetAllFilesInDirectory(string directory, bool includeSubDirs = true)
    {
        return Get(directory, includeSubDirs, false);
    }

    public List<string> GetAllDirectoriesInDirectory(string directory, bool includeSubDirs = true)
    {
        return Get(directory, includeSubDirs, true);
    }

    /// <summary>
    /// The read is synchronous and the text is wrapped in an already completed task, so awaiting
    /// this does not free the calling thread during the read.
    /// </summary>
    public Task<string> ReadTextFromFileAsync(string filePath)
    {
        filePath = EnsurePathIsRooted(filePath);
        var text = File.ReadAllText(filePath);
        return Task.FromResult(text);
    }

    public string ReadTextFromFile(string filePath)
    {
        filePath = EnsurePathIsRooted(filePath);
        return File.ReadAllText(filePath);
    }

    /// <summary>
    /// Returns true whenever the write does not throw; failures show up as exceptions, not as
    /// false.
    /// </summary>
    public bool SaveTextToFile(string filePath, string text)
    {
        filePath = EnsurePathIsRooted(filePath);
        File.WriteAllText(filePath, text);
        return true;
    }

    public void DeleteFileIfExists(string filePath)
    {
        filePath = EnsurePathIsRooted(filePath);
        if (File.Exists(filePath))
            File.Delete(filePath);
    }

    public bool FileExists(string filePath)
    {
        filePath = EnsurePathIsRooted(filePath);
        return File.Exists(filePath);
    }

    /// <summary>
    /// Copies from the stream's current position to its end, and File.Create replaces any existing
    /// file with the same name. The source stream is not disposed here.
    /// </summary>
    public void SaveStream(string fileName, Stream stream)
    {
        var fullPath = EnsurePathIsRooted(fileName);
        var directoryName = Path.GetDirectoryName(fullPath);
        // Creating the parent folder first keeps File.Create from failing with
        // DirectoryNotFoundException.
        if (!Directory.Exists(directoryName))
        {
            Directory.CreateDirectory(directoryName!);
        }
        using (var fileStream = File.Create(fullPath))
        {
            stream.CopyTo(fileStream);
        }
    }

    public async Task SaveStreamAsync(string fileName, Stream stream)
    {
        var fullPath = EnsurePathIsRooted(fileName);
        var directoryName = Path.GetDirectoryName(fullPath);
        if (!Directory.Exists(directoryName))
        {
            Directory.CreateDirectory(directoryName!);
        }
        using (var fileStream = File.Create(fullPath))
        {
            await stream.CopyToAsync(fileStream);
        }
    }

    /// <summary>
    /// Returns an open read stream that the caller must dispose.
    /// </summary>
    public Stream ReadStream(string filePath)
    {
        filePath = EnsurePathIsRooted(filePath);
        return File.OpenRead(filePath);
    }

    public bool FolderExists(string folderPath)
    {
        folderPath = EnsurePathIsRooted(folderPath);
        return Directory.Exists(folderPath);
    }
    public byte[] ReadFileBytes(string filePath)
    {
        // Null or empty input is rejected before rooting, so it surfaces as FileNotFoundException
        // and never reaches the path combine.
        if (string.IsNullOrEmpty(filePath))
        {
            throw new FileNotFoundException();
        }

        filePath = EnsurePathIsRooted(filePath);
        return File.ReadAllBytes(filePath);
    }

    public void DeleteFolderIfExists(string folderPath)
    {
        folderPath = EnsurePathIsRooted(folderPath);
        if (Directory.Exists(folderPath))
        {
            // The recursive flag deletes all files and subfolders along with the folder.
            Directory.Delete(folderPath, true);
        }
    }
        
    public void MoveFolder(string sourceFolderName, string destinationFolderName)
    {
        sourceFolderName = EnsurePathIsRooted(sourceFolderName);
        destinationFolderName = EnsurePathIsRooted(destinationFolderName);
        // A missing source makes this do nothing; Directory.Move still throws if the destination
        // already exists.
        if (Directory.Exists(sourceFolderName))
        {
            // Both source and destination are rooted against the app folder when relative.
            Directory.Move(sourceFolderName, destinationFolderName);
        }
    }

    /// <summary>
    /// Absolute paths pass through unchanged. For example, "notes/a.txt" becomes
    /// AppFolderPath/notes/a.txt.
    /// </summary>
    private string EnsurePathIsRooted(string path)
    {
        if (!Path.IsPathRooted(path))
        {
            path = Path.Combine(AppFolderPath, path);
        }
        return path;
    }

    private List<string> Get(string directory, bool includeSubDirs, bool getDirs)
    {
        directory = EnsurePathIsRooted(directory);
        // FolderExists roots the path again, which leaves an already rooted path unchanged.
        if (FolderExists(directory))
        {
            var searchDirs = includeSubDirs ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;

            // The "*" pattern matches every entry, and results are full paths because the search
            // root is rooted.
            return getDirs ? Directory.GetDirectories(directory, "*", searchDirs).ToList() : Directory.GetFiles(directory, "*", searchDirs).ToList();
        }

        // A missing folder gives an empty list, never null.
        return new List<string>();
    }

    private string GetAppFolderPath()
    {
        // The Android context's private files directory, as an absolute path.
        return Android.App.Application.Context.FilesDir!.AbsolutePath;
    }
}
