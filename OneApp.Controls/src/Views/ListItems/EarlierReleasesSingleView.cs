using OneApp.Controls.Views.ListItems.Text;
using OneApp.Controls.Views.Text;

namespace OneApp.Controls.Views.ListItems;

/// <summary>
/// A headed message notification, intented to deliver headers with descriptions.
/// <para>
/// Introduced in product-app 2.65.0
/// API INTRODUCED: 3_2BetaD
/// </para>
/// </summary>
public class EarlierReleasesSingleView : ContentView
{
    private BulletedListHeaderView _headerView = new ();
    private BulletListView _bulletedList = new ();

    public EarlierReleasesSingleView()
    {
        PrepareUI();
    }

    /// <summary>
    /// Gets or sets the view's heading.
    /// </summary>
    public string HeaderText
    {
        get => _headerView.HeaderText;
        set => _headerView.HeaderText = value;
    }

    /// <summary>
    /// Gets or sets the view's sub-heading.
    /// </summary>
    public string SubHeaderText
    {
        get => _headerView.SubHeaderText;
        set => _headerView.SubHeaderText = value;
    }

    /// <summary>
    /// Gets or sets the view's description label content.
    /// </summary>
    public string NotesText
    {
        get => _bulletedList.Text;
        set => _bulletedList.Text = value;
    }

    private void PrepareUI()
    {
        // Release notes are treated as HTML.
        _bulletedList.TextType = TextType.Html;
        // These paths bind against the release item that the CollectionView template sets as
        // BindingContext, so the HeaderText setters are overridden once bound.
        _headerView.SetBinding(BulletedListHeaderView.HeaderTextProperty, "Version");
        _headerView.SetBinding(BulletedListHeaderView.SubHeaderTextProperty, "ReleasedAsReadableString");
        _bulletedList.SetBinding(Label.TextProperty, "Notes");
        _headerView.SetBinding(BulletedListHeaderView.ShowSubHeaderProperty, "ShouldReleaseShowVersionNumber");
        Grid mainLayout = new Grid()
        {
            RowSpacing = 0,
            RowDefinitions = new()
            {
                new RowDefinition() { Height = GridLength.Auto },
                new RowDefinition() { Height = GridLength.Auto }
            }
        };
        // Header in row 0 and notes in row 1, with both rows sized to their content.
        mainLayout.Add(_headerView, 0, 0);
        mainLayout.Add(_bulletedList, 0, 1);
        Content = mainLayout;
    }
}
