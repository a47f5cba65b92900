/*
 * Mirrors a portable product's volume as an observable and writes volume changes back to the
 * product. OnLoad subscribes to the product's VolumeChanged event, and InitAsync seeds the same
 * path with the current reading. Every level then passes through a one-second debouncer before a
 * VolumeData is published on the BehaviorSubject. Up and down adjustments read the cached product
 * volume, step by one within 0 to 127, and go through SetPlayerVolume, which writes in the
 * background.
 */
using System;
using System.Reactive.Subjects;
using System.Threading.Tasks;

using OneApp.Core.Enums.ProductControl.SoundControl;
using OneApp.Core.Interfaces.Product;
using OneApp.Core.Models;
using OneApp.Core.Models.Lazy;
using OneApp.Core.Models.Product.Sound;
using OneApp.Logging;
using OneApp.Utilities;
using OneApp.Utilities.Threading;

namespace OneApp.SharedPortableAudio.Managers;

public class PortableAudioProductVolumeManager : PortableAudioProductManagerBase, IProductVolumeManager
{
	/// <summary>
	/// Step for each up or down call; results are clamped, so stepping up from 127 writes 127
	/// again.
	/// </summary>
	private const int VolumeAdjustmentAmount = 1;

	private const int VolumeDefaultMaximum = 127;

	private static readonly ILogger _logger = LoggerFactory.CreateLogger("PortableAudioProductVolumeManager");

	/// <summary>
	/// Holds the latest VolumeData, so CurrentVolume reads it synchronously and new subscribers get
	/// it at once; it starts at level 0.
	/// </summary>
	private readonly BehaviorSubject<VolumeData> _observable;

	/// <summary>
	/// Collects incoming levels and hands them to VolumeDataChanged, with a one-second window.
	/// </summary>
	private readonly NotifyDebouncer<int> _volumeDebouncer;
	public IObservable<VolumeData> VolumeObservable => _observable;
	public int CurrentVolume => _observable.Value.Volume.Current;
	/// <summary>
	/// Without a product this returns a new block holding 0.
	/// </summary>
	public LazyResultBlock<int> Volume => PortableProduct?.Volume ?? new LazyResultBlock<int>(0);

	public int CurrentMaxVolume => VolumeDefaultMaximum;

	public int CurrentMinVolume => 0;

	public PortableAudioProductVolumeManager()
	{
		// Level 0, origin Legacy and unmuted until the product reports a value.
		var initialValue = CreateVolumeData(0, VolumeAdjustmentOrigin.Legacy, false);
		_observable = new BehaviorSubject<VolumeData>(initialValue);
		_volumeDebouncer = new NotifyDebouncer<int>(VolumeDataChanged, TimeSpan.FromSeconds(1));
	}

	public int EnsuredValidVolume(int level)
	{
		return 0;
	}

	public Task<int?> GetPlayerVolumeAsync()
	{
		return Task.FromResult<int?>(null);
	}

	public Task<VolumeSettings> GetVolumeSettingsAsync()
	{
		return DebugTask.ShouldNotBeCalledAsync<VolumeSettings>(null);
	}

	public Task<bool> UpdateSpeakerSensitivityAsync(SpeakerSensitivityOption option)
	{
		return DebugTask.ShouldNotBeCalledAsync(result: false);
	}

	public Task<bool> UpdateVolumeSettingsAsync(VolumeSettings volumeSettings)
	{
		return DebugTask.ShouldNotBeCalledAsync(result: false, volumeSettings.ToString());
	}

	public void SetPlayerVolume(int desiredVolume, VolumeAdjustmentOrigin adjustmentOrigin)
	{
		if (PortableProduct != null)
		{
			// The debouncer is extended before the write starts; the write runs without blocking,
			// and a failure is only logged, so callers learn nothing of it.
			_volumeDebouncer.Extend();
			BackgroundTask.RunNonBlocking(PortableProduct.WriteVolumeAsync(desiredVolume), delegate(Exception exc)
			{
				_logger.Error(exc, $"Could not adjust volume to {desiredVolume}");
			});
		}
	}

	public void SetPlayerVolumeMuted(bool muteVolume, VolumeAdjustmentOrigin adjustmentOrigin)
	{
		DebugTask.ShouldNotBeCalledAsync();
	}

