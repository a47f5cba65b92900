/*
 * Builds the projector mode form as one vertical stack with no spacing: a switch row, then form
 * fields for model, type, IP address and port, in that order. The switch gets its context from
 * ProjectorModeEnabled once, in the constructor. Each field binds its BindingContext by property
 * name against the inherited binding context, so it follows later changes to that property.
 */
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;

namespace OneApp.Pages.Products.Settings;

public class EditProjectorModePage : ContentArchetype<EditProjectorModePageModel>
{
    private readonly EditProjectorModePageModel _model;
    private StackLayout _rootView;

    public EditProjectorModePage(EditProjectorModePageModel model) : base(model)
    {
        _model = model;
        _rootView = new StackLayout
        {
            Spacing = 0,
            Orientation = StackOrientation.Vertical
        };

        InitializeProjectorSelector();

        // Set after InitializeProjectorSelector so the stack already holds all its rows.
        Container = _rootView;
    }

    private void InitializeProjectorSelector()
    {
        var projectorModeEnabled = new SwitchActionCell
        {
            BindingContext = _model.ProjectorModeEnabled
        };
        _rootView.Children.Add(projectorModeEnabled);

        var modelSelect = new FormFieldView();
        // The binding path is resolved against the page's binding context, not against _model.
        modelSelect.SetBinding(BindingContextProperty, nameof(EditProjectorModePageModel.ModelSelect));
        _rootView.Children.Add(modelSelect);

        var typeSelect = new FormFieldView();
        typeSelect.SetBinding(BindingContextProperty, nameof(EditProjectorModePageModel.TypeSelect));
        _rootView.Children.Add(typeSelect);

        var ipAddressEntry = new FormFieldView();
        ipAddressEntry.SetBinding(BindingContextProperty, nameof(EditProjectorModePageModel.IpAddressEntry));
        _rootView.Children.Add(ipAddressEntry);


        var portEntry = new FormFieldView();
        portEntry.SetBinding(BindingContextProperty, nameof(EditProjectorModePageModel.PortEntry));
        _rootView.Children.Add(portEntry);
    }
}
