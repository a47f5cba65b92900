/*
 * Provides a category cell that shows a list of brand cards, each paired with its own play button.
 * The category has an empty title and the Unknown type, and the constructor hides its header.
 */
using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Common;
using OneApp.Controls.ViewModels.ListItems.Common;
using OneApp.Sources.Shared.Models;

namespace OneApp.ViewModels.Media;

public class MediaCategoryBrandedCardListCellViewModel : MediaCategoryViewModelBase
{
    private List<MediaCategoryBrandedCardModel> _items = new();

    public MediaCategoryBrandedCardListCellViewModel() : base(string.Empty, MediaDataTypesEnum.Unknown)
    {
        CategoryHeaderViewModel.IsVisible = false;
    }

    public List<MediaCategoryBrandedCardModel> Items
    {
        get => _items;
        set => Set(ref _items, value);
    }
}

public class MediaCategoryBrandedCardModel
{
    public MediaCategoryBrandedCardModel(BrandCardViewModel brandCardViewModel)
    {
        BrandCardVM = brandCardViewModel;
        // Every card gets a new icon button preset to the tertiary play image.
        PlayButtonVM = new()
        {
            ImageType = Core.Models.Images.ImageType.PlayTertiary
        };
    }

    public BrandCardViewModel BrandCardVM { get; }

    public IconButtonViewModel PlayButtonVM { get; }
}
