/*
 * Shows a row of images for the external speakers in a product's active speaker group, and fades
 * the bar out when there is nothing to show. Setting Product subscribes to that product's
 * speaker-group change event and applies the current group at once. Each change keeps only members
 * that are connected non-internal outputs, orders them by role, and rebuilds the FlexLayout on the
 * main thread, but only when the list of shown identifiers has changed. Visibility depends on
 * reachability, a non-empty shown list, the product's configuration flag and HasShownCard, and the
 * final step is handed to the base CheckScroll.
 */
using OneApp.Controls.Effects;
using OneApp.Controls.Extension.Collection;
using OneApp.Controls.Helpers;
using OneApp.Controls.Views.Custom;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.UnitsOfWork;
using OneApp.Core.Models.Multiroom;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Core.Models.Product.Output;
using OneApp.Logging;
using OneApp.Styles;
using OneApp.Utilities.Helpers;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;
using System.Threading.Tasks;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Collections.Generic;
using OneApp.Utilities.Extensions;
using OneApp.Controls.Managers;
using Microsoft.Maui.ApplicationModel;
using OneApp.Utilities.Threading;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using OneApp.Controls.Helpers.Bubble;
using OneApp.Core.Models.Images;

namespace OneApp.Controls.Views.Specifics;	

public class ExternalSpeakersBarView : ProductControlHeaderInfoViewBase
{
	#region bindable properties

	public static readonly BindableProperty ProductProperty = BindableProperty.Create(
		nameof(Product), typeof(IProduct), typeof(ExternalSpeakersBarView), null, BindingMode.OneWay, propertyChanged: OnProductChanged);

	public static readonly BindableProperty IsReachableProperty = BindableProperty.Create(
		nameof(IsReachable), typeof(bool), typeof(ExternalSpeakersBarView), true, BindingMode.OneWay, propertyChanged: OnIsReachableChanged);


	#endregion

	#region properties

	public IProduct Product
	{
		get => (IProduct)GetValue(ProductProperty);
		set => SetValue(ProductProperty, value);
	}

	public bool IsReachable
	{
		get => (bool)GetValue(IsReachableProperty);
		set => SetValue(IsReachableProperty, value);
	}

	/// <summary>
	/// Every assignment runs the visibility check again in the background, so setting it to true
	/// fades the bar out.
	/// </summary>
	public bool HasShownCard
	{
		get => _hasShownCard;
		set
		{
			_hasShownCard = value;
			BackgroundTask.RunNonBlocking(CheckIfVisibleAsync(), true);
		}
	}

	#endregion

	private IProductList _productList;
	private readonly FlexLayout _flexLayout;
	/// <summary>
	/// Holds one identifier per displayed image: the serial number when the speaker resolves to a
	/// known product, otherwise the speaker item's Type.
	/// </summary>
	private List<string> _speakersShown;
	private bool _shouldShowExternalSpeakersBar;
	private bool _hasShownCard;

	public ExternalSpeakersBarView()
		: base(true)
	{
		_speakersShown = new List<string>();

		VerticalOptions = LayoutOptions.Start;
		HeightRequest = 64;
		MinimumWidthRequest = 100;
		HorizontalOptions = LayoutOptions.Center;
		BackgroundColor = RalvinexColors.Transparent;
		Margin = new Thickness(24, 0, 24, 0);
		Padding = new Thickness(0);

		var flexLayout = new FlexLayout
		{
			Padding = new Thickness(8, 4)
		};

		_flexLayout = flexLayout;

		Content = flexLayout;

		StrokeThickness = 0;

		StrokeShape = new RoundRectangle { CornerRadius = 16 };
		// Starts fully transparent, and nothing in this class raises the opacity.
		Opacity = 0;
	}

	private static async void OnIsReachableChanged(BindableObject bindable, object oldValue, object newValue)
	{
		if (bindable is ExternalSpeakersBarView barView)
		{
			await barView.CheckIfVisibleAsync();
		}
	}

