/*
 * Demo page that builds a catalogue of list-item cells in one zero-spacing stack, section by
 * section: media items, command cells, checkbox and switch cells, radio cells, multiroom cells and
 * buttons. Each section opens with an H3 header from AddHeader. The small Add* helpers wrap a view
 * model in the matching cell, mostly by setting it as the BindingContext, and append the cell to
 * the stack.
 */
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Controls.Views.Text;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

namespace OneApp.Pages.Menu.Developer.RalvinexDesignSystem.Forms;

public class FormsListItemsView : ContentArchetype
{
    private readonly StackLayout _rootStack;
    private readonly FormsListItemsViewModel _viewModel;

    public FormsListItemsView(FormsListItemsViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        // The stack is assigned in the constructor body, so it must be set before the Add* calls
        // below, which all append to it; the order of sections on screen follows the order of
        // these calls.
        _rootStack = new StackLayout {Spacing = 0};
        Container = _rootStack;

        AddMediaItems();
        AddCommands();
        AddInteractiveCells();
        AddRadioCells();
        AddMultiroomCells();
        AddButtons();
    }

    private void AddMediaItems()
    {
        AddHeader(_rootStack, "Media items");
    }

    private void AddCommands()
    {
        AddHeader(_rootStack, "Commands");
        AddCommandCell(_rootStack, _viewModel.SimpleTitle);
        AddCommandCell(_rootStack, _viewModel.TitleAndValue);
        AddCommandCell(_rootStack, _viewModel.TitleValueAndImage);
        AddCommandCell(_rootStack, _viewModel.ImageAndTitle);
        AddCommandCell(_rootStack, _viewModel.LeftImage);
        AddCommandCell(_rootStack, _viewModel.All);
        AddCommandCell(_rootStack, _viewModel.Product);
        AddCommandCell(_rootStack, _viewModel.ProductAll);

        _rootStack.Children.Add(new MultiCommandActionCell {BindingContext = _viewModel.MultiCommand});
        _rootStack.Children.Add(new MultilineInfoActionCell {BindingContext = _viewModel.MultiLineInfo});
    }

    private void AddInteractiveCells()
    {
        AddHeader(_rootStack, _viewModel.InteractiveCellsText);
        AddCheckboxCell(_rootStack, _viewModel.Checkbox);
        AddCheckboxCell(_rootStack, _viewModel.ProductCheckbox);
        AddSwitchCell(_rootStack, _viewModel.Switch);
        // Unlike the other switch cells, this one receives its view model through the constructor
        // instead of through AddSwitchCell, so it skips the type switch there.
        _rootStack.Children.Add(new SwitchWithDescriptionActionCell(_viewModel.SwitchWithDescription));
        AddSwitchCell(_rootStack, _viewModel.ProductSwitch);
        AddSwitchCell(_rootStack, _viewModel.ValueSwitch);
    }

    private void AddRadioCells()
    {
        AddHeader(_rootStack, _viewModel.RadioCellText);
        AddRadioGroup(_rootStack, _viewModel.RadioGroup);
        var label = new BodyTextView();
        // The label gets no BindingContext of its own, so the path ChoosenRadio resolves against
        // the context it inherits from its parents; a mistyped path shows no text and raises no
        // error.
        label.SetBinding(BodyTextView.TextProperty, "ChoosenRadio");
        _rootStack.Children.Add(label);
    }

    private void AddMultiroomCells()
    {
        AddHeader(_rootStack, _viewModel.MultiroomCells);
        AddMultiroomActionCell(_rootStack, _viewModel.MultiroomCellDisconnected);
        AddMultiroomActionCell(_rootStack, _viewModel.MultiroomCellConnected);
        AddMultiroomActionCell(_rootStack, _viewModel.MultiroomCellConnecting);
        AddMultiroomActionCell(_rootStack, _viewModel.MultiroomCellDisabled);
    }

    private void AddButtons()
    {
        AddHeader(_rootStack, _viewModel.ButtonCells);
        var smallButton = new SmallSecondaryButton();
        // As with the radio label, the button text binds by path against an inherited context, and
        // the button is wrapped in a SmallButtonCell before it is added.
        smallButton.SetBinding(Button.TextProperty, "SmallButtonCell");
        _rootStack.Children.Add(new SmallButtonCell {Content = smallButton});
        var button = new SecondaryButton();
        button.SetBinding(Button.TextProperty, "ButtonCell");
    }

    private void AddCommandCell(StackLayout stack, CommandActionCellViewModel viewModel)
    {
        var cell = new CommandActionCell {BindingContext = viewModel};
        stack.Children.Add(cell);
    }

    private void AddCheckboxCell(StackLayout stack, CheckboxActionCellViewModel viewModel)
    {
        var cell = new CheckboxActionCell {BindingContext = viewModel};
        stack.Children.Add(cell);
    }

    private void AddSwitchCell<TViewModel>(StackLayout stack, TViewModel viewModel)
        where TViewModel : SwitchActionCellViewModel<TViewModel>
    {
        // The ValueSwitchActionCellViewModel arm is tested first, so a model matching it gets a
        // ValueSwitchActionCell even if it would also match the next arm; a model matching neither
        // throws NotSupportedException naming TViewModel.
        var cell = viewModel switch
        {
            ValueSwitchActionCellViewModel vm => new ValueSwitchActionCell(vm),
            SwitchActionCellViewModel vm => new SwitchActionCell(vm),
            _ => throw new NotSupportedException($"View model of type {typeof(TViewModel)} is not supported")
        };
        stack.Children.Add(cell);
    }

    private void AddRadioGroup(StackLayout stack, RadioGroupViewModel viewModel)
    {
    }

    private void AddMultiroomActionCell(StackLayout stack,
        OneApp.ViewModels.Multiroom.MultiroomActionCellViewModel viewModel)
    {
        // The multiroom view model and cell are named by their full namespaces here instead of
        // through using directives.
        var cell = new OneApp.Views.Multiroom.MultiroomActionCell {BindingContext = viewModel};
        stack.Children.Add(cell);
    }

    private void AddHeader(StackLayout stack, string text)
    {
        // Each header is appended at the current end of the stack, so it has to be added before
        // the cells of its section.
        var header = new H3Label {Text = text};
        stack.Children.Add(header);
    }
}
