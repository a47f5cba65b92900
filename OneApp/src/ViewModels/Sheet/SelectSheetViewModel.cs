/*
 * Backs a selection sheet with a title, description texts and a list of action cells. The first
 * constructor builds cells from plain strings and marks the selected one. The second constructor
 * takes ready-made cells and stores the given list as it is.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Images;
using OneApp.PageModels.Base;

namespace OneApp.ViewModels.Sheet;

public class SelectSheetViewModel : BindableViewModelBase
{
    private string _title;
    private string _description;
    private string _descriptionMeta;
    private List<CommandActionCellViewModel> _options = new();

    public SelectSheetViewModel(string title, List<string> options, string selectedOption, bool showRightImage, string description, string descriptionMeta)
    {
        _title = title;
        _description = description;
        _descriptionMeta = descriptionMeta;
        foreach (var option in options)
        {
            // Uses ordinal string equality, so every option equal to selectedOption gets the
            // checkmark and all others get the dimmed one. When showRightImage is false, no image
            // is passed at all.
            var imageType = option == selectedOption ? ImageType.MenuCheckmark : ImageType.MenuCheckmarkDim;
            var cellViewModel = new CommandActionCellViewModel(option, null, showRightImage ? imageType : null, null, null, null, false, null, null, null, true);
            _options.Add(cellViewModel);
        }
    }

    public SelectSheetViewModel(string title, List<CommandActionCellViewModel> options, string description, string descriptionMeta)
    {
        _title = title;
        _options = options;
        _description = description;
        _descriptionMeta = descriptionMeta;
    }
    public List<CommandActionCellViewModel> Options
    {
        get => _options;
        set => Set(ref _options, value);
    }

    public string Title
    {
        get => _title;
        set => Set(ref _title, value);
    }

    public string Description
    {
        get => _description;
        set => Set(ref _description, value);
    }

    public string DescriptionMeta
    {
        get => _descriptionMeta;
        set => Set(ref _descriptionMeta, value);
    }
}
