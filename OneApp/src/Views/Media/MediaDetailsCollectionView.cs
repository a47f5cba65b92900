using System.Windows.Input;
using OneApp.Controls.Views.Labels;
using OneApp.ViewModels.Media;
using OneApp.Views.Media.Args;
using OneApp.Views.Media.Cells.Selectors;

namespace OneApp.Views.Media;

/// <summary>
/// The list of a media details page: the header (title and description) scrolls with the items.
/// Grouped content shows a section per group, otherwise one row per item. Each scroll reports the
/// offset, and whether the header title has scrolled out of view, through ScrolledCommand.
/// </summary>
public class MediaDetailsCollectionView : ContentView
{
    private readonly MediaDetailsCollectionViewModel _viewModel;
    private readonly CollectionView _collectionView;
    private readonly H2Label _titleLabel;

    public MediaDetailsCollectionView(MediaDetailsCollectionViewModel viewModel)
    {
        _viewModel = viewModel;

        _titleLabel = new H2Label();
        _titleLabel.AttachViewModel(viewModel.HeaderVM.TitleVM);

        var descriptionLabel = new B22Label();
        descriptionLabel.AttachViewModel(viewModel.HeaderVM.DescriptionVM);

        HeaderView = new VerticalStackLayout
        {
            Padding = new Thickness(16),
            Children = { _titleLabel, descriptionLabel }
        };

        _collectionView = new CollectionView { Header = HeaderView, BindingContext = viewModel };

        Content = _collectionView;
    }

    public View HeaderView { get; }

    public ICommand ScrolledCommand { get; set; }

    public void Load()
    {
        if (_viewModel.AreItemsGrouped)
        {
            _collectionView.ItemTemplate = new GroupTemplateSelector();
            _collectionView.SetBinding(ItemsView.ItemsSourceProperty, nameof(MediaDetailsCollectionViewModel.Groups));
        }
        else
        {
            _collectionView.ItemTemplate = new MediaListItemDataTemplateSelector();
            _collectionView.SetBinding(ItemsView.ItemsSourceProperty, nameof(MediaDetailsCollectionViewModel.Items));
        }

        _collectionView.Scrolled += OnScrolled;
    }

    public void Unload()
    {
        _collectionView.Scrolled -= OnScrolled;
    }

    private void OnScrolled(object sender, ItemsViewScrolledEventArgs e)
    {
        var isHeaderTitleHidden = e.VerticalOffset > _titleLabel.Y + _titleLabel.Height;
        ScrolledCommand?.Execute(new MediaDetailsScrolledEventArgs(e.VerticalOffset, isHeaderTitleHidden));
    }
}
