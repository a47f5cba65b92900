using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces.Managers;
using OneApp.Interfaces;

namespace OneApp.ViewModels.ProductSelect;

/// <summary>
/// The product sheet of an account with homes: the name of the home shown, whether there is more
/// than one to pick from, and the tap on the home name (with its place on screen) that lets the
/// sheet offer the others.
/// </summary>
public abstract class MyProductsLocationBaseSheetViewModel : MyProductsBaseSheetViewModel
{
    private string _selectedHomeName = string.Empty;
    private bool _hasMoreThanOneHome;

    protected MyProductsLocationBaseSheetViewModel(IAppManagers appManagers, IAppServices appServices, ISheetManager sheetManager)
        : base(appManagers, appServices, sheetManager)
    {
        HomesLabelTappedCommand = new AsyncRelayCommand<Rect?>(OnHomesLabelTappedAsync);
    }

    public string SelectedHomeName
    {
        get => _selectedHomeName;
        set => Set(ref _selectedHomeName, value);
    }

    public bool HasMoreThanOneHome
    {
        get => _hasMoreThanOneHome;
        set => Set(ref _hasMoreThanOneHome, value);
    }

    public ICommand HomesLabelTappedCommand { get; }

    protected virtual Task OnHomesLabelTappedAsync(Rect? rect)
    {
        return Task.CompletedTask;
    }
}
