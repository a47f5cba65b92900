/*
 * Drives a TV stand to a target angle during setup and advances the setup conductor once the stand
 * gets there or stops reporting. Initialization computes the target and sends the move command.
 * Loading starts a 3 second timer, subscribes to stand angle updates and reads the current angle
 * once. Every angle update restarts the timer, so the conductor advances when an update lands
 * within the threshold of the target, or after 3 seconds without updates. A shared flag lets only
 * the first of these advance, and unloading stops the timer and removes both handlers.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Timers;
using Timer = System.Timers.Timer;
using OneApp.Core.Extensions;
using OneApp.Core.Interfaces;
using static OneApp.Core.Models.Setup.TaskParams;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;

namespace OneApp.PageModels.Products.Settings.ListeningPosition;

public class TVMovePageModel : FixedArchetypeModel
{
    #region Properties

    public bool IsFloorStand
    {
        get => _isFloorStand;
        set => Set(ref _isFloorStand, value);
    }

    public bool IsLeft
    {
        get => _isLeft;
        set => Set(ref _isLeft, value);
    }

    public float CurrentAngle
    {
        get => _currentAngle;
        set => Set(ref _currentAngle, value);
    }

    public string InfoText
    {
        get => _infoText;
        set => Set(ref _infoText, value);
    }
    
    public IProduct? Product { get; set; }
    public bool ViewInited { get; set; }

    #endregion

    #region Fields

    private bool _isFloorStand;
    private bool _isLeft;

    private float _currentAngle;
    private float _targetAngle;

    private bool _movedOnAlready;

    /// <summary>
    /// Tolerance on either side of the target angle, compared with strict bounds.
    /// </summary>
    private float _thredshold = 3;

    private string _infoText = string.Empty;
    private Timer _doneTimer = new(3000);

    #endregion

    public TVMovePageModel()
    {
        FooterViewModel.UseContainer = true;
    }

    protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
    {
        Product = SetupConductor.Parameters.Product;
        if (Product != null)
        {
            IsFloorStand =
                OneApp.Core.Providers.StandTypeHelper.IsFloorStand(Product.ProductInfo?.ProxyLinkType);
            IsLeft = OneApp.Core.Providers.StandTypeHelper.IsLeftMount(Product.ProductInfo?.ProxyLinkType);

            // The default target is 37 for a floor stand and 0 otherwise. A requested
            // StandMoveToPosition angle replaces it. When the requested angle equals the default,
            // the centre or wall message is chosen instead of the listening position one.
            _targetAngle = IsFloorStand ? 37f : 0f;
            var moveParams = SetupConductor.Parameters.StandMoveToPosition;
            if (moveParams != null)
            {
                _targetAngle = moveParams.Angle;
                var defaultAngle = IsFloorStand ? 37f : 0f;
                InfoText = _targetAngle == defaultAngle
                    ? IsFloorStand ? FeatureResources.StandMovingToCenter : FeatureResources.StandMovingToWall
                    : FeatureResources.StandMovingToListeningPosition;
            }

            await Product.TvStand.SetAngleAsync(_targetAngle);
        }

        await base.OnViewInitializedAsync(parameters);
    }

    protected override async Task OnDerivedLoadAsync()
    {
        _doneTimer.Elapsed += DoneTimerElapsed;
        _doneTimer.Start();

        if (Product != null)
        {
            Product.TvStand.AngleChanged += OnAngleChanged;
        }

        await GetPositionAsync();
        await base.OnDerivedLoadAsync();
    }

    protected override Task OnDerivedUnloadAsync()
    {
        _doneTimer.Stop();
        _doneTimer.Elapsed -= DoneTimerElapsed;

        ViewInited = false;

        SetupConductor.Parameters.Product.TvStand.AngleChanged -= OnAngleChanged;

        return base.OnDerivedUnloadAsync();
    }

    /// <summary>
    /// Fires on a System.Timers.Timer thread after 3 seconds with no angle update; the flag keeps
    /// this from advancing a second time.
    /// </summary>
    private void DoneTimerElapsed(object? sender, ElapsedEventArgs e)
    {
        if (!_movedOnAlready)
        {
            _movedOnAlready = true;
            SetupConductor.NextComponentAsync(null);
        }
    }


    private async Task GetPositionAsync()
    {
        if (Product != null)
        {
            OnAngleChanged(this, await Product.TvStand.GetAngleAsync());
            ViewInited = true;
        }
    }

    private void OnAngleChanged(object? sender, Core.Models.Product.TVStand.StandAngles e)
    {
        CurrentAngle = e.CurrentAngle;

        _doneTimer.Stop();
        _doneTimer.Start();

        // Example: with target 37, a reported 35.5 lies between 34 and 40 and advances, while
        // exactly 34 or 40 does not. The flag is never reset in this class, so later updates only
        // change CurrentAngle.
        if (!_movedOnAlready && _currentAngle < _targetAngle + _thredshold && _currentAngle > _targetAngle - _thredshold)
        {
            _movedOnAlready = true;
            SetupConductor.NextComponentAsync(null);
        }
    }
}
