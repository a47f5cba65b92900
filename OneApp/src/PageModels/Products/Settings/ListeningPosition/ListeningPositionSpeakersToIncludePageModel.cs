/*
 * Setup step that lists the product's speakers as checkboxes, plays an identification sound when
 * one is toggled, and on Confirm stores the included speakers and several speaker flags and counts
 * in the setup parameters before advancing. The controller is created in OnViewInitializedAsync
 * from the setup product, and the list is built in OnDerivedLoadAsync, so it is filled only if
 * initialization runs first. The Confirm button stays enabled only while at least one checkbox is
 * checked.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Ux.Framework.ProductSetup;
using OneApp.Controllers.ListeningPosition;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.ListeningPosition;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;
using OneApp.ViewModels.Product.ListeningPosition;
using Command = Microsoft.Maui.Controls.Command;

namespace OneApp.PageModels.Products.Settings.ListeningPosition;

public class ListeningPositionSpeakersToIncludePageModel : ListArchetypeViewModel
{
    private static ILogger _logger = LoggerFactory.CreateLogger(nameof(ListeningPositionSpeakersToIncludePageModel));
    private readonly IProductList _productList;

    private ListeningPositionSpeakersToIncludeController? _controller;

    private IProduct? _product;

    public ListeningPositionSpeakersToIncludePageModel(IProductList productList)
    {
        OnSpeakerItemSelectedCommand = new RelayCommand<CheckboxActionCellViewModel>(OnSpeakerItemSelected);

        PageTitle = FeatureResources.ListeningPositionSelectSpeakers;

        // Pin footer to bottom
        FooterViewModel.IsStatic = true;
		FooterViewModel.UseSecondaryButton(FeatureResources.GeneralConfirm, new RelayCommand(Next));

        _productList = productList;
    }

    public string Description => FeatureResources.ListeningPositionIncludedSpeakersDescription;

    public RelayCommand<CheckboxActionCellViewModel> OnSpeakerItemSelectedCommand { get; }

    protected override Task OnViewInitializedAsync(IDictionary<string, string>? parameters)
    {
        // The null-forgiving access assumes a setup is in progress, and it throws otherwise.
        _product          = SetupConductor.Parameters!.Product;

        _controller = new(_product);

        return base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        // Without setup parameters the list is not built, so the Confirm button keeps whatever
        // state it had.
        if (SetupConductor.Parameters is null)
        {
            _logger.Error("No parameters in the setup conductor - skipping step");
            return;
        }
        await CreateSpeakerListAsync();
    }

    private async Task CreateSpeakerListAsync()
    {
        if (_controller is not null)
        {
            var speakers = await _controller.CreateSpeakerListAsync(_productList);
            _logger.Info("Speakers to include: \n " + string.Join("\n", speakers.Select(x => x.Title).ToList()));
            // Each item's CheckedCommand is replaced, so toggling any checkbox runs
            // OnSpeakerItemSelected.
            speakers.ForEach(x => x.CheckedCommand = new Command<CheckboxActionCellViewModel>(OnSpeakerItemSelected));
            ActionList = new(speakers);
        }

        // Runs even when no controller exists, so Confirm is disabled whenever the list has no
        // checked item.
        CheckNextButton();
    }

    private void Next()
    {
        if (_controller is not null)
        {
            // The current ActionList is passed in, so the controller builds the included speakers
            // from the checkbox states at the moment of confirmation. The flags and counts are
            // then copied from the controller.
            SetupConductor.Parameters!.SpeakersToIncludeInAdvancedRoomCompensation  = _controller.GetListOfSpeakersToInclude(ActionList);
            SetupConductor.Parameters.HasSpeakerWithDirectivity                     = _controller.HasSpeakerWithDirectivity;
            SetupConductor.Parameters.HasIncludedZaldelio50OrZaldelio90                 = _controller.HasZaldelio50Or90;
            SetupConductor.Parameters.HasIncludedZaldelio28                           = _controller.HasZaldelio28;
            SetupConductor.Parameters.HasIncludedZaldelio8                            = _controller.HasZaldelio8;
            SetupConductor.Parameters.NumberOfTotalExternalSpeakers                 = _controller.AllExternalSpeakersNumber;
        }

        // Advances without awaiting, even when no controller exists and nothing was stored.
        SetupConductor.NextComponentAsync();
    }

    private async void OnSpeakerItemSelected(CheckboxActionCellViewModel vm)
    {
        // The button state is updated before the sound call, so it is correct even if the sound
        // request is slow.
        CheckNextButton();

        if (_product is not null)
        {
            _logger.Info("Playing short identification sound on channel: " + vm.Id + ", with type: " + vm.Title);
            // The sound plays each time the command fires, on the channel identified by the item's
            // Id.
            await _product.Output.StartStopSoundForChannelAsync(vm.Id, true, false, false);
        }
    }

    private void CheckNextButton()
    {
        // Next button only enabled when 1 or more speakers are checked
        FooterViewModel.Secondary.IsEnabled = ActionList.Any(x => x is CheckboxActionCellViewModel vm && vm.Value);
    }
}
