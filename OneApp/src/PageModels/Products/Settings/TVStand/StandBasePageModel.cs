/*
 * Backs the TV stand rotation pages: it finds the product, reads the stand's endstops and tracks
 * the live angle so derived pages can enable or disable the move buttons. OnViewInitializedAsync
 * takes the product from the setup conductor's parameters when they carry one; otherwise it marks
 * the page as outside setup and resolves the product by jabber id from the page parameters. It
 * must run before OnDerivedLoadAsync, which dereferences _product. Loading subscribes to
 * AngleChanged and fetches the first angle, and unloading unsubscribes. Every angle update goes
 * through OnAnglesChanged, which stores CurrentAngle and calls the CheckButtons override.
 */
using System;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Models.Product.TVStand;
using OneApp.Core.Providers;
using OneApp.Layouts.Archetypes;
using OneApp.Strings;
using System.Collections.Generic;
using System.Threading.Tasks;
using OneApp.Core.Models.Product;

namespace OneApp.PageModels.Products.Settings.TVStand;

public abstract class StandBasePageModel : FixedArchetypeModel
{
	/// <summary>
	/// Page parameter key for the jabber id. OnViewInitializedAsync indexes with the same literal
	/// text rather than this constant.
	/// </summary>
	public const string JabberIdKey = "JabberIdKey";

	private readonly Lazy<IProductList> _productList;

	private IProduct _product;

	/// <summary>
	/// Starting value only, shown until GetPositions or an AngleChanged event replaces it.
	/// </summary>
	private float _currentAngle = 35f;

	private bool _nextEnabled = true;

	private bool _moveLeftEnabled = true;

	private bool _moveRightEnabled = true;

	private bool _infoTextVisible = true;

	private bool _isFloorStand;

	/// <summary>
	/// Cleared only when the product did not come from the setup conductor.
	/// </summary>
	private bool _isSetupFlow = true;

	private bool _isLeft;

	private bool _isCalibration;

	private bool _isCalibrated;

	private bool _movingLeft;

	private bool _movingRight;

	private string _infoText;

	private bool _isRotationFlowOnly;

	private bool _centering;

	private string _originalPageTitle;

	public abstract bool IgnoreEndstops { get; }

	public ICommand NextCommand { get; }

	public IProduct Product => _product;

	public abstract string NextButtonText { get; }

	public virtual string InfoText
	{
		get
		{
			// While Centering is true the text is blanked, so the page shows no info text during
			// calibration.
			if (!_centering)
			{
				return _infoText;
			}
			return string.Empty;
		}
		set
		{
			Set(ref _infoText, value, "InfoText");
		}
	}

	public bool InfoTextVisible
	{
		get
		{
			return _infoTextVisible;
		}
		set
		{
			Set(ref _infoTextVisible, value, "InfoTextVisible");
		}
	}

	public float CurrentAngle
	{
		get
		{
			return _currentAngle;
		}
		set
		{
			Set(ref _currentAngle, value, "CurrentAngle");
		}
	}

	public bool NextEnabled
	{
		get
		{
			return _nextEnabled;
		}
		set
		{
			Set(ref _nextEnabled, value, "NextEnabled");
		}
	}

	public bool MoveRightEnabled
	{
		get
		{
			return _moveRightEnabled;
		}
		set
		{
			Set(ref _moveRightEnabled, value, "MoveRightEnabled");
		}
	}

	public bool MoveLeftEnabled
	{
		get
		{
			return _moveLeftEnabled;
		}
		set
		{
			Set(ref _moveLeftEnabled, value, "MoveLeftEnabled");
		}
	}

	public bool ViewInited { get; set; }

	public bool IsFloorStand => _isFloorStand;

	public bool IsLeft
	{
		get
		{
			return _isLeft;
		}
		set
		{
			Set(ref _isLeft, value, "IsLeft");
		}
	}

	public bool IsCalibration
	{
		get
		{
			return _isCalibration;
		}
		set
		{
			Set(ref _isCalibration, value, "IsCalibration");
		}
	}

	public float EndstopClockwise { get; set; }

	public float EndstopCounterClockwise { get; set; }

	public bool MovingLeft => _movingLeft;

	public bool MovingRight => _movingRight;

	public bool IsCalibrated => _isCalibrated;

	public bool IsSetupFlow => _isSetupFlow;

	public bool IsRotationFlowOnly => _isRotationFlowOnly;

