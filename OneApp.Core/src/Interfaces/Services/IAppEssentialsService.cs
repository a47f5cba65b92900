/*
 * Contract for platform helpers: picking a file as bytes in a result block, keeping the screen on,
 * watching the accelerometer, opening package files, sharing, the clipboard and the cache folder.
 */
using System.Numerics;
using OneApp.Core.Models;

namespace OneApp.Core.Interfaces.Services;

public delegate void AccelerometerCallback(Vector3 data);

public interface IAppEssentialsService
{
  Task<ResultBlock<byte[]>> PickFileAsync(string title, string fileType);

  IDisposable KeepScreenTurnedOn();

  IDisposable MonitorAccelerometer(AccelerometerCallback callback);

  Task<Stream> OpenAppPackageFileAsync(string filename);

  Task ShareTextAsync(string title, string text);

  Task ShareFileAsync(string title, string file);

  Task SetClipboardTextAsync(string text);

  string GetDirectoryCache();
}
