using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product.Playback;
using OneApp.Mozart.Extensions;
using OneApp.Sources.Deezer.Entities;
using OneApp.Sources.Deezer.Managers.Interfaces;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.Music;

namespace OneApp.Helpers.Media
{
	/// <summary>
	/// Helper class that handles the state of the Deezer's Flow button
	/// </summary>
	public class DeezerFlowButtonStateDeterminator
	{
		private readonly IAppManagers _appManagers;
		private readonly IDeezerMusicManager _deezerMusicManager;
		private readonly DeezerFlowButtonViewModel _flowButtonVM;
		private readonly List<IDisposable> _subscriptionDisposables = new List<IDisposable>();


		/// <summary>
		/// Initializes a new instance of the <see cref="DeezerFlowButtonStateDeterminator"/> class.
		/// </summary>
		/// <param name="appManagers">The app managers</param>
		/// <param name="deezerMusicManager">The Deezer music manager</param>
		/// <param name="flowButtonVM">The flow button's VM reference</param>
		public DeezerFlowButtonStateDeterminator(IAppManagers appManagers, IDeezerMusicManager deezerMusicManager, DeezerFlowButtonViewModel flowButtonVM)
		{
			_appManagers = appManagers;
			_deezerMusicManager = deezerMusicManager;
			_flowButtonVM = flowButtonVM;
		}

		/// <summary>
		/// Loads the helper
		/// </summary>
		public void Load()
		{
			var selectedProduct = _appManagers.ProductManager.SelectedProduct;

			if(selectedProduct == null)
			{
				return;
			}

			// Blocks on the current now playing result so the button starts in the right state
			// before change events arrive.
			DetermineFlowPlayState(selectedProduct.Playback.PlaybackNowPlaying.Result?.Value);
			_subscriptionDisposables.Add(selectedProduct
				.Playback
				.PlaybackNowPlayingObservable
				.ObserveOn(UiContext.MainContext)
				.GuardedSubscribe(HandleNowPlayingChanged)
			);
		}

		/// <summary>
		/// Unloads the helper
		/// </summary>
		public void Unload()
		{
			DisposeSubscriptions();
		}

		/// <summary>
		/// Determines the state of the playback and changes the <see cref="DeezerFlowButtonViewModel"/>
		/// </summary>
		public void DetermineFlowPlayState(PlaybackNowPlaying playbackNowPlaying)
		{
			// No now playing data means Flow is not playing.
			if (playbackNowPlaying != null)
			{
				_flowButtonVM.IsPlaying = playbackNowPlaying.IsPlayingDeezerFlow();
			}
			else
			{
				_flowButtonVM.IsPlaying = false;
			}
		}

		/// <summary>
		/// Determines whether the button is supported or not
		/// </summary>
		public async Task DetermineFlowSupportAsync(bool isAuthenticated)
		{
			if (isAuthenticated)
			{
				// The user is fetched only when authenticated; visibility is set after the await
				// completes.
				DeezerUser deezerUser = await _deezerMusicManager.GetUserAsync();
				_flowButtonVM.IsVisible = CanUseDeezerFlow(isAuthenticated, deezerUser);
			}
			else
			{
				_flowButtonVM.IsVisible = false;
			}
		}

		private bool CanUseDeezerFlow(bool isAuthenticated, DeezerUser deezerUser)
		{
			var selectedProduct = _appManagers.ProductManager.SelectedProduct;
			if (selectedProduct != null)
			{
				// Only active or trial accounts qualify; a null user fails this check.
				var isDeezerAccountValid = deezerUser?.Status == UserStatus.Active || deezerUser?.Status == UserStatus.Trial;
				// The product type must support Mozart for Flow to be offered.
				var productSupportsMozart = selectedProduct.ProductType.Capabilities.TypeCapabilities.SupportsMozart;
				return isAuthenticated && isDeezerAccountValid && productSupportsMozart;
			}

			// Without a selected product the button stays hidden.
			return false;
		}

		private void HandleNowPlayingChanged(PlaybackNowPlayingChangedEvent eventArgs)
		{
			DetermineFlowPlayState(eventArgs.PlaybackNowPlaying);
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
