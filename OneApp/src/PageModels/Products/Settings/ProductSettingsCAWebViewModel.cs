/*
 * Shows a product's own web configuration page during setup. Initialization reads the product's
 * jabber ID, JSON-serialized region settings and an endpoint path from the navigation parameters.
 * SetUrl then joins the product's IP address and that path into an http URL, adds the country and
 * time zone as query values, and raises Url's change notification. NextCommand hands control to
 * SetupConductor to move setup to its next component.
 */
#nullable enable

using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using OneApp.Strings;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Product.ConnectedAudio.Bnr.Region;
using OneApp.Core.Interfaces.Product.Platforms.Base;
using OneApp.Core.Models.Authentication;
using OneApp.Core.Models.Enums;
using OneApp.Core.Models.Product;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Logging;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Application.Interfaces.Managers;
using OneApp.Core.Interfaces.Product.Platforms.Base.Listening;

namespace OneApp.PageModels.Products.Settings;

public class ProductSettingsCAWebViewModel : SetupBindableViewModelBase
{
	/// <summary>
	/// Each key's value equals its constant's name via nameof, so callers pass parameters under
	/// these constants.
	/// </summary>
	public const string JabberIdParameterKey = nameof(JabberIdParameterKey);
	public const string ProductRegionSettingsParameterKey = nameof(ProductRegionSettingsParameterKey);
	public const string ProductWebEndpointSuffixParameterKey = nameof(ProductWebEndpointSuffixParameterKey);
	private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(ProductSettingsCAWebViewModel));

	private readonly IProductList _productList;

	private ProductInfo? _product;
	private ProductRegionSettings? _regionSettings;
	private string _webEndpointSuffix = null!;

	public ProductSettingsCAWebViewModel(IProductList productList)
	{
		PageTitle = FeatureResources.PageTitlsolleDexConfigure;
		NextCommand = new RelayCommand(Next);

		_productList = productList;
	}

	/// <summary>
	/// When the setup parameters ask to show the web view in setup, back warns before leaving; a
	/// null Parameters object gives the default button.
	/// </summary>
	public override BackButtonTypesEnum BackButtonType => SetupConductor.Parameters?.ShowWebViewInSetup ?? false ? BackButtonTypesEnum.WithWarningOnExit : BackButtonTypesEnum.Default;

	public string UnreachableText { get; } = FeatureResources.ProductSetupLabelUnreachable;
	public RelayCommand NextCommand { get; }

	/// <summary>
	/// Exposes the base IsPageLoading under a web-view name, so setting it drives the shared page
	/// loader.
	/// </summary>
	public bool IsWebPageLoading
	{
		get => IsPageLoading;
		set => IsPageLoading = value;
	}

	public string? Url { get; set; }

	protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
	{
		parameters.TryGetValue(JabberIdParameterKey, out string? jabberId);

		if (jabberId != null)
		{
			// An unknown jabber ID leaves _product null, and SetUrl then builds the host from the
			// path suffix alone.
			_product = _productList.ResolveByJabberId(jabberId)?.ProductInfo;
		}

		// Region settings arrive as JSON text; malformed JSON makes JsonSerializer throw here.
		_regionSettings = parameters.TryGetValue(ProductRegionSettingsParameterKey, out string? regionSettingsAsString) ?
			JsonSerializer.Deserialize<ProductRegionSettings>(regionSettingsAsString) :
			null;

		_webEndpointSuffix = parameters.TryGetValue(ProductWebEndpointSuffixParameterKey, out string? path) ?
			path :
			string.Empty;

		SetUrl();
		return base.OnViewInitializedAsync(parameters);
	}

	private void SetUrl()
	{
		UriBuilder builder = new("http", _product?.IpAddress + _webEndpointSuffix);

		if (_regionSettings != null)
		{
			// The time zone is escaped because values in Area/City form contain characters that
			// are not literal in a query; with no region settings the query is left out and only a
			// warning is logged.
			builder.Query = $"countryCode={_regionSettings.Country}&originalTimezoneString={Uri.EscapeDataString(_regionSettings?.TimeZone ?? string.Empty)}";
		}
		else
		{
			_logger.Warn($"ProductWebViewModel did not receive any regional settings. This may cause the product to reset the time zone setting.");
		}

		Url = builder.ToString();
		RaisePropertyChanged(nameof(Url));
	}

	/// <summary>
	/// Declared async void because RelayCommand wraps a synchronous action.
	/// </summary>
	private async void Next()
	{
		await SetupConductor.NextComponentAsync();
	}

}
