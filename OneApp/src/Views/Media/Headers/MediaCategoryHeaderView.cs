using OneApp.Controls.ViewModels.Buttons;
using OneApp.Controls.ViewModels.Labels;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Labels;
using OneApp.ViewModels.Media;
using static CommunityToolkit.Maui.Markup.GridRowsColumns;

namespace OneApp.Views.Media;

/// <summary>
/// Header of a media category: the title with its subtitle below, and the "see all" button at the
/// right. Binds to a MediaCategoryHeaderViewModel.
/// </summary>
public class MediaCategoryHeaderView : ContentView
{
    public MediaCategoryHeaderView()
    {
        var titleLabel = new H3Label();
        titleLabel.SetBinding(Label.TextProperty, nameof(MediaCategoryHeaderViewModel.Title));

        var subtitleLabel = new B22Label();
        subtitleLabel.SetBinding(BindingContextProperty, nameof(MediaCategoryHeaderViewModel.SubtitleLabelVM));
        subtitleLabel.SetupBindings();

        var seeAllButton = new SmallLabelButton { VerticalOptions = LayoutOptions.Center };
        seeAllButton.SetBinding(BindingContextProperty, nameof(MediaCategoryHeaderViewModel.SeeAllButtonVM));
        seeAllButton.SetupBindings();

        var grid = new Grid
        {
            ColumnDefinitions = Columns.Define(GridLength.Star, GridLength.Auto),
            RowDefinitions = Rows.Define(GridLength.Auto, GridLength.Auto),
        };
        grid.Add(titleLabel, 0, 0);
        grid.Add(subtitleLabel, 0, 1);
        grid.Add(seeAllButton, 1, 0);
        Grid.SetRowSpan(seeAllButton, 2);

        Content = grid;
    }
}
