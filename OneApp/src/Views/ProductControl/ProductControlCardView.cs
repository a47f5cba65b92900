/*
 * Shows at most one dismissible card for a product in an 80-high strip. LoadProduct subscribes to
 * reachability changes and adds one card view model per configured card. CheckIfCardShouldBeShown
 * picks the first card that has no stored preference and says it should be shown, puts it in
 * Content on the main thread, and fades the strip in or out. Closing a card records it through
 * ProductControlCardHelper and runs the check again. LoadProduct adds to the existing list without
 * clearing it, while ClearCards empties it and hides the view.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using OneApp.Application.Services;
using OneApp.Controls.Effects;
using OneApp.Controls.Views.Specifics;
using OneApp.Core.Events;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Storage;
using OneApp.Core.Models.ProductControl;
using OneApp.Helpers;
using OneApp.PageModels.ProductControl;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.ProductControl.Cards.Base;
using OneApp.Views.ProductControl.Cards;
using OneApp.Views.ProductControl.Cards.Base;

namespace OneApp.Views.ProductControl;

internal class ProductControlCardView : ProductControlHeaderInfoViewBase {

	private IProduct? _product;
	private readonly Lazy<IStorageService> _storageService;
	private List<ProductControlCardBaseViewModel> _cardViewModels = new();
	private ProductControlCardBase? _shownCard;
	/// <summary>
	/// Replaced on each LoadProduct, and the previous source is cancelled, so a check still
	/// awaiting a view model for the old product returns early.
	/// </summary>
	private CancellationTokenSource? _tokenSource;

	public ProductControlCardView() : base(animate: true) {
		_storageService = ServiceHelper.GetService<Lazy<IStorageService>>();
		BackgroundColor = Colors.Transparent;
		HorizontalOptions = LayoutOptions.Fill;
		Padding = new Thickness(0);
		Margin = new Thickness(0);
		HeightRequest = 80;
	}

	/// <summary>
	/// Invoked with the product's reachability when the strip becomes visible, and with false when
	/// it hides.
	/// </summary>
	public Action<bool>? IsCardShown { get; set; }

	public void LoadProduct(IProduct product) {
		if (_product != null) {
			_product.IsReachableChanged -= OnReachableChanged;
		}
		_product = product;
		_tokenSource?.Cancel();
		_tokenSource = new CancellationTokenSource();
		// Without control configurations the product is stored, but reachability is not applied,
		// no handler is subscribed and no cards are added.
		if (product.ProductControlConfigurations == null) return;

		SetReachable(product.IsReachable);
		product.IsReachableChanged += OnReachableChanged;
		foreach (var cardConfiguration in product.ProductControlConfigurations.Cards) {
			_cardViewModels.Add(ProductControlCardHelper.GetCardViewModel(cardConfiguration, product));
		}
	}

	public async Task CheckIfCardShouldBeShown() {
		ProductControlCardBase? newShownCard = null;
		// Captured once, so a LoadProduct during the awaits below is seen through the old, now
		// cancelled token.
		var token = _tokenSource?.Token;

		// ToArray takes a snapshot, so ClearCards or LoadProduct changing the list during an await
		// cannot break the enumeration.
		foreach (var cardViewModel in _cardViewModels.ToArray()) {
			var preferenceKey = ProductControlCardHelper.GetCardPreferenceKey(
				_product?.ProductInfo.Serial,
				cardViewModel.GetType()
			);
			var preference = _storageService?.Value.LoadPreference<string?>(preferenceKey);
			// Any stored value under this serial and card-type key skips the card, whatever the
			// value is.
			if (preference != null)
				continue;

			var shouldBeShown = await cardViewModel.ShouldBeShownAsync();
			if (token?.IsCancellationRequested == true)
				return;
			if (!shouldBeShown)
				continue;

			// Keeps the card already on screen instead of building a new one for the same view
			// model.
			if (_shownCard?.ViewModel == cardViewModel) {
				newShownCard = _shownCard;
				break;
			}

			cardViewModel.CloseCommand = new Command(CloseShownCard);
			var card = GetCard(cardViewModel);
			newShownCard = _shownCard = card;

			// _shownCard is set right away so later checks see it, but Content is assigned on the
			// main thread because the code may run off it after the await.
			MainThread.BeginInvokeOnMainThread(() => {
				Content = card;
			});

			break;
		}

		if (newShownCard == null)
			_shownCard = null;

		if (_shownCard != null) {
			// Fades to 1 only for a reachable product. An unreachable product leaves the strip
			// visible but fully transparent.
			if (Opacity == 0 || !IsVisible) {
				IsVisible = true;
				IsCardShown?.Invoke(_product?.IsReachable ?? false);
				await this.FadeTo(_product?.IsReachable == true ? 1 : 0);
			}
		} else {
			if (Opacity == 1 || IsVisible) {
				await this.FadeTo(0);
				IsVisible = false;
				IsCardShown?.Invoke(false);
			}
		}
	}

	public void ClearCards() {
		_cardViewModels.Clear();
		_shownCard = null;
		Content = null;
		Opacity = 0;
		IsVisible = false;
	}

	protected override void OnTouched(TouchBOEventArgs args) {
	}

	[UnconditionalSuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
	[UnconditionalSuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "<Pending>")]
	private void OnReachableChanged(object? sender, ProductEventArgs e) {
		UiContext.InvokeOnMainThread(() => {
			SetReachable(e.Product?.IsReachable ?? false);
		});
	}

	[UnconditionalSuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "<Pending>")]
	[UnconditionalSuppressMessage("AOT", "IL3050:RequiresDynamicCode", Justification = "<Pending>")]
	private async void CloseShownCard() {
		// CloseCommand is cleared and the card type is recorded for this serial before the check
		// runs again and chooses what to show next.
		if (_shownCard != null) {
			_shownCard.ViewModel.CloseCommand = null;
			ProductControlCardHelper.AddCardData(
				_product?.ProductInfo.Serial,
				_shownCard.ViewModel.GetType(),
				_storageService.Value
			);
			await CheckIfCardShouldBeShown();
		}
	}

	/// <summary>
	/// Every non-null view model becomes a SimpleCard; the null arm is reached only for a null
	/// argument.
	/// </summary>
	private ProductControlCardBase? GetCard(ProductControlCardBaseViewModel viewModel) {
		return viewModel switch {
			{ } => new SimpleCard(viewModel),
			_ => null
		};
	}

	/// <summary>
	/// Changes opacity whether or not a card is shown; IsVisible is left to
	/// CheckIfCardShouldBeShown.
	/// </summary>
	private async void SetReachable(bool isReachable) {
		IsEnabled = isReachable;
		await this.FadeTo(isReachable ? 1 : 0);
	}
}
