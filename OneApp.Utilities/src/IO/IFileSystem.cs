/*
 * Declares file-system access for the app: two base folder paths, listing files or folders
 * (subfolders included by default), saving and reading streams, bytes and text, existence checks,
 * deletes and folder moves. Callers work against this contract rather than any concrete
 * implementation.
 */
using System.IO;

namespace OneApp.Utilities.IO;

public interface IFileSystem
{
	string AppFolderPath { get; }

	string BinaryCacheFolderPath { get; }

	List<string> GetAllFilesInDirectory(string directory, bool includeSubDirs = true);

	List<string> GetAllDirectoriesInDirectory(string directory, bool includeSubDirs = true);

	void SaveStream(string fileName, Stream stream);

	Task SaveStreamAsync(string fileName, Stream stream);

	Stream ReadStream(string filePath);

	byte[] ReadFileBytes(string filePath);

	Task<string> ReadTextFromFileAsync(string filePath);

	string ReadTextFromFile(string filePath);

	bool SaveTextToFile(string filePath, string text);

	void DeleteFileIfExists(string filePath);

	void DeleteFolderIfExists(string folderPath);

	bool FileExists(string filePath);

	bool FolderExists(string folderPath);

	void MoveFolder(string sourceFolderName, string destinationFolderName);
}
