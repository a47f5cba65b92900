/*
 * Provides the shared layout for media detail pages: a scrolling collection view stacked over a
 * background view that shows the header image. Scroll events from the collection move the
 * background and set the page title to either the media title or an empty string. Safe-area
 * adjustments push the collection below the status and navigation bars. Load and unload calls are
 * passed on to the collection.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls.Shapes;
using OneApp.Controls.Helpers;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Text;
using OneApp.PageModels.Music.Base;
using OneApp.Strings;
using OneApp.Views.Data;
using OneApp.Views.Media;
using OneApp.Views.Media.Args;
using FFImageLoadingControl = FFImageLoading.Maui.CachedImage;

namespace OneApp.Pages.Music.Base;

public abstract class MediaDetailsArchetypePageBase : BasePage
{
    private readonly MediaDetailsArchetypePageViewModelBase _viewModel;

    private readonly MediaDetailsBackgroundView _backgroundView;
    private readonly MediaDetailsCollectionView _mediaCollectionView;

    protected MediaDetailsArchetypePageBase(MediaDetailsArchetypePageViewModelBase viewModel) : base(viewModel)
    {
        _viewModel = viewModel;

        var grid = new Grid();
        Content = grid;

        _mediaCollectionView = new MediaDetailsCollectionView(viewModel.CollectionVM)
        {
            ScrolledCommand = new RelayCommand<MediaDetailsScrolledEventArgs>(OnScrolled)
        };

        grid.Children.Add(_mediaCollectionView);

        var imageViewModel = viewModel.CollectionVM.HeaderVM.ImageVM;

        // The background needs the collection's header view, so it can only be built after
        // _mediaCollectionView.
        _backgroundView = new MediaDetailsBackgroundView(_mediaCollectionView.HeaderView)
        {
            BindingContext = imageViewModel
        };
        // Bound to ImageUrl on the image view model, so the background follows changes to the
        // header image.
        _backgroundView.SetBinding(MediaDetailsBackgroundView.HeaderImageUrlProperty, nameof(imageViewModel.ImageUrl));
        // Index 0 puts the background first among the grid's children, so it draws beneath the
        // collection view added earlier.
        grid.Children.Insert(0, _backgroundView);
    }

    public override bool LightStatusBar => true;

    protected override void OnAdjustSafeLayoutIfNeeded(Thickness safeAreaInsets, double navigationBarHeight)
    {
        base.OnAdjustSafeLayoutIfNeeded(safeAreaInsets, navigationBarHeight);

        _backgroundView.OnAdjustSafeLayout(safeAreaInsets, navigationBarHeight);
        // The top margin is inset plus bar height; for example, a 47 inset with a 44 bar moves the
        // list down by 91.
        _mediaCollectionView.Margin = new Thickness(0, safeAreaInsets.Top + navigationBarHeight, 0, 0);
    }

    protected override void OnViewLoading()
    {
        _mediaCollectionView.Load();
    }

    protected override void OnViewUnloading()
    {
        _mediaCollectionView.Unload();
    }

    private void OnScrolled(MediaDetailsScrolledEventArgs args)
    {
        _backgroundView.SetScrollVerticalOffset(args.VerticalOffset);

        // When the header's own title is hidden, the page title shows MediaTitle; otherwise the
        // page title is cleared.
        _viewModel.UpdateTitleFromClient(args.IsHeaderTitleHidden ? _viewModel.MediaTitle : string.Empty);
    }
}
