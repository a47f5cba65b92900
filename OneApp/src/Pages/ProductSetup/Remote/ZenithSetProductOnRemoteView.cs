/*
 * Builds a scrollable page with body text above a grouped, sortable collection of checkbox cells.
 * The collection's ItemsSource is bound two-way to ItemsGroups, so a source set by the view can
 * flow back to the page model. Items and group headers come from the two template methods below.
 */
using System.ComponentModel;
using OneApp.Application.Localisation;
using OneApp.Application.Models.Contracts;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Sortable;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Features.ProductSetup.Remote;

namespace OneApp.Pages.ProductSetup.Remote;

public class ZenithSetProductOnRemoteView : FixedArchetype
{
    public ZenithSetProductOnRemoteView(ZenithSetProductOnRemoteViewModel viewModel)
        : base(viewModel)
    {
        var bodyTextView = new BodyTextView(viewModel.BodyTextViewModel);

        var collectionView = new SortableCollectionView
        {
            IsGrouped = true,
            ItemTemplate = new DataTemplate(CreateItemCell),
            IsSortable = true,
            GroupHeaderTemplate = new DataTemplate(CreateGroupHeader)
        };
        collectionView.SetBinding(SortableCollectionView.ItemsSourceProperty, nameof(viewModel.ItemsGroups),
            BindingMode.TwoWay);

        var scrollView = new ScrollView
        {
            Content = new StackLayout
            {
                Children =
                {
                    bodyTextView,
                    collectionView
                }
            }
        };

        Container = scrollView;
    }

    /// <summary>
    /// Each item cell is a checkbox cell with no bindings set here; it receives its item as binding
    /// context from the template.
    /// </summary>
    private ContentView CreateItemCell()
    {
        return new ContentView
        {
            Content = new CheckboxActionCell()
        };
    }

    private ContentView CreateGroupHeader()
    {
        var cell = new ContentView();

        var sectionsHeaderView = new SectionHeaderView();
        // SubTitle is bound by string name against the group object, so the group type must expose
        // a SubTitle property.
        sectionsHeaderView.SetBinding(SectionHeaderView.SubTitleProperty, "SubTitle");

        cell.Content = sectionsHeaderView;

        return cell;
    }
}
