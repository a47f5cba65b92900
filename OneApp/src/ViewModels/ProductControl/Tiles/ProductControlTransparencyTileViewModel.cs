/*
 * Drives a transparency slider for portable products whose positions 0 to 3 map to the modes Off,
 * Low, Medium and High. A slider change publishes an analytics message and sends the mode through
 * the product's ANC manager. Device-side changes, as well as connecting or coming online, read the
 * current level back into the slider. Products that are not portable have no ANC manager, so
 * nothing is subscribed or sent, though the analytics message is still published.
 */
using System;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Animation;
using OneApp.Core.Models.Audio;
using OneApp.Core.Models.Messaging.Analytics;
using OneApp.Logging;
using OneApp.SharedPortableAudio.Interfaces;
using OneApp.Strings;
using OneApp.ViewModels.ProductControl.Tiles.Base;

namespace OneApp.ViewModels.ProductControl.Tiles;

public class ProductControlTransparencyTileViewModel : ProductControlSliderTileViewModel
{
	private static readonly ILogger _logger = LoggerFactory.CreateLogger("ProductControlTransparencyTileViewModel");

	public override LottieAnimationTypes MinAnimation => LottieAnimationTypes.TransparencyMin;

	public override LottieAnimationTypes MaxAnimation => LottieAnimationTypes.TransparencyMax;

	private IPortableProduct PortableProduct => Product as IPortableProduct;

	/// <summary>
	/// Null when the product is not portable. Every use below checks for that.
	/// </summary>
	private Core.Interfaces.Product.IPortableAudioANCManager ANCManager => PortableProduct?.PlayAncTransparency;

	public override string SemanticSliderType => FeatureResources.VoiceOverTransparencySlider;

	public ProductControlTransparencyTileViewModel(IProduct product)
		: base(product, 4)
	{
		// Four slider positions, one for each transparency mode.
		MinMaxValue = (0, 3);
	}

	public override void OnLoad()
	{
		base.OnLoad();
		if (base.Product.IsConnected)
		{
			// Reads the current level at once when already connected, rather than waiting for the
			// first change event.
			OnTransparencyChanged(this, EventArgs.Empty);
		}
		if (ANCManager != null)
		{
			ANCManager.AncTransparencyChanged += OnTransparencyChanged;
		}
	}

	public override void OnProductChangedToOnline()
	{
		base.OnProductChangedToOnline();
		OnTransparencyChanged(this, EventArgs.Empty);
	}

	public override void OnUnload()
	{
		base.OnUnload();
		if (ANCManager != null)
		{
			ANCManager.AncTransparencyChanged -= OnTransparencyChanged;
		}
	}

	protected override void OnValueChanged()
	{
		SetTransparencyOnProduct(Value);
	}

	private async void SetTransparencyOnProduct(int value)
	{
		TransparencyMode mode = ConvertValueToTransparencyMode(value);
		// Published before the manager check, so it is sent even when no manager exists.
		MessengerHub.Publish(new TransparencyAnalyticsMessage(mode.ToString()));
		if (ANCManager != null)
		{
			await ANCManager.SetTransparencyModeAsync(mode);
		}
	}

	private void OnTransparencyChanged(object sender, EventArgs e)
	{
		// The update runs once the pending audio-control result completes. A failed result leaves
		// the slider value unchanged.
		ANCManager?.AudioControlResult?.UpdateWhenDone(delegate(Core.Models.ResultBlockWithException<AudioControl> audioControl)
		{
			// This logs the value before the update; the second log shows the value after it.
			_logger.Debug(() => $"Updating transparency: {ConvertValueToTransparencyMode(base.Value)}");
			if (audioControl.IsSuccess)
			{
				Value = ConvertTransparencyModeToValue(audioControl.Value.CurrentAncOrTransparencyLevel);
				_logger.Debug(() => $"Updating transparency, new value: {ConvertValueToTransparencyMode(base.Value)}");
			}
		});
	}

	private TransparencyMode ConvertValueToTransparencyMode(int value)
	{
		// For example, slider value 2 gives Medium. Any value outside 0 to 3 gives Off.
		return value switch
		{
			0 => TransparencyMode.Off, 
			1 => TransparencyMode.Low, 
			2 => TransparencyMode.Medium, 
			3 => TransparencyMode.High, 
			_ => TransparencyMode.Off, 
		};
	}

	private int ConvertTransparencyModeToValue(AncOrTransparencyLevels value)
	{
		// For example, High gives 3. Any level not listed maps to 0, which is Off.
		return value switch
		{
			AncOrTransparencyLevels.Off => 0, 
			AncOrTransparencyLevels.Low => 1, 
			AncOrTransparencyLevels.Medium => 2, 
			AncOrTransparencyLevels.High => 3, 
			_ => 0, 
		};
	}
}
