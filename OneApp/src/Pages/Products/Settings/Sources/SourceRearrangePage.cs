/*
 * Shows a description above a grouped, sortable list of sources that the user can reorder,
 * including across groups. The list's items bind two-way to the page model's Sources, so the order
 * the user sets reaches the model. When the list raises ReorderCompleted, the model's
 * ReorderCompletedCommand runs, and each group header shows the group's SubTitle.
 */
using CommunityToolkit.Maui.Behaviors;
using OneApp.Controls.Views.Sortable;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings.Sources;

namespace OneApp.Pages.Products.Settings.Sources;

public class SourceRearrangePage : FixedArchetype
{
    private readonly SourceRearrangePageModel _viewModel;
    private readonly BodyTextView _descriptionTextView = new BodyTextView();
    private readonly SortableCollectionView _collectionView = new SortableCollectionView();


    public SourceRearrangePage(SourceRearrangePageModel model) : base(model)
    {
        _viewModel = model;
        SetupDesign();
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // This binding is set again on each size allocation, not once in the constructor. TwoWay
        // lets reordering in the list write back to Sources.
        _collectionView.SetBinding(ItemsView.ItemsSourceProperty, nameof(_viewModel.Sources), mode: BindingMode.TwoWay);
    }

    private void SetupDesign()
    {
        _descriptionTextView.SetBinding(BodyTextView.TextProperty, nameof(_viewModel.DescriptionText));
        // CanMixGroups allows an item to be dragged from one group into another.
        _collectionView.CanMixGroups = true;
        _collectionView.IsGrouped = true;
        _collectionView.IsSortable = true;
        _collectionView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;

        var view = new Grid
        {
            RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition
                {
                    // The description row takes its natural height, and the list row takes the
                    // remaining space.
                    Height = GridLength.Auto
                },
                new RowDefinition
                {
                    Height = GridLength.Star
                },
            }
        };

        view.Add(_descriptionTextView, 0, 0);
        view.Add(_collectionView, 0, 1);
        Container = view;

        AddBehaviour();
        AddGroupHeaderTemplate();
    }

    private void AddBehaviour()
    {
        // EventName is matched by string, so it must equal the event name exposed by
        // SortableCollectionView.
        var eventToCommandBehaviour = new EventToCommandBehavior
        {
            EventName = "ReorderCompleted",
            Command = _viewModel.ReorderCompletedCommand,
        };

        _collectionView.Behaviors.Add(eventToCommandBehaviour);
    }

    private void AddGroupHeaderTemplate()
    {
        var headerTemplateSelector = new DataTemplate(() =>
        {
            var contentView = new ContentView();
            var sectionHeader = new SectionHeaderView();
            // "SubTitle" is resolved against each group object that the list passes to the header.
            sectionHeader.SetBinding(SectionHeaderView.SubTitleProperty, new Binding("SubTitle"));
            contentView.Content = sectionHeader;
            return contentView;
        });

        _collectionView.GroupHeaderTemplate = headerTemplateSelector;
    }
}
