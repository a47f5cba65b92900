/*
 * Shows the design chosen in an earlier setup step: the design token appears as bold label text,
 * and the configuration's image is fetched from the repository. Confirm moves the setup conductor
 * to its next component, but only after OnViewInitializedAsync has stored a configuration;
 * otherwise it shows an error notification. Cancel goes back one page.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Application.Interfaces.ProductSetup;
using OneApp.Cloud;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Messaging;
using OneApp.Core.Models.Product.Shape;
using OneApp.Core.Models.ProductSetup;
using OneApp.Layouts.Archetypes.Base;
using OneApp.Strings;
using OneApp.Utilities.Threading;

namespace OneApp.PageModels.Products.Settings.JalnoRoShape;

public class ShapeConfirmDesignPageModel : ContentArchetypeViewModel
{
    #region Constants

    public const int ConfigurationCompletedDelay = 2000;

    #endregion

    #region Members
    private readonly IRepository _repository;
    private readonly INotificationManager _notificationManager;
    private readonly IProductSetupConductor _setupConductor;
    private readonly INavigationService _navigationService;
    /// <summary>
    /// Stays null until OnViewInitializedAsync copies it from the conductor parameters, and
    /// InitiateConfigurationSetup checks it before advancing.
    /// </summary>
    private ShapeConfiguration? _shapeConfiguration;
    private Core.Models.Common.Text.FormattedText? _designIdText;
    private byte[] _imageData;
    #endregion

    #region Constructor

    public ShapeConfirmDesignPageModel(IProductSetupConductor setupConductor, IRepository repository, INotificationManager notificationManager, INavigationService navigationService)
    {
        PageTitle = FeatureResources.ShapeConfirmationTitle;
        _setupConductor = setupConductor;
        _repository = repository;
        _notificationManager = notificationManager;
        _navigationService = navigationService;

        FooterViewModel.IsStatic = true;
        // The footer is wired once here. Confirm and Cancel keep these commands for the whole life
        // of the page.
        FooterViewModel.UsePrimaryButton(FeatureResources.ShapeConfirmationConfirmButtonContent, new RelayCommand(InitiateConfigurationSetup));
        FooterViewModel.UseSecondaryButton(FeatureResources.ShapeConfirmationCancelButtonContent, new RelayCommand(CancelDesign));

    }
    public byte[] ImageData
    {
        get => _imageData;
        set
        {
            Set(ref _imageData, value);
        }
    }
    public Core.Models.Common.Text.FormattedText? DesignIDText
    {
        get => _designIdText;
        set => Set(ref _designIdText, value);
    }

    public string DesignConfirmationText => FeatureResources.ShapeConfigurationLoadedConfirmation;

    protected override async Task OnViewInitializedAsync(IDictionary<string, string?>? parameters)
    {
        var shapeInfo = _setupConductor.Parameters.JalnoRoShapeInfo;
        // The token is wrapped in <b> tags so that ConvertBoldTagsToSpan turns it into a bold span
        // after the label text.
        DesignIDText = new Core.Models.Common.Text.FormattedText(FeatureResources.ShapeFindDesignInputLabel + $": <b>{ shapeInfo.DesignToken}</b>").ConvertBoldTagsToSpan();
        _shapeConfiguration = shapeInfo.ShapeConfiguration;

        // The image is looked up by the configuration's Id together with its ReadOnlyToken, both
        // read from the configuration stored just above.
        var configurationImageBytes = await _repository.GetShapeConfigurationImageAsync(_shapeConfiguration.Id, _shapeConfiguration.ReadOnlyToken);
        // A null result becomes an empty array, so the bound ImageData is never set to null by
        // this method.
        ImageData = configurationImageBytes ?? new byte[0];
    }

    private void InitiateConfigurationSetup()
    {
        if (_shapeConfiguration is null)
        {
            _notificationManager.ShowNotification(new NotificationMessage(FeatureResources.ShapeSelectionNoDesignSelected, Core.Models.Messaging.NotificationType.Error));
        }
        else
        {
            // The returned task is discarded. The command returns at once and the conductor
            // continues the navigation on its own.
            _ = SetupConductor.NextComponentAsync();
        }
    }
    private void CancelDesign()
    {
        _navigationService.GoBack(1);
    }
    #endregion
}