	private static async void OnProductChanged(BindableObject bindable, object oldValue, object newValue)
	{
		if (bindable is ExternalSpeakersBarView barView)
		{
			if (oldValue is IProduct oldProduct)
			{
				// Unsubscribing stops the previous product's group changes from rebuilding this
				// bar.
				oldProduct.SpeakerGroup.SpeakerGroupChanged -= barView.OnSpeakerGroupChanged;
			}

			if (newValue is IProduct newProduct)
			{
				_ = barView.SetNewProduct(newProduct);
			}
		}
	}

	/// <summary>
	/// All four guards must pass before the base logic runs: no card shown yet, product reachable,
	/// at least one speaker shown, and the bar enabled for this product.
	/// </summary>
	protected override void CheckScroll()
	{
		if (_hasShownCard)
		{
			return;
		}

		if (Product?.IsReachable != true)
		{
			return;
		}

		if (!_speakersShown.Any())
		{
			return;
		}

		if (!_shouldShowExternalSpeakersBar)
		{
			return;
		}

		base.CheckScroll();
	}

	private async Task SetNewProduct(IProduct product)
	{
		// When the flag is false, no handler is attached and the method falls through to the
		// fade-out.
		_shouldShowExternalSpeakersBar = product.ProductControlConfigurations?.HasExternalSpeakerBar == true;

		if (_shouldShowExternalSpeakersBar)
		{
			product.SpeakerGroup.SpeakerGroupChanged += OnSpeakerGroupChanged;
			var speakerInfo = await product.SpeakerGroup.GetActiveSpeakerGroupAsync();
			if (speakerInfo != null)
			{
				// Applies the current group immediately rather than waiting for the first change
				// event. The return skips the fade-out, and a null group falls through to it.
				OnSpeakerGroupChanged(null, speakerInfo);
				return;
			}
		}

		await this.FadeTo(0, 250);
	}
	
	private async void OnSpeakerGroupChanged(object sender, SpeakerGroupInfo e)
	{
		var product = Product;

		if (product != null)
		{
			var speakerGroup = await product.SpeakerGroup.GetRawSpeakerGroupAsync(e.Id);

			var connectedSpeakers = await product.Output.GetConnectedSpeakersAsync(false);
			// Deferred query, so it is evaluated again for each Contains call in the filter below.
			var nonInternalSpeakers = connectedSpeakers?.Where(x => x.OutputType != OutputType.Internal).Select(x => x.Id);

			// Keeps members that have a role, are connected as non-internal outputs, and whose
			// Type is not "other" in any letter case. If there are no connected speakers, nothing
			// is kept.
			var items = speakerGroup?.Items?.Where(x =>
				x.Role != SpeakerGroupMemberRole.None &&
				nonInternalSpeakers?.Contains(x.Id) == true &&
				!string.Equals(x.Type, "other", StringComparison.InvariantCultureIgnoreCase));

			var orderedItems = OrderExternalByRole(items);

			var combinedSpeakersToShow = new List<(SpeakerItem, OutputSpeaker)>();
			orderedItems?.ForEach(speakerItem =>
			{
				// The output may be null, so later steps fall back to the speaker item's Type.
				var outputSpeaker = connectedSpeakers?.FirstOrDefault(x => x.Id == speakerItem.Id);
				combinedSpeakersToShow.Add((speakerItem, outputSpeaker));
			});

			// Builds the same kind of identifiers that AddSpeaker records, so the two lists can be
			// compared in order.
			var newSpeakersShownList = combinedSpeakersToShow?
				.Select(x => x.Item2?.SerialNumber ?? x.Item1.Type)
				.Where(x => x != null)
				.Cast<string>()
				.ToList();

			// A difference in content or in order triggers a rebuild, and so does a null list.
			if (!(newSpeakersShownList?.SequenceEqual(_speakersShown) == true))
			{
				// The layout is changed on the main thread. The bar fades out before it is cleared
				// and then goes through the visibility check again.
				MainThread.BeginInvokeOnMainThread(async () =>
				{
					//if we are already showing speakers and we get new one -> fade it first
					await this.FadeTo(0, 250);

					_flexLayout.Clear();

					_speakersShown.Clear();
					combinedSpeakersToShow?.ForEach(pair =>
					{
						AddSpeaker(pair.Item1, pair.Item2);
					});

					await CheckIfVisibleAsync();

				});
			}
		}
	}

