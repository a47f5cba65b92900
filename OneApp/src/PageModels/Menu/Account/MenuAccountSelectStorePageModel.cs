/*
 * Lets the user pick a preferred store from nearby dealers or from the dealers of a country chosen
 * in a sheet. The choice is written into the impersonation manager's finalization summary. Loading
 * reads the location permission, builds the nearby list, and only then fetches countries in the
 * background. The globe button that opens the country sheet is added when the permission is
 * granted. Tapping a cell stores its id and name and navigates back one page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Managers;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Extensions;
using OneApp.Core.Models;
using OneApp.Core.Models.Common.Menus;
using OneApp.Core.Models.Images;
using OneApp.Core.Models.Impersonation;
using OneApp.Interfaces;
using OneApp.Layouts.Archetypes;
using OneApp.SharedPlatforms.Interfaces.Permissions;
using OneApp.SharedPlatforms.Models.Permissions;
using OneApp.Strings;
using OneApp.Utilities.Threading;
using OneApp.ViewModels.Cells;
using IAppManagers = OneApp.Core.Interfaces.Managers.IAppManagers;

namespace OneApp.PageModels.Menu.Account
{
	public class MenuAccountSelectStorePageModel : FixedArchetypeModel
	{
		public const string StoreSelectionContextKey = "StoreSelectionContext";

		private readonly Lazy<IDealerManager> _dealerManager;
		private readonly Lazy<IImpersonationManager> _impersonationManager;
		private readonly IAppServices _appServices;
		private readonly IAppManagers _appManagers;
		private readonly ISheetManager _sheetManager;
		private readonly IPermissionManager _permissionManager;
		/// <summary>
		/// Starts empty so the country sheet can open before LoadShopsAsync finishes, and that
		/// fetch replaces the list wholesale. A null fetch result makes OpenCountryListSheetAsync
		/// do nothing.
		/// </summary>
		private List<string> _countries = [];

		private string _selectedCountry;
		private ObservableCollection<PreferredStoreCellViewModel> _dealerList;
		private string _selectedStoreId;
		private RelayCommand _countrySheetCommand;

		public MenuAccountSelectStorePageModel(
			Lazy<IDealerManager> dealerManager,
			Lazy<IImpersonationManager> impersonationManager,
			IAppServices appServices,
			IAppManagers appManagers,
			ISheetManager sheetManager,
			IPermissionManager permissionManager)
		{
			_dealerManager = dealerManager;
			_impersonationManager = impersonationManager;
			_appServices = appServices;
			_appManagers = appManagers;
			_sheetManager = sheetManager;
			_permissionManager = permissionManager;
			_countrySheetCommand = new RelayCommand(OpenCountryListSheetAsync);
			GoToSettingsCommand = new RelayCommand(GoToSettings);

			PageTitle = FeatureResources.AccountSettingsDealerSelectDealer;
		}

		public RelayCommand CountrySheetCommand => _countrySheetCommand;

		public RelayCommand GoToSettingsCommand { get; }

		public IDealerManager DealerManager => _dealerManager.Value;

		public IImpersonationManager ImpersonationManager => _impersonationManager.Value;

		public string PermissionHeader => FeatureResources.PreferredStoreMissingPermissionHeader;

		public string PermissionDescription => FeatureResources.PreferredStoreMissingPermissionDescription;

		public string PermissionButtonText => FeatureResources.GeneralGoToSettings;

		public string SetStoreText => FeatureResources.AccountSettingsDealerSelectDealer;

		public string SelectedCountry
		{
			get => _selectedCountry;
			private set => Set(ref _selectedCountry, value);
		}

		/// <summary>
		/// Stays true until LoadLocationPermissionAsync reports the real state.
		/// </summary>
		private bool _hasLocationPermission = true;
		public bool HasLocationPermission
		{
			get => _hasLocationPermission;
			private set
			{
				// The navigation item is rebuilt on every assignment, even when the value is
				// unchanged.
				Set(ref _hasLocationPermission, value);
				CreateSelectStoreNavigationItem();
			}
		}

		public ObservableCollection<PreferredStoreCellViewModel> DealerList
		{
			get => _dealerList;
			private set => Set(ref _dealerList, value);
		}

		protected override async Task OnDerivedLoadAsync()
		{
			await LoadContentAsync();
		}

		private async Task LoadContentAsync()
		{
			// Permission and the nearby list are awaited in order. The country list finishes in
			// the background, so the page does not wait for it.
			await LoadLocationPermissionAsync();
			await LoadNearestDealersAsync();

			BackgroundTask.RunNonBlocking(LoadShopsAsync(), true);
		}

		private async Task LoadShopsAsync()
		{
			_countries = await DealerManager.GetDealerCountryListAsync();
		}

		private void CreateSelectStoreNavigationItem()
		{
			// Without permission, RightNavigationItems is left as it was rather than cleared.
			if (_hasLocationPermission)
			{
				RightNavigationItems =
				[
					new NavigationItem(ImageType.Globe, CountrySheetCommand)
				];
			}
		}

		private async void OpenCountryListSheetAsync()
		{
			if (_countries != null)
			{
				string result = await _sheetManager.DisplaySelectListAsync(FeatureResources.AccountSettingsDealerSelectCountry,
				_countries,
				SelectedCountry,
				true,
				null,
				null,
				true);

				// A null result from the sheet leaves the selection and the list untouched.
				if (result != null)
				{
					SetSelectedCountry(result);
				}
			}
		}

		private void SetSelectedCountry(string country)
		{
			SelectedCountry = country;

			if (!string.IsNullOrEmpty(SelectedCountry))
			{
				// For the show-all entry, the nearby dealers are reloaded and the cities lookup
				// below still runs with that same text. Both run in the background, and whichever
				// finishes last sets DealerList.
				if (SelectedCountry.Equals(FeatureResources.MarqueeShowAllButtonTitle))
				{
					BackgroundTask.RunNonBlocking(LoadNearestDealersAsync(), true);
				}

				BackgroundTask.RunNonBlocking(LoadCitiesAsync(SelectedCountry), true);
			}
		}

		private async Task LoadNearestDealersAsync()
		{
			List<DealerCellItemViewModel> nearestDealers = await DealerManager.GetNearestDealersAsync();

			if (nearestDealers != null)
			{
				// Each cell carries the dealer id as both its id and its command data, so a tap
				// hands that id to SaveStoreAsync. The description puts the address and the city
				// on separate lines.
				var preferredStoreCells = nearestDealers.Select(s =>
					new PreferredStoreCellViewModel(
						id: s.Id,
						title: s.Name,
						description: s.Address + "\n" + s.City,
						command: new AsyncRelayCommand<string>(SaveStoreAsync),
						data: s.Id
					)
				).ToList();

				// A fixed "0" entry for choosing no store is appended after the dealers.
				preferredStoreCells.Add(new PreferredStoreCellViewModel(
						id: "0",
						title: FeatureResources.AccountSettingsDealerSelectDealerNoStore,
						description: FeatureResources.AccountSettingsDealerSelectDealerNoStoreDescription,
						command: new AsyncRelayCommand<string>(SaveStoreAsync),
						data: "0"
					));

				DealerList = preferredStoreCells.ToObservableCollection();

				// The permission is read again here, but only when dealers were returned.
				await LoadLocationPermissionAsync();
			}
		}

		private async Task LoadCitiesAsync(string selectedCountry)
		{
			// Builds cells the same way as LoadNearestDealersAsync, and leaves DealerList
			// unchanged if the result is null.
			List<Dealer> dealers = await DealerManager.GetDealerCitiesByCountryListAsync(selectedCountry);

			if (dealers != null)
			{
				var preferredStoreCells = dealers.Select(s =>
					new PreferredStoreCellViewModel(
						id: s.DealerId,
						title: s.Name,
						description: s.Address + "\n" + s.City,
						command: new AsyncRelayCommand<string>(SaveStoreAsync),
						data: s.DealerId
					)
				).ToList();

				preferredStoreCells.Add(new PreferredStoreCellViewModel(
						id: "0",
						title: FeatureResources.AccountSettingsDealerSelectDealerNoStore,
						description: FeatureResources.AccountSettingsDealerSelectDealerNoStoreDescription,
						command: new AsyncRelayCommand<string>(SaveStoreAsync),
						data: "0"
					));

				DealerList = preferredStoreCells.ToObservableCollection();
			}
		}

		private void GoToSettings()
		{
			_appServices.ExternalApp.OpenAppSettings();
		}

		private async Task SaveStoreAsync(string storeId)
		{
			// Null or empty ids cause no write and no navigation.
			if (!string.IsNullOrEmpty(storeId))
			{
				AccountControlFinalizationSummary accountFinalizationDetails = ImpersonationManager.GetFinalizationSummary();

				DealerCellItemViewModel dealer = await DealerManager.GetDealerByIdAsync(storeId);

				// The summary returned by the impersonation manager is modified in place. If no
				// dealer is found for the id, the no-store title is stored as the name.
				accountFinalizationDetails.CustomerServiceEvent.StoreId = storeId;
				accountFinalizationDetails.CustomerServiceEvent.StoreName = dealer?.Name ?? FeatureResources.AccountSettingsDealerSelectDealerNoStore;

				_appServices.Navigation.GoBack(1);
			}
		}

		private async Task LoadLocationPermissionAsync()
		{
			PermissionState permissionState = await _permissionManager.GetPermissionStateAsync(PermissionTypesEnum.Location);
			// Assigning this also refreshes the globe navigation item through the property setter.
			HasLocationPermission = permissionState.PermissionStatus.IsGranted;
		}
	}
}
