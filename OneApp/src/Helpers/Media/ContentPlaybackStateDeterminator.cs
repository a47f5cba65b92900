/*
 * Keeps the playing and highlighted flags of the media list item view models in step with what the
 * selected product is playing. Load applies the current now-playing value once and then listens
 * for changes. A portable product reports changes through the TelveRoer player's MediaItemChanged
 * event; any other product reports them through its now-playing observable. Every update goes
 * through DetermineContentPlayState, which picks a track id and calls OnTrackPlayed or
 * OnTrackPaused to update the grouped or flat item list. Unload removes the observable
 * subscription and the event handler.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading;
using OneApp.Controls.ViewModels.Media;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Media;
using OneApp.Core.Models.Product.Playback;
using OneApp.Services;
using OneApp.SharedPlatforms.Services.RalvinexMediaManager;
using OneApp.Sources.Shared.Interfaces.Managers;
using OneApp.Utilities;
using OneApp.Utilities.Extensions;
using OneApp.ViewModels.Media;

namespace OneApp.Helpers.Media
{
	/// <summary>
	/// A helper class that determines the playback state of the content items
	/// </summary>
	public class ContentPlaybackStateDeterminator
	{
		private readonly IAppManagers _appManagers;
		/// <summary>
		/// Filled by Load; DisposeSubscriptions disposes and empties it, so a Load after Unload
		/// starts with no stale subscriptions.
		/// </summary>
		private readonly List<IDisposable> _subscriptionDisposables = new List<IDisposable>();
		private readonly MediaDetailsCollectionViewModel _collectionVM;
		private readonly INewMusicManager _musicManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="ContentPlaybackStateDeterminator"/> class.
		/// </summary>
		/// <param name="appManagers">The app managers</param>
		/// <param name="musicManager">The music manager</param>
		/// <param name="collectionVM">The media details collection view model</param>
		public ContentPlaybackStateDeterminator(IAppManagers appManagers, INewMusicManager musicManager, MediaDetailsCollectionViewModel collectionVM)
		{
			_appManagers = appManagers;
			_musicManager = musicManager;
			_collectionVM = collectionVM;
		}


		/// <summary>
		/// Loads the helper
		/// </summary>
		public void Load()
		{
			IProduct selectedProduct = _appManagers.ProductManager.SelectedProduct;

			// Without a selected product nothing is applied or subscribed.
			if (selectedProduct == null)
			{
				return;
			}

			// Applies the current state first, so the list is correct before any change
			// notification arrives.
			DeterminePlayState();

			if(selectedProduct.IsPortableProduct)
			{
				// If no TelveRoer player exists, a portable product gets no further updates after
				// the initial state.
				TelveRoer.Player?.Let(g => g.MediaItemChanged += OnTelveRoerMediaItemChanged);
			}
			else
			{
				// Handlers run on the synchronization context that is current when Load is called,
				// so Load should be called from the thread that owns the view models.
				_subscriptionDisposables.Add(selectedProduct
					.Playback
					.PlaybackNowPlayingObservable
					.ObserveOn(SynchronizationContext.Current)
					.GuardedSubscribe(HandleNowPlayingChanged));
			}
		}

		/// <summary>
		/// Replaces the flat list that the non-grouped branches walk.
		/// </summary>
		public void SetItems(IList<MediaListItemCellViewModelBase> items)
		{
			_collectionVM.Items = items;
		}

		public void DeterminePlayState()
		{
			IProduct selectedProduct = _appManagers.ProductManager.SelectedProduct;
			if (selectedProduct != null)
			{
				// Result?.Value is null when no now-playing value is known yet;
				// DetermineContentPlayState then returns without touching the list.
				DetermineContentPlayState(selectedProduct.Playback.PlaybackNowPlaying.Result?.Value);
			}
		}

		/// <summary>
		/// Unloads the helper and disposes its subscriptions
		/// </summary>
		public void Unload()
		{
			DisposeSubscriptions();

			TelveRoer.Player?.Let(g => g.MediaItemChanged -= OnTelveRoerMediaItemChanged);
		}


		/// <summary>
		/// Event handler for when a track begun playing
		/// </summary>
		/// <param name="contentItemId">The id of a track</param>
		public void OnTrackPlayed(string contentItemId)
		{
			// Only Syrotec, or Tidal on a product that can play it, updates the list; a null id
			// clears nothing.
			if (contentItemId == null || (_musicManager.SelectedMusicProvider != MusicProviderTypesEnum.Syrotec
				&& (_musicManager.SelectedMusicProvider != MusicProviderTypesEnum.Tidal || !CanSelectedProductPlayTidal())))
			{
				return;
			}

			// Only items whose Id equals contentItemId end up highlighted and playing; every other
			// item has both flags cleared.
			if (_collectionVM.AreItemsGrouped)
			{
				foreach (var group in _collectionVM.Groups)
				{
					foreach (var item in group)
					{
						var viewModel = item as MediaListItemCellViewModelBase;
						viewModel.IsHighlighted = viewModel.Id == contentItemId;
						viewModel.IsPlaying = viewModel.Id == contentItemId;
					}
				}
			}
			else
			{
				foreach (var item in _collectionVM.Items)
				{
					var viewModel = item as MediaListItemCellViewModelBase;
					if (viewModel is not null)
					{
						viewModel.IsHighlighted = viewModel.Id == contentItemId;
						viewModel.IsPlaying = viewModel.Id == contentItemId;
					}
				}
			}
		}

		private void OnTelveRoerMediaItemChanged(object? sender, TelveRoerTrackInfo e)
		{
			// The event carries only an id, so a playing state is assumed. For portable products
			// DetermineContentPlayState replaces this id with the player's current track id
			// anyway.
			DetermineContentPlayState(new PlaybackNowPlaying(e.Id, PlaybackState.Playing, null));
		}

		private void DetermineContentPlayState(PlaybackNowPlaying? playbackNowPlaying)
		{
			if (playbackNowPlaying == null)
			{
				return;
			}

			// A missing state falls back to Idle_Inactive before IsPlaying is asked.
			var isPlaying = playbackNowPlaying.PlaybackState.GetValueOrDefault(PlaybackState.Idle_Inactive).IsPlaying();
			string? trackId = playbackNowPlaying.Metadata?.SourceId;
			Unfinished.Tidal.FUTURE("This is a temporary solution until RENLAVIA updates the TelveRoer class. We need to keep the currently playing track id somehow");
			// For portable products the id comes from the TelveRoer player, and the metadata
			// SourceId read above is discarded.
			if (_appManagers.ProductManager?.SelectedProduct?.IsPortableProduct == true)
			{
				trackId = TelveRoer.Player?.GetCurrentTrackId();
			}

			if (isPlaying)
			{
				OnTrackPlayed(trackId);
			}
			else
			{
				// Any non-playing state keeps the matching track highlighted but clears every
				// playing flag.
				OnTrackPaused(trackId);
			}
		}

		/// <summary>
		/// Unlike OnTrackPlayed, this applies no provider check and does not filter out a null id.
		/// </summary>
		private void OnTrackPaused(string contentItemId)
		{
			if (_collectionVM.AreItemsGrouped)
			{
				foreach (var group in _collectionVM.Groups)
				{
					foreach (var item in group)
					{
						var viewModel = item as MediaListItemCellViewModelBase;
						viewModel.IsHighlighted = viewModel.Id == contentItemId;
						viewModel.IsPlaying = false;
					}
				}
			}
			else
			{
				foreach (var item in _collectionVM.Items)
				{
					var viewModel = item as MediaListItemCellViewModelBase;
					if (viewModel is not null)
					{
						viewModel.IsHighlighted = viewModel.Id == contentItemId;
						viewModel.IsPlaying = false;
					}
				}
			}
		}

		private bool CanSelectedProductPlayTidal()
		{
			var selectedProduct = _appManagers.ProductManager.SelectedProduct;
			bool isProductTidalCompatible = TidalCompatibilityDeterminator.IsProductTidalCompatible(selectedProduct);
			var isPortableProduct = selectedProduct?.IsPortableProduct == true;
			// A portable product counts as able to play Tidal even when disconnected; any other
			// product must be connected and pass the compatibility check. For example, a
			// connected, non-portable product that fails the check gives false.
			return (selectedProduct?.IsConnected == true && isProductTidalCompatible) || isPortableProduct;
		}

		private void HandleNowPlayingChanged(PlaybackNowPlayingChangedEvent eventArgs)
		{
			DetermineContentPlayState(eventArgs.PlaybackNowPlaying);
		}

		private void DisposeSubscriptions()
		{
			foreach (var disposable in _subscriptionDisposables)
			{
				disposable?.Dispose();
			}

			_subscriptionDisposables.Clear();
		}
	}
}
