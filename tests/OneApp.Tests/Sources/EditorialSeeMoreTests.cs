using System.Reflection;
using OneApp.Application.Interfaces.Services;
using OneApp.Core.Interfaces;
using OneApp.Factories.Media;
using OneApp.Sources.Shared.Models;
using OneApp.ViewModels.Media;
using Xunit;

namespace OneApp.Tests.Sources;

public class EditorialSeeMoreTests
{
    /// <summary>App services whose media navigation records the cached see-more pages opened.</summary>
    public class Recording : DispatchProxy
    {
        public static List<MediaDataTypesEnum> CachedSeeMoreOpened { get; } = [];

        protected override object? Invoke(MethodInfo? targetMethod, object?[]? args)
        {
            switch (targetMethod!.Name)
            {
                case "get_Navigation":
                    return DispatchProxy.Create<INavigationService, Recording>();
                case "get_Media":
                    return DispatchProxy.Create<IMediaNavigationService, Recording>();
                case nameof(IMediaNavigationService.NavigateToDeezerCachedMediaSeeMorePage):
                    CachedSeeMoreOpened.Add((MediaDataTypesEnum)args![0]!);
                    return null;
                default:
                    return null;
            }
        }
    }

    private class Factory(IAppServices appServices) : MediaCategoryFactoryBase(appServices)
    {
        public void SeeMore(MediaCategoryViewModelBase category) => AddSeeMore(category);
    }

    /// <summary>
    /// The editorial page caches its collection for the "see more" pages: its categories' view-all
    /// opens the cached see-more page, which lists the editorial selection types.
    /// </summary>
    [Fact]
    public void ViewAllOfAnEditorialSelectionOpensTheCachedSeeMorePage()
    {
        var category = new MediaCategoryViewModelBase("Albums", MediaDataTypesEnum.EditorialSelectionAlbums);
        new Factory(DispatchProxy.Create<IAppServices, Recording>()).SeeMore(category);

        category.CategoryHeaderViewModel.SeeAllButtonVM.Command.Execute(category);

        Assert.Equal([MediaDataTypesEnum.EditorialSelectionAlbums], Recording.CachedSeeMoreOpened);
    }
}
