/*
 * A page for choosing a TV stand's standby angle, used both inside a setup flow and on its own. On
 * init it takes the product from the setup conductor, or else resolves it from the JabberIdKey
 * navigation parameter. It then reads the stand's current angle and keeps tracking angle changes
 * while the view is loaded. The secondary button toggles the stand between 30 and 0 degrees.
 * Confirm either hands the angle to the next setup component or stores it on the stand and
 * navigates back.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Core.Models.Setup;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.TVStand;

internal class TVInfoAboutStandbyPageModel : ImageTextArchetypeViewModel
{
    /// <summary>
    /// The navigation parameter key is read only when the conductor has no product. If the key is
    /// missing, the dictionary indexer throws.
    /// </summary>
    public const string JabberIdKey = "JabberIdKey";
    private readonly INavigationService _navigationService;
    private readonly IProductList _productList;

    private IProduct _product;
    private bool _isFloorStand;
    private string _moveOutButtonText = FeatureResources.WallMountMoveOut;
    private string _measureButtonText = FeatureResources.WallMountMoveToWall;
    /// <summary>
    /// This flag is cleared on init when no setup product exists. It decides whether Confirm
    /// continues the setup flow or saves the angle and goes back.
    /// </summary>
    private bool _isSetupFlow = true;
    /// <summary>
    /// Stays -1 until the angle is read on init or an AngleChanged event arrives. Confirming before
    /// either uses -1 and then subtracts 0.2, giving -1.2.
    /// </summary>
    private float _currentAngle = -1;
    /// <summary>
    /// True while the secondary button offers the move-out action, which sends the stand to 30.
    /// False while it offers the move back to 0.
    /// </summary>
    private bool _moveOutButton = true;

    public TVInfoAboutStandbyPageModel(INavigationService navigationService, IProductList productList)
    {
        _navigationService = navigationService;
        _productList = productList;
        // _moveOutButton starts true, so the button starts with the move-out label.
        FooterViewModel.UseSecondaryButton(TestButtonText, new RelayCommand(TestCalibration));
        FooterViewModel.UseHeroButton(FeatureResources.GeneralConfirm, new RelayCommand(NextCalibration));
        BigTitleVisible = false;
    }

    public IProduct Product => _product;

    public bool IsFloorStand => _isFloorStand;

    /// <summary>
    /// The footer text is assigned from this value, so every change to _moveOutButton must be
    /// followed by a reassignment of FooterViewModel.Secondary.Text.
    /// </summary>
    private string TestButtonText
    {
        get
        {
            return _moveOutButton ? _moveOutButtonText : _measureButtonText;
        }
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        if (SetupConductor?.Parameters?.Product != null)
        {
            _product = SetupConductor.Parameters.Product;
        }
        else
        {
            _isSetupFlow = false;
            // Reached only when the conductor has no product, for example when the page is opened
            // from settings with a JabberId.
            _product = _productList.ResolveByJabberId(parameters[JabberIdKey]);
        }

        ProductInfo = _product.ProductInfo;
        ProductImageType = Core.Models.Images.ProductImageType.TVStandbyTest;
        StandAngles currentAngle = await _product.TvStand.GetAngleAsync();
        _currentAngle = currentAngle.CurrentAngle;
        // An angle above 3 counts as already moved out, so the toggle starts on the move-back
        // label. For example, 12.5 shows _measureButtonText, while 3 or less keeps the move-out
        // label.
        if (currentAngle.CurrentAngle > 3)
        {
            _moveOutButton = false;
            FooterViewModel.Secondary.Text = TestButtonText;
        }

        PageTitle = FeatureResources.WallMountAdjustScrew;
        FormattedText = new(FeatureResources.WallMountAboutInfo);
        RaisePropertyChanged(nameof(PageTitle));
        await base.OnViewInitializedAsync(parameters);
    }

    protected override Task OnDerivedLoadAsync()
    {
        // Subscribed on load and removed on unload, so angle updates reach _currentAngle only
        // while the view is loaded. The two calls must stay paired.
        _product.TvStand.AngleChanged += OnAngleChanged;
        return base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _product.TvStand.AngleChanged -= OnAngleChanged;
        return base.OnDerivedUnloadAsync();
    }

    private void OnAngleChanged(object? sender, StandAngles e)
    {
        _currentAngle = e.CurrentAngle;
    }

    private async void NextCalibration()
    {
        float angle = _currentAngle;
        // Angles below 3 are lowered by 0.2, so 1.0 becomes 0.8. An angle of 3 or more is used
        // unchanged.
        if (_currentAngle < 3)
        {
            angle -= 0.2f;
        }

        if (_isSetupFlow)
        {
            // In the setup flow the angle goes to the next component as a task parameter and is
            // not written to the stand here.
            await SetupConductor.NextComponentAsync(TaskParams.CreateStandByPositionAngleParameter(angle, 0));
        }
        else
        {
            if (Product != null)
            {
                await Product.TvStand.SetStandbyPositionAsync(angle);
            }

            // Outside setup, the page goes back one step after the save, even when Product is null
            // and nothing was saved.
            _navigationService.GoBack(1);
        }
    }

    private void TestCalibration()
    {
        if (_moveOutButton)
        {
            _moveOutButton = false;
            // The move is started without being awaited, so the label flips right away instead of
            // after the stand has moved.
            _product.TvStand.SetAngleAsync(30);
        }
        else
        {
            _moveOutButton = true;
            _product.TvStand.SetAngleAsync(0);
        }

        FooterViewModel.Secondary.Text = TestButtonText;
    }
}
