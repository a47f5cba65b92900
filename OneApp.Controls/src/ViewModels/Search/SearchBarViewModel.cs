/*
 * Search bar view model: while loaded, each change of the input value is forwarded to
 * SearchChangedCommand, either directly or through a throttler, and toggles the clear cross.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using OneApp.Controls.ViewModels.FormField;
using OneApp.Core.Models;
using OneApp.Utilities.Timers;

namespace OneApp.Controls.ViewModels.Search;

public class SearchBarViewModel : ControlViewModelBase
{
    private bool _crossVisible;
    private readonly ThrottlingExecutor<string> _throttler;

    public SearchBarViewModel()
    {
        CancelCommand = new RelayCommand(CancelInput);
        SearchInputViewModel = new InputBaseViewModel();
        SearchCrossVisible = false;
        UseInputThrottling = false;
        // The lambda reads SearchChangedCommand when it fires, so a command assigned after
        // construction is still used.
        _throttler = new ThrottlingExecutor<string>(value => SearchChangedCommand?.Execute(value), 1000, true, false);
    }

    /// <summary>
    /// OnLoad and OnUnload should be paired: each OnLoad call adds one more subscription, so
    /// repeated calls would forward each change more than once.
    /// </summary>
    public void OnLoad()
    {
        SearchInputViewModel.ValueChanged += OnSearchTextChanged;
    }

    public void OnUnload()
    {
        SearchInputViewModel.ValueChanged -= OnSearchTextChanged;
    }

    public InputBaseViewModel SearchInputViewModel { get; private set; }
    public ICommand CancelCommand { get; }

    public Command<string> SearchChangedCommand { get; set; }

    public bool SearchCrossVisible
    {
        get => _crossVisible;
        set => Set(ref _crossVisible, value);
    }

    public bool UseInputThrottling { get; set; }

    private void CancelInput()
    {
        SearchInputViewModel.Value = string.Empty;
    }

    private void OnSearchTextChanged(object sender, InputEventArgs args)
    {
        if (UseInputThrottling)
            _throttler.ChangeValue(args.NewValue);
        else
            SearchChangedCommand?.Execute(args.NewValue);
        // The cross follows the text immediately, even when the search itself is throttled.
        SearchCrossVisible = !string.IsNullOrEmpty(args.NewValue);
    }
}
