/*
 * Provides a searchable catalogue of every ImageType and FontImageEnum value. The constructor
 * builds one ImageItem per enum value, image items first and font items after, hands the full set
 * to an ItemsFilter and shows it unfiltered. Each search text change runs the filter and replaces
 * ImageItems with the matches. The search bar's load and unload are tied to the page's own derived
 * load and unload.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.ViewModels.Search;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.FontImage;
using OneApp.Core.Models.Images;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Utilities.Filtering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Core.Models.Enums;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem;

public class RalvinexDesignImagesViewModel : ContentArchetypeViewModel
{
    #region Private variables

    /// <summary>
    /// FilterItems is static because it is passed in a field initializer, where instance members
    /// cannot be used.
    /// </summary>
    private readonly ItemsFilter<ImageItem> _itemFilter = new ItemsFilter<ImageItem>(FilterItems);
    private List<ImageItem> _imageItems = new List<ImageItem>();

    #endregion Private variables

    #region Constructor

    public RalvinexDesignImagesViewModel()
    {
        PageTitle = "Images";

        SearchBarVM = new SearchBarViewModel
        {
            SearchChangedCommand = new Command<string>(SearchChanged)
        };
        
        List<ImageItem> mappedImageItems = Enum.GetValues(typeof(OneApp.Core.Models.Images.ImageType))
            .Cast<OneApp.Core.Models.Images.ImageType>()
            .Select(x => new ImageItem(false, x, FontImageEnum.AccessAlarm))
            .ToList() ?? new List<ImageItem>();

        List<ImageItem> mappedFontImageItems = Enum.GetValues(typeof(FontImageEnum))
            .Cast<FontImageEnum>()
            .Select(x => new ImageItem(true, ImageType.AccessAlarm, x))
            .ToList() ?? new List<ImageItem>();

        mappedImageItems.AddRange(mappedFontImageItems);
        // The filter keeps its own copy of the full set, so later filtering always starts from all
        // items, not from the last result.
        _itemFilter.SupplyWithAllItems(mappedImageItems);
        ImageItems = mappedImageItems;
    }

    #endregion Constructor

    #region ViewModel properties

    public SearchBarViewModel SearchBarVM { get; }
    public List<ImageItem> ImageItems
    {
        get => _imageItems;
        // Assigns a new list rather than changing the old one, so the bound view is notified
        // through Set.
        private set => Set(ref _imageItems, value);
    }

    #endregion ViewModel properties

    #region Base methods

    protected override Task OnDerivedLoadAsync()
    {
        SearchBarVM.OnLoad();
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        SearchBarVM.OnUnload();
        return base.OnDerivedUnloadAsync();
    }

    #endregion Base methods

    #region Private methods

    private static bool FilterItems(string filterText, ImageItem imageItem)
    {
        // Filter is not applied
        if (string.IsNullOrEmpty(filterText))
        {
            return true;
        }

        // Matching is a case-insensitive substring test on either enum name; for example, "del"
        // matches an image item whose ImageType is Delete.
        return imageItem.ImageType.ToString().ToLower().Contains(filterText.ToLower())
                   || imageItem.FontImage.ToString().ToLower().Contains(filterText.ToLower());
    }
    
    private void SearchChanged(string searchText)
    {
        ImageItems = _itemFilter.Filter(searchText).ToList();
    }

    #endregion Private methods

    /// <summary>
    /// Item for one row: either an image asset or a font glyph, told apart by IsFontIcon.
    /// </summary>
    public class ImageItem
    {
        public ImageItem(bool isFontIcon, ImageType imageType = OneApp.Core.Models.Images.ImageType.AccessAlarm, FontImageEnum fontImage = FontImageEnum.AccessAlarm)
        {
            IsFontIcon = isFontIcon;
            ImageType = imageType;
            FontImage = fontImage;
        }

        public string DisplayName => IsFontIcon ? FontImage.ToString() : ImageType.ToString();
        
        public bool IsFontIcon { get; }
        public string TypeOfImage => IsFontIcon ? "Font" : "Image";
        public ImageType ImageType { get; }
        public FontImageEnum FontImage { get; }
    }
}
