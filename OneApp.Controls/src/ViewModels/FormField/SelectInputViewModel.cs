/*
 * An input whose value is picked from a list of options in a sheet: OpenSelectCommand marks the
 * input touched and open, awaits the sheet manager's select list, stores any non-empty answer as
 * the value and then marks it closed.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Controls.Enums;
using OneApp.Controls.ViewModels.Sheets;
using OneApp.Core.Models.Images;
using System.Windows.Input;

namespace OneApp.Controls.ViewModels.FormField;

public class SelectInputViewModel : InputBaseViewModel
{
    private readonly ISheetManagerBase _sheetManager;
    private List<string> _options = new();
    private string _title;
    private bool _isLongList;
    private readonly ICommand _openSelectCommand;
    private bool _isOpen;

    public SelectInputViewModel(string title, List<string> options, ISheetManagerBase sheetManager, bool isLongList = false)
    {
        _sheetManager = sheetManager;
        _isLongList = isLongList;
        _openSelectCommand = new RelayCommand(OnOpenSelect);
        _title = title;

        // The options list is kept by reference, so later changes the caller makes to it show up
        // in the sheet.
        this._options = options;
    }

    public List<string> Options
    {
        get => _options;
        set => Set(ref _options, value);
    }

    public ICommand OpenSelectCommand => _openSelectCommand;

    public bool AllowDefaultValue { get; set; }

    public ImageType SelectIcon => ImageType.ArrowDown;

    public bool IsOpen
    {
        get => _isOpen;
        set => Set(ref _isOpen, value);
    }

    public void SetValue(string? value)
    {
        Value = value;
    }

    /// <summary>
    /// Runs from OpenSelectCommand; being async void, callers cannot await its end.
    /// </summary>
    public async void OnOpenSelect()
    {
        IsTouched = true;
        IsOpen = true;

        var response = await _sheetManager.DisplaySelectListAsync(
            _title,
            Options,
            Value,
            true,
            null,
            null,
            _isLongList);

        // A null or empty answer leaves the current value unchanged.
        if (!string.IsNullOrEmpty(response))
        {
            SetValue(response);
        }
        IsOpen = false;
    }
}
