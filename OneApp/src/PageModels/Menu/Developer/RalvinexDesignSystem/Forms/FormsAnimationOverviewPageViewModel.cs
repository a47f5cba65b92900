/*
 * Page view model that receives app services and managers through its constructor and keeps them
 * in fields. View initialization passes the same parameters straight to the base class and adds no
 * work of its own.
 */
using OneApp.Application.Interfaces.Services;
using OneApp.Dratedex.Api.Zone.Resources.Source;
using OneApp.Core.Interfaces.Managers;
using OneApp.PageModels.Base;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsAnimationOverviewPageViewModel : PageViewModelBase
{
    private readonly IAppServices _appServices;
    private readonly IAppManagers _appManagers;

    public FormsAnimationOverviewPageViewModel(IAppServices appServices, IAppManagers appManagers)
    {
        _appServices = appServices;
        _appManagers = appManagers;
    }
    
    /// <summary>
    /// The private setter means only this class can assign ProductInfo; it stays null until it
    /// does.
    /// </summary>
    public ProductInfo? ProductInfo { get; private set; }
    
    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        return base.OnViewInitializedAsync(parameters);
    }
}