	/// <summary>
	/// Display order by role. For example, StereoLeft (index 0) comes before StereoRight (1). Roles
	/// missing from this list get IndexOf -1 and sort ahead of every listed role.
	/// </summary>
	private static readonly List<SpeakerGroupMemberRole> sortList = new()
	{
		SpeakerGroupMemberRole.StereoLeft,
		SpeakerGroupMemberRole.StereoRight,
		SpeakerGroupMemberRole.LeftRear,
		SpeakerGroupMemberRole.RightRear,
		SpeakerGroupMemberRole.LowFrequency,
		SpeakerGroupMemberRole.FrontLeft,
		SpeakerGroupMemberRole.FrontCenter,
		SpeakerGroupMemberRole.FrontRight,
		SpeakerGroupMemberRole.Center,
		SpeakerGroupMemberRole.CenterRear,
		SpeakerGroupMemberRole.DonutLeft,
		SpeakerGroupMemberRole.DonutRight,
		SpeakerGroupMemberRole.FrontWide,
		SpeakerGroupMemberRole.RearLeftWide,
		SpeakerGroupMemberRole.RearRightWide,
		SpeakerGroupMemberRole.FrontSpace,
		SpeakerGroupMemberRole.RearSpace,
		SpeakerGroupMemberRole.RearLeftSpace,
		SpeakerGroupMemberRole.RearRightSpace,
		SpeakerGroupMemberRole.AtmosFrontLeft,
		SpeakerGroupMemberRole.AtmosFrontRight,
		SpeakerGroupMemberRole.AtmosSurroundLeft,
		SpeakerGroupMemberRole.AtmosSurroundRight,
		SpeakerGroupMemberRole.AtmosRearLeft,
		SpeakerGroupMemberRole.AtmosRearRight,
		SpeakerGroupMemberRole.AtmosDonutLeft,
		SpeakerGroupMemberRole.AtmosDonutRight
	};

	private void AddSpeaker(SpeakerItem speakerItem, OutputSpeaker outputSpeaker)
	{
		// Resolved once and then cached for later calls.
		_productList ??= ServiceHelper.GetService<IProductList>();
		var product = _productList?.ResolveBySerialNumber(outputSpeaker?.SerialNumber);

		// A speaker known as a product gets its product image. Any other speaker gets an image
		// chosen from its Type string.
		if (product != null)
		{
			_speakersShown.Add(outputSpeaker.SerialNumber);
			_flexLayout.Add(new CustomImage
			{
				WidthRequest = 56,
				HeightRequest = 56,
				ProductInfo = product?.ProductInfo,
				ProductImage = ProductImageType.Speaker
			});
		}
		else
		{
			_speakersShown.Add(speakerItem.Type);
			_flexLayout.Add(new CustomImage
			{
				WidthRequest = 56,
				HeightRequest = 56,
				ExternalSpeakerAsString = speakerItem.Type
			});
		}
	}

	private async Task CheckIfVisibleAsync()
	{
		// Shows the bar only when the product is reachable, speakers are listed and no card has
		// been shown. Otherwise it fades out over 250 ms.
		if (Product?.IsReachable == true && _speakersShown.Any() && !_hasShownCard)
		{
			CheckScroll();
		}
		else
		{
			await this.FadeTo(0, 250);
		}
	}

	private List<SpeakerItem> OrderExternalByRole(IEnumerable<SpeakerItem> speakerItems)
	{
		if (speakerItems == null)
		{
			return null;
		}

		var sortedItems = speakerItems.ToList();
		// List.Sort is not stable, so members that share a role may come out in any order relative
		// to each other.
		sortedItems.Sort((a, b) => sortList.IndexOf(a.Role).CompareTo(sortList.IndexOf(b.Role)));

		return sortedItems;
	}

	/// <summary>
	/// Empty override, so touching the bar does nothing.
	/// </summary>
	protected override void OnTouched(TouchBOEventArgs args)
	{
	}
}
