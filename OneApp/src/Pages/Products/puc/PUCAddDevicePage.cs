/*
 * Builds a scrollable page with two matching blocks, PUC A then PUC B. Each block has a title, a
 * bindable list of info action cells and an edit button. Every list, cell and button is bound by
 * property name to the page model, which is the page's BindingContext. When a block's item list is
 * empty, a command action cell bound to its own view model is shown in its place. The two Add
 * methods differ only in the title and property names they use.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Styles;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.PUC;
using OneApp.Strings;
namespace OneApp.Pages.Products.puc;

public class PUCAddDevicePage : FixedArchetype
{
    readonly StackLayout _mainStack;

    public PUCAddDevicePage(PUCAddDevicePageModel pageModel) : base(pageModel)
    {
        _mainStack = new StackLayout
        {
            Spacing = SharedDimens.Spacing16
        };

        BindingContext = pageModel;

        // The call order fixes the layout order, so the A block appears above the B block.
        AddPucAComponent(pageModel);

        AddPucBComponent(pageModel);

        Container = new ScrollView
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Never,
            Content = _mainStack
        };
    }

    void AddPucBComponent(PUCAddDevicePageModel pageModel)
    {
        var pucBLabel = new H5Label
        {
            Text = FeatureResources.PUCB,
            Margin = new Thickness(16, 16, 0, 0)
        };

        _mainStack.Add(pucBLabel);

        var pucBInfoActionListView = new StackLayout();
        // Each item in PUCBInfoActionViewModel is shown by a fresh InfoActionCell built from the
        // template below, with that item as the cell's binding context.
        pucBInfoActionListView.SetBinding(BindableLayout.ItemsSourceProperty,
            nameof(pageModel.PUCBInfoActionViewModel));
        BindableLayout.SetItemTemplate(pucBInfoActionListView, new DataTemplate(() => new InfoActionCell()));

        var commandActionCell = new CommandActionCell();
        // Binding BindingContext itself makes the empty-state cell take
        // PUCBCommandActionCellViewModel as its whole context.
        commandActionCell.SetBinding(BindingContextProperty, nameof(pageModel.PUCBCommandActionCellViewModel));

        // The empty view shows only while the bound source is null or has no items, so either the
        // info cells or this command cell fills the slot.
        BindableLayout.SetEmptyView(pucBInfoActionListView, commandActionCell);

        _mainStack.Add(pucBInfoActionListView);

        var editButton = new SecondaryButton
        {
            HeightRequest = SharedDimens.Spacing32,
            WidthRequest = 146,
            FontSize = 13,
            HorizontalOptions = LayoutOptions.Center
        };

        // The button shows only while HasPUCB is true, and its command and text also come from the
        // page model.
        editButton.SetBinding(IsVisibleProperty, nameof(pageModel.HasPUCB));
        editButton.SetBinding(Button.CommandProperty, nameof(pageModel.EditPUCBCommand));
        editButton.SetBinding(Button.TextProperty, nameof(pageModel.EditPUCBText));

        _mainStack.Add(editButton);
    }

    void AddPucAComponent(PUCAddDevicePageModel pageModel)
    {
        var pucALabel = new H5Label
        {
            Text = FeatureResources.PUCA,
            Margin = new Thickness(16, 16, 0, 0)
        };

        _mainStack.Add(pucALabel);

        var pucAInfoActionListView = new StackLayout();
        pucAInfoActionListView.SetBinding(BindableLayout.ItemsSourceProperty,
            nameof(pageModel.PUCAInfoActionViewModel));
        BindableLayout.SetItemTemplate(pucAInfoActionListView, new DataTemplate(() => new InfoActionCell()));

        var commandActionCell = new CommandActionCell();
        commandActionCell.SetBinding(BindingContextProperty, nameof(pageModel.PUCACommandActionCellViewModel));

        BindableLayout.SetEmptyView(pucAInfoActionListView, commandActionCell);

        _mainStack.Add(pucAInfoActionListView);

        var editButton = new SecondaryButton
        {
            HeightRequest = SharedDimens.Spacing32,
            WidthRequest = 146,
            FontSize = 13,
            HorizontalOptions = LayoutOptions.Center
        };

        editButton.SetBinding(IsVisibleProperty, nameof(pageModel.HasPUCA));
        editButton.SetBinding(Button.CommandProperty, nameof(pageModel.EditPUCACommand));
        editButton.SetBinding(Button.TextProperty, nameof(pageModel.EditPUCAText));

        _mainStack.Add(editButton);
    }
}
