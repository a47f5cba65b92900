/*
 * A setup page where the user picks whether a TV stand hinges on the left or the right. On init it
 * takes the product from the setup conductor, derives the current stand type from the product's
 * proxy link type, and preselects the matching segment. On confirm it writes the chosen side to
 * the stand and advances the setup flow only if that write reports success.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.TVStand;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Core.Providers;
using OneApp.Layouts.Archetypes;
using OneApp.Logging;
using OneApp.Strings;

namespace OneApp.PageModels.TVStand;

internal partial class TVMountLeftRightSelectPageModel : FixedArchetypeModel
{
    private static readonly ILogger _logger = LoggerFactory.CreateLogger(nameof(TVMountLeftRightSelectPageModel));

    public string HangSideText { get; } = FeatureResources.GeneralHingeSide;

    private IProduct? _product;

    private StandType _standType;

    private string? _selectedSegment;

    public string? SelectedSegment
    {
        get => _selectedSegment;
        // Set is expected to raise change notification, so the segmented control and this value
        // stay in sync.
        set => Set(ref _selectedSegment, value);
    }

    public TVMountLeftRightSelectPageModel()
    {
        PageTitle = FeatureResources.GeneralHingeOrientation;
        FooterViewModel.UseSecondaryButton(FeatureResources.GeneralConfirmOrientation, new RelayCommand(GoNext));
        BigTitleVisible = false;
    }

    public string LeftSegmentedString => FeatureResources.GenericLeft;
    public string RightSegmentedString => FeatureResources.GenericRight;

    public IProduct? Product => _product;

    public StandType StandType => _standType;

    protected override Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        _product = SetupConductor.Parameters.Product;
        _standType = StandTypeHelper.GetStandType(_product.ProductInfo.ProxyLinkType);

        // Only Left and Right preselect a segment. Any other stand type leaves SelectedSegment
        // null, so nothing is selected.
        switch (_standType)
        {
            case StandType.Left:
                SelectedSegment = LeftSegmentedString;
                break;
            case StandType.Right:
                SelectedSegment = RightSegmentedString;
                break;
        }

        return base.OnViewInitializedAsync(parameters);
    }

    private async void GoNext()
    {
        // Anything other than the exact left label is saved as Right, including null when nothing
        // was selected.
        StandType standType = StandType.Right;
        if (SelectedSegment == LeftSegmentedString)
        {
            standType = StandType.Left;
        }

        if (await _product.TvStand.SetStandTypeAsync(standType))
        {
            // default(ProductParameter) passes that type's default value as the task parameter. If
            // the write fails, the page stays where it is and only logs an error.
            await SetupConductor.NextComponentAsync(default(ProductParameter));
        }
        else
        { 
            _logger.Error("Can't save standType");
        }
    }
}
