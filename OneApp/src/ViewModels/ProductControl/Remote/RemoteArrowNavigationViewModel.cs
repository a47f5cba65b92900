/*
 * Forwards arrow, select and snapshot-digit presses to a product's remote control, and publishes
 * one analytics message the first time any arrow is used. Commands are built in the constructor.
 * Loading starts a non-blocking snapshot fetch in the base class, and snapshot activation depends
 * on whether that fetch has filled SnapShots yet. Cursor keys use SelectedProduct from the product
 * manager, while snapshot activation goes through the base class's Product, which is set
 * separately.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Interfaces.Managers;
using OneApp.Core.Interfaces.Services;
using OneApp.Core.Models.Product;
using OneApp.Core.Models.Product.Snapshot;
using OneApp.Utilities.Extensions;
using OneApp.Utilities.Messaging.Analytics;
using OneApp.Utilities.Threading;
using System.Linq;

namespace OneApp.ViewModels.ProductControl.Remote;

public class RemoteArrowNavigationViewModel : RemoteBaseViewModel
{
    private const string JabberIdKey = "JabberIdKey";

    private readonly IProductList _productList;
    private readonly ITinyMessengerHub _tinyMessengerHub;
    /// <summary>
    /// Set on the first arrow press and never reset, so the Arrows feature is published at most
    /// once per view model instance.
    /// </summary>
    private bool _analyticsSend;

    public RemoteArrowNavigationViewModel(
            IProductManager productManager,
            ITinyMessengerHub tinyMessengerHub,
            IProductList productList)
    {
            _productList = productList;
		productManager.ThrowIfParameterIsNull(nameof(productManager));
		_productManager = productManager;
		_tinyMessengerHub = tinyMessengerHub.ThrowIfParameterIsNull(nameof(tinyMessengerHub));
		SelectCommand = new RelayCommand(Select);
		UpCommand = new RelayCommand(Up);
		RightCommand = new RelayCommand(Right);
		DownCommand = new RelayCommand(Down);
		LeftCommand = new RelayCommand(Left);

        ActivateSnapshotCommand = new(ActivateSnapshot);
        CreateSnapshotCommand = new(CreateSnapshot);
	}

	public RelayCommand SelectCommand { get; }

	public RelayCommand UpCommand { get; }

	public RelayCommand RightCommand { get; }

	public RelayCommand DownCommand { get; }

	public RelayCommand LeftCommand { get; }
    public RelayCommand<int> ActivateSnapshotCommand { get; }
    public RelayCommand<int> CreateSnapshotCommand { get; }
	#region Remote

    private readonly IProductManager _productManager;

	public IProduct? SelectedProduct => _productManager.SelectedProduct;

	protected override Task OnLoadAsync()
	{
		// The fetch is not awaited, so SnapShots can still be null when the first digit arrives;
		// ActivateSnapshot then falls back to a plain device button press.
		BackgroundTask.RunNonBlocking(LoadSnapshotsAsync());
		return base.OnLoadAsync();
	}

	private void Select()
	{
		// Select does not call CursorAnalytics, so pressing only Select never publishes the arrows
		// message.
		SelectedProduct?.AppRemoteControl.CursorSelect();
	}

	private void Up()
	{
		SelectedProduct?.AppRemoteControl.CursorUp();
		CursorAnalytics();
	}

	private void Right()
	{
		SelectedProduct?.AppRemoteControl.CursorRight();
		CursorAnalytics();
	}

	private void Down()
	{
		SelectedProduct?.AppRemoteControl.CursorDown();
		CursorAnalytics();
	}

	private void Left()
	{
		SelectedProduct?.AppRemoteControl.CursorLeft();
		CursorAnalytics();
	}

	private void CursorAnalytics()
	{
		if (!_analyticsSend)
		{
			_analyticsSend = true;
			_tinyMessengerHub.Publish(new RemoteFeaturesAnalyticsMessage(RemoteFeaturesAnalyticsMessage.RemoteFeature.Arrows));
		}
	}
	#endregion

    /// <summary>
    /// With a loaded list, a digit such as 3 activates the snapshot whose Digit is 3; if no entry
    /// matches, nothing is sent. Only a null list takes the DeviceMyButton fallback.
    /// </summary>
    private void ActivateSnapshot(int obj)
    {
        if (SnapShots is not null)
        {
            var snapshot = SnapShots.FirstOrDefault(x => x.Digit == obj);
            if (snapshot is not null)
            {
                // The activation task is not awaited, and it needs Product as well as a matching
                // snapshot.
                Product?.ProductSnapshotManager.ActivateSnapshotAsync(snapshot);
            }
        }
        else
        {
            SelectedProduct?.AppRemoteControl.DeviceMyButton(obj, false);
        }
    }
    /// <summary>
    /// This is the same device call as the activation fallback; the true flag marks a create rather
    /// than a recall.
    /// </summary>
    private void CreateSnapshot(int obj)
    {
        SelectedProduct?.AppRemoteControl.DeviceMyButton(obj, true);
    }
}
