using System.Collections.Concurrent;
using System.Numerics;
using System.Reactive.Disposables;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models;
using OneApp.Core.Models.Helpers;
using OneApp.Utilities.Threading;

#if IOS
using UIKit;
#endif

namespace OneApp.Services;

public class AppEssentialsService : IAppEssentialsService
{
    private readonly ReferenceCounter _keepScreenOn;
    private readonly ReferenceCounter _accelerometer;
    private readonly List<AccelerometerCallback> _accelerometerCallbacks;

    public AppEssentialsService()
    {
        _keepScreenOn = new ReferenceCounter(UpdateKeepScreenOn);
        _accelerometer = new ReferenceCounter(UpdateAccelerometer);
        _accelerometerCallbacks = [];

        Accelerometer.ReadingChanged += AccelerometerReadingChanged;
    }

    public async Task<ResultBlock<byte[]>> PickFileAsync(string title, string fileType)
    {
        var fileTypes = new FilePickerFileType(new Dictionary<DevicePlatform, IEnumerable<string>>
        {
            { DevicePlatform.iOS, [fileType] },
            { DevicePlatform.Android, [fileType] }
        });
        var resultFile = await FilePicker.PickAsync(new PickOptions
        {
            PickerTitle = title,
            FileTypes = fileTypes
        });
        if (resultFile == null)
        {
            return ResultBlock<byte[]>.Failed();
        }

        await using var stream = await resultFile.OpenReadAsync();
        await using var ms = new MemoryStream();
        await stream.CopyToAsync(ms);

        var result = ms.ToArray();
        return ResultBlock<byte[]>.Success(result);
    }

    public virtual IDisposable KeepScreenTurnedOn()
    {
        return _keepScreenOn.IncreaseCounter;
    }


    public IDisposable MonitorAccelerometer(AccelerometerCallback callback)
    {
        lock (_accelerometerCallbacks)
        {
            if (!_accelerometerCallbacks.Contains(callback))
            {
                _accelerometerCallbacks.Add(callback);
            }
        }

        return Disposable.Create(_accelerometer.IncreaseCounter, dispose =>
        {
            using (dispose)
            {
                lock (_accelerometerCallbacks)
                {
                    _accelerometerCallbacks.Remove(callback);
                }
            }
        });
    }


    public async Task<Stream> OpenAppPackageFileAsync(string filename)
    {
        return await FileSystem.OpenAppPackageFileAsync(filename);
    }


    public async Task SetClipboardTextAsync(string text)
    {
        await Clipboard.SetTextAsync(text);
    }


    public async Task ShareTextAsync(string title, string text)
    {
        var request = new ShareTextRequest
        {
            Text = text,
            Title = title
        };
        await Share.RequestAsync(request);
    }

    public async Task ShareFileAsync(string title, string file)
    {
        var request = new ShareFileRequest
        {
            Title = title,
            File = new ShareFile(file)
        };
        await Share.RequestAsync(request);
    }


    public string GetDirectoryCache()
    {
        return FileSystem.CacheDirectory;
    }

    private void UpdateKeepScreenOn(bool on)
    {
        try
        {
            UiContext.InvokeOnMainThread(() => { DeviceDisplay.KeepScreenOn = on; });
        }
        catch (NullReferenceException ex)
        {
            // Setting keep screen on might fail.
            // If this happens, we retry after a short while.
            _ = Task.Run(async () =>
            {
                await Task.Delay(TimeSpan.FromSeconds(2));
                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    UpdateKeepScreenOn(_keepScreenOn.IsActive);
                });
            });
        }
    }

    private void UpdateAccelerometer(bool on)
    {
        if (on)
        {
            if (!Accelerometer.IsMonitoring)
            {
                Accelerometer.Start(SensorSpeed.UI);
            }
        }
        else
        {
            Accelerometer.Stop();
        }
    }

    private void AccelerometerReadingChanged(object? sender, AccelerometerChangedEventArgs e)
    {
        var data = e.Reading.Acceleration;
        List<AccelerometerCallback> callbacks;
        lock (_accelerometerCallbacks)
        {
            callbacks = new List<AccelerometerCallback>(_accelerometerCallbacks);
        }
        callbacks.ForEach(cb => cb(data));
    }
}
