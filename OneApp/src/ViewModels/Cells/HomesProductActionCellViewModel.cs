/*
 * Wraps a product in a hero action cell whose tap toggles a selection flag. IsSelected and
 * ShowCheckMark both go through Set, so bound views update when either changes.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Models.Product;

namespace OneApp.ViewModels.Cells;

public class HomesProductActionCellViewModel : ProductHeroActionCellBaseViewModel
{
    private bool _isSelected;
    private bool _showCheckmark;

    public HomesProductActionCellViewModel(ProductInfo productInfo) : base(productInfo)
    {
        // Replaces the base type's TapCommand so that any tap flips IsSelected.
        TapCommand = new Command(OnTap);
    }

    public bool IsSelected
    {
        get => _isSelected;
        set => Set(ref _isSelected, value);
    }

    public bool ShowCheckMark
    {
        get => _showCheckmark;
        set => Set(ref _showCheckmark, value);
    }

    private void OnTap()
    {
        IsSelected = !IsSelected;
    }
}
