/*
 * Demo page that lays out the design system's input controls in one vertical stack, each control
 * bound to its own sub-view-model. The constructor makes the stack the archetype's Container and
 * then fills it in two passes. The first pass adds a titled group of plain entry, editor and
 * select inputs. The second adds a titled group of form-field views. The order of the calls sets
 * the order on screen, so swapping the two setup calls swaps the sections.
 */
using OneApp.Layouts.Archetypes;
using OneApp.Layouts.Archetypes.Base;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.FormField;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

internal class FormsFormFieldsView : ContentArchetype
{
    /// <summary>
    /// Created by a field initializer, so it already exists before the base constructor runs and
    /// before either setup method adds to it.
    /// </summary>
    private readonly StackLayout _rootStack = new();
    private readonly FormsFormFieldsViewModel _viewModel;

    public FormsFormFieldsView(FormsFormFieldsViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        Container = _rootStack;

        SetupNormalInputs();
        SetupFormsFields();
    }

    private void SetupNormalInputs()
    {
        _rootStack.Children.Add(new H3Label {Text = _viewModel.InputTitle});

        _rootStack.Children.Add(new EntryInput {BindingContext = _viewModel.Entry});

        _rootStack.Children.Add(new EditorInput {BindingContext = _viewModel.Editor});

        _rootStack.Children.Add(new SelectInput {BindingContext = _viewModel.Select});
    }

    private void SetupFormsFields()
    {
        _rootStack.Children.Add(new H3Label {Text = _viewModel.FormFieldsTitle});

        // Each control takes a separate view-model property as its BindingContext, so its internal
        // bindings resolve against that object rather than the page's view model.
        _rootStack.Children.Add(new FormFieldView {BindingContext = _viewModel.MaskedEntryFormField});
        _rootStack.Children.Add(new FormFieldView {BindingContext = _viewModel.EntryFormField});
        _rootStack.Children.Add(new FormFieldView {BindingContext = _viewModel.EditorFormField});
        _rootStack.Children.Add(new FormFieldView {BindingContext = _viewModel.ErrorFormField});
        _rootStack.Children.Add(new FormPasswordView {BindingContext = _viewModel.PasswordFormField});
        _rootStack.Children.Add(new MultilineFormFieldView {BindingContext = _viewModel.MultilineFormField});
    }
}
