/*
 * Shows an info text and a list of integration codes. The info text hides itself once the bound
 * GotCodes value is true. The list builds one row per item of the bound Codes collection, each row
 * showing the item's Name above a multi-command cell bound to the item's ViewModel. Both bindings
 * resolve against the context the views inherit.
 */
using OneApp.Controls.Styles;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Settings;

namespace OneApp.Pages.Menu.Settings;

public class MenuIntegrationsView : ContentArchetype
{
    private MenuIntegrationsViewModel _viewModel;

    public MenuIntegrationsView(MenuIntegrationsViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        InitializeContent();
    }

    private void InitializeContent()
    {
        var mainLayout = new StackLayout { Spacing = 0, Orientation = StackOrientation.Vertical };

        mainLayout.Children.Add(CreateInfoText());
        mainLayout.Children.Add(CreateCodesList());

        Container = mainLayout;
    }

    private BodyTextView CreateInfoText()
    {
        var bodyTextView = new BodyTextView
        {
            Text = _viewModel.Info
        };

        // The setter applies only while GotCodes equals true, and it is undone when the value
        // changes again, so the text reappears.
        var dataTrigger = new DataTrigger(typeof(BodyTextView))
        {
            Binding = new Binding("GotCodes"),
            Value = true
        };

        dataTrigger.Setters.Add(new Setter
        {
            Property = VisualElement.IsVisibleProperty,
            Value = false
        });

        bodyTextView.Triggers.Add(dataTrigger);

        return bodyTextView;
    }

    private StackLayout CreateCodesList()
    {
        var codesList = new StackLayout();
        // BindableLayout adds one child per item of Codes and updates the children when the
        // collection raises change notifications.
        codesList.SetBinding(BindableLayout.ItemsSourceProperty, "Codes");

        BindableLayout.SetItemTemplate(codesList, new DataTemplate(() =>
        {
            var stackLayoutCell = new StackLayout
            {
                Spacing = 0
            };

            var nameLabel = new DescriptionView();
            nameLabel.SetBinding(Label.TextProperty, "Name");

            var cell = new MultiCommandActionCell();
            // Replaces the cell's context, which would otherwise be the item, with the item's
            // ViewModel property, so the cell's own bindings read that object.
            cell.SetBinding(BindableObject.BindingContextProperty, "ViewModel");

            stackLayoutCell.Children.Add(nameLabel);
            stackLayoutCell.Children.Add(cell);

            return stackLayoutCell;
        }));

        return codesList;
    }
}