	public virtual bool Centering
	{
		get
		{
			return _centering;
		}
		set
		{
			// Set returns true only on a real change, so dependent notifications are not raised
			// for repeated identical values. PageTitle must be re-notified because its getter
			// reads _centering.
			if (Set(ref _centering, value, "Centering"))
			{
				RaisePropertyChanged("InfoTextVisible");
				RaisePropertyChanged("PageTitle");
			}
		}
	}

	public override string PageTitle
	{
		get
		{
			// While centering, the title is replaced by the calibrating text without touching the
			// stored base title, so it comes back once Centering is false.
			if (!_centering)
			{
				return base.PageTitle;
			}
			return FeatureResources.GeneralCalibrating;
		}
		protected set
		{
			base.PageTitle = value;
			_originalPageTitle = PageTitle;
		}
	}

	public StandBasePageModel(Lazy<IProductList> productList)
	{
		NextCommand = new RelayCommand(Next);
		_productList = productList;
		BigTitleVisible = false;
	}

	protected abstract void Next();

	/// <summary>
	/// Left maps to clockwise. Because the method is async void, callers cannot await the move or
	/// observe its exceptions. The derived page decides whether endstops are ignored.
	/// </summary>
	public virtual async void MoveLeftAsync(bool continous)
	{
		_movingLeft = true;
		Centering = false;
		await _product.TvStand.MoveAsync(clockWise: true, continous, slow: true, IgnoreEndstops);
	}

	public virtual async void MoveRightAsync(bool continous)
	{
		_movingRight = true;
		Centering = false;
		await _product.TvStand.MoveAsync(clockWise: false, continous, slow: true, IgnoreEndstops);
	}

	/// <summary>
	/// Both flags are cleared before the stop call, so they are already false even if StopAsync
	/// fails.
	/// </summary>
	public async Task StopMoveAsync()
	{
		_movingLeft = false;
		_movingRight = false;
		await _product.TvStand.StopAsync();
	}

	protected override async Task OnViewInitializedAsync(IDictionary<string, string> parameters)
	{
		if (SetupConductor?.Parameters?.Product != null)
		{
			_product = SetupConductor.Parameters.Product;
			// Rotation-only is true only when the setup category is Rotation.
			_isRotationFlowOnly = SetupConductor.Parameters.SetupCategory == SetupCategory.Rotation;
		}
		else
		{
			_isSetupFlow = false;
			// IDictionary's indexer throws KeyNotFoundException if the parameters lack the jabber
			// id.
			_product = _productList.Value.ResolveByJabberId(parameters["JabberIdKey"]);
		}
		_isFloorStand = StandTypeHelper.IsFloorStand(_product?.ProductInfo?.ProxyLinkType);
		// Only wall mounts get a side. For floor stands _isLeft keeps its default of false.
		if (!IsFloorStand)
		{
			_isLeft = StandTypeHelper.IsLeftMount(_product?.ProductInfo?.ProxyLinkType);
		}
		StandEndStops endstops = await _product.TvStand.GetEndStopsAsync();
		// Null endstops means the stand is uncalibrated, and the endstop properties keep their
		// previous values for derived pages to fill. They are auto-properties, so change
		// notification is raised by hand.
		if (endstops != null)
		{
			_isCalibrated = true;
			EndstopClockwise = endstops.ClockWise.Angle;
			EndstopCounterClockwise = endstops.CounterClockWise.Angle;
			RaisePropertyChanged("EndstopClockwise");
			RaisePropertyChanged("EndstopCounterClockwise");
		}
	}

	protected override Task OnDerivedLoadAsync()
	{
		_product.TvStand.AngleChanged += new EventHandler<StandAngles>(OnAnglesChanged);
		CheckButtons();
		GetPositions();
		return base.OnDerivedLoadAsync();
	}

	protected override Task OnDerivedUnloadAsync()
	{
		// Removing with a new delegate instance still works, because delegates compare equal by
		// target and method.
		_product.TvStand.AngleChanged -= new EventHandler<StandAngles>(OnAnglesChanged);
		ViewInited = false;
		return base.OnDerivedUnloadAsync();
	}

	protected virtual void CheckButtons()
	{
	}

	protected virtual void OnAnglesChanged(object sender, StandAngles e)
	{
		CurrentAngle = e.CurrentAngle;
		CheckButtons();
	}

	/// <summary>
	/// Fire-and-forget fetch of the first angle. It is routed through OnAnglesChanged so the button
	/// states are computed. ViewInited becomes true only after that first angle arrives.
	/// </summary>
	private async void GetPositions()
	{
		StandAngles angles = await _product.TvStand.GetAngleAsync();
		OnAnglesChanged(this, new StandAngles(angles.CurrentAngle));
		ViewInited = true;
	}
}