	public void AdjustPlayerVolumeDown(VolumeAdjustmentOrigin adjustmentOrigin)
	{
		if (PortableProduct != null)
		{
			// A missing volume block or a failed read skips the adjustment, and no write is made.
			ResultBlockWithException<int>? result = PortableProduct.Volume?.Result;
			if (result?.IsSuccess == true)
			{
				// At 0 this gives -1, which clamps to 0, so a write of 0 is still sent.
				int volumeLevel = RangeValue.EnsureWithinLimits(result.Value - VolumeAdjustmentAmount, 0, VolumeDefaultMaximum);
				SetPlayerVolume(volumeLevel, adjustmentOrigin);
			}
		}
	}

	public void AdjustPlayerVolumeUp(VolumeAdjustmentOrigin adjustmentOrigin)
	{
		if (PortableProduct?.Volume != null)
		{
			ResultBlockWithException<int> result = PortableProduct.Volume.Result;
			if (result.IsSuccess)
			{
				// For example, a reading of 127 gives 128, which clamps back to 127.
				int volumeLevel = RangeValue.EnsureWithinLimits(result.Value + VolumeAdjustmentAmount, 0, VolumeDefaultMaximum);
				SetPlayerVolume(volumeLevel, adjustmentOrigin);
			}
		}
	}

	public Task StartContinuousVolumeUpAsync(int timeoutMilliseconds)
	{
		return DebugTask.ShouldNotBeCalledAsync();
	}

	public Task StopContinuousVolumeUpAsync()
	{
		return DebugTask.ShouldNotBeCalledAsync();
	}

	public Task StartContinuousVolumeDownAsync(int timeoutMilliseconds)
	{
		return DebugTask.ShouldNotBeCalledAsync();
	}

	public Task StopContinuousVolumeDownAsync()
	{
		return DebugTask.ShouldNotBeCalledAsync();
	}

	public void SendLegacyVolumeUp()
	{
		DebugTask.ShouldNotBeCalledAsync();
	}

	public void SendLegacyVolumeDown()
	{
		DebugTask.ShouldNotBeCalledAsync();
	}

	public Task<SpeakerSensitivity> GetSpeakerSensitivityAsync()
	{
		return DebugTask.ShouldNotBeCalledAsync<SpeakerSensitivity>(null);
	}

	public Task<LineInSettings> GetLineInSettingsAsync()
	{
		return DebugTask.ShouldNotBeCalledAsync(new LineInSettings
		{
			LineinSensitivity = LineInSensitivity.Off
		});
	}

	public Task SetLineInSettingsAsync(LineInSettings lineInSettings)
	{
		return DebugTask.ShouldNotBeCalledAsync();
	}

	protected override void OnLoad()
	{
		if (PortableProduct != null)
		{
			// CleanUp removes this handler only if PortableProduct is still set when it runs.
			PortableProduct.VolumeChanged += HandleProductVolumeChanged;
		}
	}

	protected override void CleanUp()
	{
		if (PortableProduct != null)
		{
			PortableProduct.VolumeChanged -= HandleProductVolumeChanged;
		}
	}

	protected override async Task InitAsync()
	{
		if (PortableProduct?.Volume != null)
		{
			// The current value goes through the same handler, so the first reading is also
			// debounced.
			ResultBlockWithException<int> result = await PortableProduct.Volume.ValueTask;
			if (result?.IsSuccess == true)
			{
				HandleProductVolumeChanged(this, result.Value);
			}
		}
	}

	private void HandleProductVolumeChanged(object? sender, int volumeLevel)
	{
		_volumeDebouncer.Notify(volumeLevel);
	}

	private void VolumeDataChanged(int volumeLevel)
	{
		// Every published update is marked BackgroundPolling and unmuted, whatever origin the
		// triggering change had.
		VolumeData value = CreateVolumeData(volumeLevel, VolumeAdjustmentOrigin.BackgroundPolling, false);
		_observable.OnNext(value);
	}

	private VolumeData CreateVolumeData(int volumeLevel, VolumeAdjustmentOrigin origin, bool isMuted)
	{
		// The range is always 0 to VolumeDefaultMaximum, matching CurrentMinVolume and
		// CurrentMaxVolume.
		return new VolumeData(new RangeValue(volumeLevel, 0, VolumeDefaultMaximum), origin, isMuted);
	}
}
