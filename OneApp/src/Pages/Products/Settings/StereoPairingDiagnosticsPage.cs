/*
 * Shows stereo pairing link diagnostics for a product. Under a bound title it shows info cells for
 * Wi-Fi band, RSSI, network mode and codec, a channel-lock switch and a channel command cell, then
 * a list of counters and a reset button. Each cell gets its own slice of the page model as
 * BindingContext, so most values come from those sub-models. The order of the Add calls in
 * SetupDesign is the order on screen, and Container is set last.
 */
using Microsoft.Maui.Controls;
using OneApp.Controls.Views.Buttons;
using OneApp.Controls.Views.Labels;
using OneApp.Controls.Views.ListItems.Actions;
using OneApp.Layouts.Archetypes;
using OneApp.PageModels.Products.Settings;

namespace OneApp.Pages.Products.Settings;

/// <summary>
/// StereoPairingDiagnosticsPage
/// </summary>
class StereoPairingDiagnosticsPage : ContentArchetype
{
    private readonly StackLayout _baseContainer = new StackLayout();
    private readonly H3Label _titleLabel = new H3Label();
    /// <summary>
    /// Kept so SetupDesign can read its sub-models and use nameof for binding paths.
    /// </summary>
    StereoPairingDiagnosticsPageModel _viewModel;
    InfoActionCell _linkBandActionCell;
    InfoActionCell _speakerLinkNetworkModeInfoActionCell;
    InfoActionCell _speakerLinkCodecActionCell;
    B11Label _counterLabel;
    StackLayout _countersStack;
    InfoActionCell _linkRssiInfoActionCell;

    /// <summary>
    /// Initializes a new instance of the StereoPairingDiagnosticsPage class.
    /// </summary>
    /// <param name="viewModel">view model</param>
    public StereoPairingDiagnosticsPage(StereoPairingDiagnosticsPageModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        SetupDesign();
    }

    void SetupDesign()
    {

        _titleLabel.Margin = new Thickness(16, 0, 16, 16);
        // Bound by name against the page's inherited BindingContext, not through _viewModel
        // itself.
        _titleLabel.SetBinding(Label.TextProperty, nameof(_viewModel.ProductTitle));
        _baseContainer.Children.Add(_titleLabel);

        _linkBandActionCell = new InfoActionCell();
        // Each InfoActionCell below is wired the same way. Its BindingContext is a separate
        // sub-model, so changing what a row shows means changing that sub-model.
        _linkBandActionCell.BindingContext = _viewModel.WifiBandActionViewModel;
        _baseContainer.Children.Add(_linkBandActionCell);

        SwitchActionCell switchActionCell = new SwitchActionCell();
        // The switch toggles whatever SpeakerLinkWifiChannelLockedSwitchViewModel exposes; this
        // page attaches no handler of its own.
        switchActionCell.BindingContext = _viewModel.SpeakerLinkWifiChannelLockedSwitchViewModel;
        _baseContainer.Children.Add(switchActionCell);

        CommandActionCell commandActionCell = new CommandActionCell();
        commandActionCell.BindingContext = _viewModel.SpeakerLinkWifiChannelAction;
        _baseContainer.Children.Add(commandActionCell);

        _linkRssiInfoActionCell = new InfoActionCell();
        _linkRssiInfoActionCell.BindingContext = _viewModel.LinkRssiViewModel;
        _baseContainer.Children.Add(_linkRssiInfoActionCell);

        _speakerLinkNetworkModeInfoActionCell = new InfoActionCell();
        _speakerLinkNetworkModeInfoActionCell.BindingContext = _viewModel.SpeakerLinkNetworkModeViewModel;
        _baseContainer.Children.Add(_speakerLinkNetworkModeInfoActionCell);

        _speakerLinkCodecActionCell = new InfoActionCell();
        _speakerLinkCodecActionCell.BindingContext = _viewModel.SpeakerLinkFormatAction;
        _baseContainer.Children.Add(_speakerLinkCodecActionCell);

        _counterLabel = new B11Label();
        _counterLabel.Margin = new Thickness(16, 8);
        _counterLabel.Text = "Counters";
        _baseContainer.Children.Add(_counterLabel);

        _countersStack = new StackLayout();
        // BindableLayout creates one new CommandActionCell per item and sets that item as the
        // cell's BindingContext.
        BindableLayout.SetItemTemplate(_countersStack, new DataTemplate(typeof(CommandActionCell)));
        // The collection instance is read once here rather than bound, so the stack follows
        // changes inside this collection but not a later replacement of the PrimaryCounters
        // property.
        BindableLayout.SetItemsSource(_countersStack, _viewModel.PrimaryCounters);
        _baseContainer.Children.Add(_countersStack);

        PrimaryButton resetButton = new PrimaryButton();
        resetButton.Margin = new Thickness(16, 0, 16, 8);
        // The reset action is entirely the model's command; the counter rows change only through
        // the collection above.
        resetButton.Command = _viewModel.ResetCountersCommand;
        resetButton.Text = "Reset counters";
        _baseContainer.Children.Add(resetButton);


        // Assigned after all children are added, so the page shows the finished stack.
        Container = _baseContainer;
    }
}
