/*
 * Builds the remote-control source lists for a product and turns raw source data into view models.
 * Products that support Mozart read configure-remote items through RemoteSetup and convert them to
 * MozartRemoteSourceViewModel. Other products read Sources.GetAllRemoteSourcesAsync and map each
 * Source to a cell or a DratedexRemoteSourceViewModel. GetRemoteSourcesAsync picks the path, first
 * by capability and then by software type, and returns three lists: TV, music and favorites.
 * Whitelists are matched by prefix through CheckIfOnWhiteList.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OneApp.Controls.ViewModels.SelectableCells;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Playback;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.RemoteControl;
using OneApp.Core.Models.Product.Source;
using OneApp.Strings;
using OneApp.ViewModels.Remote;

namespace OneApp.Extensions;

internal static class ProductSourceExtensions
{
    /// <summary>
    /// A null product gives an empty list instead of throwing. Otherwise the items are converted in
    /// the order they arrive.
    /// </summary>
    public static async Task<List<MozartRemoteSourceViewModel>> MozartGetAllRemoteSourcesAsync(this IProduct product)
    {
        if (product == null)
        {
            return new List<MozartRemoteSourceViewModel>();
        }

        return (await product.RemoteSetup.GetConfigureRemoteItemsAsync()).Convert();
    }

    /// <summary>
    /// A null product gives an empty list. Each source is mapped by CreateBnrRemoteItem, so one
    /// failing source turns into a default view model and does not stop the loop.
    /// </summary>
    public static async Task<List<DratedexRemoteSourceViewModel>> DratedexGetAllRemoteSourcesAsync(this IProduct product)
    {
        if (product == null)
        {
            return new List<DratedexRemoteSourceViewModel>();
        }

        var bnrSources = await product.Sources.GetAllRemoteSourcesAsync(usefilter: true, useNormalFilter: false);

        var remoteList = new List<DratedexRemoteSourceViewModel>();
        foreach (var source in bnrSources)
        {
            remoteList.Add(CreateBnrRemoteItem(source));
        }

        return remoteList;
    }

    /// <summary>
    /// Unlike the two methods above, this one reads ProductType at once, so product must not be
    /// null.
    /// </summary>
    public static async Task<(List<SelectableCellViewModel> tvRemoteItems, List<SelectableCellViewModel> musicRemoteItems, List<SelectableCellViewModel> favoritesRemoteItems)> GetRemoteSourcesAsync(this IProduct product, List<string> musicWhiteList, List<string> tvWhiteList = null)
    {
        if (product.ProductType.Capabilities.TypeCapabilities.SupportsMozart)
        {
            // The items are fetched once and shared by all three calls.
            // GetRemoteSourcesMozartAsync renames titles in place, so those renames apply to every
            // list.
            var remoteSources = (await product.RemoteSetup.GetConfigureRemoteItemsAsync()).Convert();
            var tvRemoteItems = await product.GetRemoteSourcesMozartAsync("TV", tvWhiteList, remoteSources);
            var musicRemoteItems = await product.GetRemoteSourcesMozartAsync("MUSIC", musicWhiteList, remoteSources);
            // Favorites uses the same MUSIC subtitle without a whitelist. It therefore contains
            // every music item, while the music list keeps only those whose ContentUri matches
            // musicWhiteList. A null tvWhiteList leaves the TV list unfiltered.
            var favoritesRemoteItems = await product.GetRemoteSourcesMozartAsync("MUSIC", remoteSources: remoteSources);

            return (tvRemoteItems, musicRemoteItems, favoritesRemoteItems);
        }

        var productType = product.ProductType.ProductSoftware;
        if (productType == ProductSoftware.Beonic || productType == ProductSoftware.Etna)
        {
            // productSources is used only for the music list. The four category calls get no list,
            // so each one fetches the sources again.
            var productSources = await product.Sources.GetAllRemoteSourcesAsync(usefilter: true, useNormalFilter: false);
            // Lists are built from Category strings. TV is "Tv" followed by "Media", and favorites
            // is "Music" followed by "Radio".
            var tvRemoteItems = await product.GetRemoteSourcesByCategoryDRATEDEXAsync("Tv");
            tvRemoteItems.AddRange(await product.GetRemoteSourcesByCategoryDRATEDEXAsync("Media"));
            var favoritesRemoteItems = await product.GetRemoteSourcesByCategoryDRATEDEXAsync("Music");
            favoritesRemoteItems.AddRange(await product.GetRemoteSourcesByCategoryDRATEDEXAsync("Radio"));
            var musicRemoteItems = await product.GetRemoteSourcesByCategoryDRATEDEXAsync("Music", musicWhiteList, productSources);
            return (tvRemoteItems, musicRemoteItems, favoritesRemoteItems);
        }
        else
        {
            var productSources = await product.Sources.GetAllRemoteSourcesAsync(usefilter: true, useNormalFilter: false);
            // For other software, TV and favorites are chosen by each source's RemoteList
            // membership instead of its category.
            var tvRemoteItems = product.GetDratedexRemoteSources(productSources, RemoteLists.TV);
            var favoritesRemoteItems = product.GetDratedexRemoteSources(productSources, RemoteLists.Favorites);
            var musicRemoteItems = await product.GetRemoteSourcesByCategoryDRATEDEXAsync("Music", musicWhiteList, productSources);
            return (tvRemoteItems, musicRemoteItems, favoritesRemoteItems);
        }
    }

    /// <summary>
    /// Index is the position in the input, counted from 0. For example, the third item gets Index
    /// 2, so the resulting view models keep the order the device reported.
    /// </summary>
    private static List<MozartRemoteSourceViewModel> Convert(this List<RemoteControlConfigureItem> items)
    {
        var remoteSources = new List<MozartRemoteSourceViewModel>();
        var indexCounter = 0;
        foreach (var item in items)
        {
            remoteSources.Add(
                new MozartRemoteSourceViewModel
                {
                    Id = item.Id,
                    Title = item.Title,
                    Subtitle = item.Subtitle,
                    ActionList = item.ActionList,
                    Available = item.Available,
                    CanBeReordered = item.CanBeReordered,
                    Category = item.Category,
                    ContentUri = item.ContentUri,
                    Enabled = item.Enabled,
                    NextId = item.NextId,
                    ParentId = item.ParentId,
                    Index = indexCounter,
                    SupportsReorder = item.SupportsReorder,
                });
            indexCounter++;
        }

        return remoteSources;
    }

    private static async Task<List<SelectableCellViewModel>> GetRemoteSourcesMozartAsync(this IProduct product, string subtitle, List<string> whiteList = null, List<MozartRemoteSourceViewModel> remoteSources = null)
    {
        if (remoteSources == null)
        {
            // This fetch happens only when the caller passes no list.
            remoteSources = (await product.RemoteSetup.GetConfigureRemoteItemsAsync()).Convert();
        }

        // The renames below change the shared objects in place, and only the first match of each
        // kind is renamed.
        var cdSource = remoteSources.FirstOrDefault(s => s.ContentUri == "classicsAdapter");
        if (cdSource != null)
        {
            cdSource.Title = "CD";
        }

        // The first deezer or tidal item gets the music tab title and is forced to Available, so
        // it passes the availability filter below.
        var musicSource = remoteSources.FirstOrDefault(s => s.ContentUri is "deezer" or "tidal");
        if (musicSource != null)
        {
            musicSource.Title = FeatureResources.HomeTabMusic;
            musicSource.Available = true;
        }

        var index = remoteSources
            .Where(x => x.CanBeReordered && x.Available)
            .ToList();

        // Items with a null ContentUri are dropped whenever a whitelist is given.
        if (whiteList != null)
        {
            index = index
                .Where(x => x.ContentUri != null && CheckIfOnWhiteList(whiteList, x.ContentUri))
                .ToList();
        }

        // Subtitle must match exactly, case-sensitively, and the item must be enabled. The order
        // from the earlier filters is kept.
        return index
            .Where(x => x.Subtitle == subtitle && x.Enabled)
            .Select(CreateSelectableCellViewModel)
            .ToList();
    }

    private static List<SelectableCellViewModel> GetDratedexRemoteSources(this IProduct product, List<Source> productSources, RemoteLists source)
    {
        var productName = product.ProductInfo.FriendlyName;

        // Each RemoteList entry's text is compared with the enum name, ignoring case, so
        // RemoteLists.TV matches an entry whose text is "Tv". Sources with a null RemoteList are
        // left out.
        return productSources
            .Where(x => x.RemoteList?.Any(r => string.Equals(r.ToString(), source.ToString(), System.StringComparison.OrdinalIgnoreCase)) == true)
            .Select(x => CreateSelectableCellViewModel(x, productName))
            .ToList();
    }

    private static async Task<List<SelectableCellViewModel>> GetRemoteSourcesByCategoryDRATEDEXAsync(this IProduct product, string category, List<string> whiteList = null, List<Source> remoteSources = null)
    {
        var productName = product.ProductInfo.FriendlyName;

        // The sources are fetched only when none were passed in. A null result then gives an empty
        // list.
        remoteSources ??= await product.Sources.GetAllRemoteSourcesAsync(usefilter: true, useNormalFilter: false);

        if (remoteSources == null)
        {
            return new List<SelectableCellViewModel>();
        }

        remoteSources = remoteSources.Where(x =>
        {
            if (whiteList != null)
            {
                // Because && binds tighter than ||, a source belonging to another product always
                // passes. A source of this product passes only when its Id starts with a whitelist
                // entry.
                return whiteList?.Any(y => CheckIfOnWhiteList(whiteList, x.Id)) == true && x.SourceProductName == productName || x.SourceProductName != productName;
            }

            return true;
        }).ToList();

        // Again && binds first. Without a whitelist, Category must equal the requested string and
        // the source must be enabled. With a whitelist, any enabled source passes whatever its
        // category, so an enabled "Radio" source can appear in the "Music" list. A null IsEnabled
        // counts as false.
        return remoteSources.Where(x => x.Category?.Equals(category) == true && x.IsEnabled.GetValueOrDefault() || whiteList != null && x.IsEnabled.GetValueOrDefault())
               .Select(x => CreateSelectableCellViewModel(x, productName))
               .ToList();
    }

    /// <summary>
    /// The subtitle is null for this product's own sources and shows the owning product's name
    /// otherwise, so sources from other products are labelled.
    /// </summary>
    private static SelectableCellViewModel CreateSelectableCellViewModel(Source x, string productName)
    {
        return new SelectableCellViewModel(
            title: x.SourceName,
            subTitle: x.SourceProductName == productName ? null : x.SourceProductName,
            identificationObject: x,
            commandParameter: null);
    }

    /// <summary>
    /// A null title becomes an empty string, and the Id itself, not the view model, is the
    /// identification object.
    /// </summary>
    private static SelectableCellViewModel CreateSelectableCellViewModel(MozartRemoteSourceViewModel x)
    {
        return new SelectableCellViewModel(
            title: x.Title ?? string.Empty,
            subTitle: null,
            identificationObject: x.Id,
            commandParameter: null);
    }

    private static DratedexRemoteSourceViewModel CreateBnrRemoteItem(Source x)
    {
        try
        {
            // The RemoteList entries are joined with ", ", so two entries Tv and Music give the
            // subtitle "Tv, Music".
            var subtitle = x.RemoteList == null ? string.Empty : string.Join(", ", x.RemoteList);

            return new DratedexRemoteSourceViewModel
            {
                Id = x.Id,
                Title = x.SourceName,
                Subtitle = subtitle,
                CanBeReordered = false,
                Category = x.Category,
                RemoteList = x.RemoteList,
                Enabled = x.IsEnabled ?? false,
                Index = x.OriginalIndex,
            };
        }
        catch (System.Exception ex)
        {
            // The exception is swallowed, and control falls through to return a default view model
            // with no fields set.
            ex.ToString();
        }

        return new DratedexRemoteSourceViewModel();
    }

    /// <summary>
    /// Each whitelist entry is tested in order with DoesStartWith, and the method returns true on
    /// the first hit. A null or empty uri, or an empty whitelist, gives false.
    /// </summary>
    private static bool CheckIfOnWhiteList(List<string> whiteList, string uri)
    {
        if (!string.IsNullOrEmpty(uri))
        {
            foreach (var item in whiteList)
            {
                if (uri.DoesStartWith(item))
                {
                    return true;
                }
            }
        }

        return false;
    }
}
