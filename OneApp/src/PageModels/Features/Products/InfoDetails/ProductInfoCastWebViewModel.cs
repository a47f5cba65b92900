/*
 * Holds the address for an in-app web page, which arrives as the ParameterKey navigation parameter
 * at view initialisation. IsWebPageLoading forwards to the base page's loading flag so the web
 * view can report progress.
 */
using OneApp.PageModels.Base;
using OneApp.Strings;

namespace OneApp.PageModels.Features.Products.InfoDetails;

public class ProductInfoCastWebViewModel : PageViewModelBase
{
    public const string ParameterKey = "ParameterKey";
    private string? _url;

    public ProductInfoCastWebViewModel()
	{
        PageTitle = FeatureResources.PageTitleGoogleCast;
    }

    public string? Url
    {
        get => _url;
        set => Set(ref _url, value);
    }

    public bool IsWebPageLoading
    {
        get => IsPageLoading;
        set => IsPageLoading = value;
    }

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        Url = parameters[ParameterKey];
        return base.OnViewInitializedAsync(parameters);
    }
}
