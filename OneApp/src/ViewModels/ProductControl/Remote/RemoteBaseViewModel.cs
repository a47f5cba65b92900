/*
 * Maps the shared remote keys (back, home, guide, option, the four colored buttons and the numeric
 * pad) onto Product's remote control, and holds the snapshot list for derived view models. Every
 * command uses a null-conditional call, so each one does nothing while Product is unset.
 * LoadSnapshotsAsync fills SnapShots when a derived class calls it.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Interfaces;
using OneApp.Core.Models.Product.Snapshot;
using OneApp.PageModels.Base;
using System.Collections.Generic;

namespace OneApp.ViewModels.ProductControl.Remote;

public class RemoteBaseViewModel : PageViewModelBase
{
    public RemoteBaseViewModel()
    {
        BackCommand = new RelayCommand(Back);
        HomeCommand = new RelayCommand(Home);
        GuideCommand = new RelayCommand(Guide);
        OptionCommand = new RelayCommand(Option);
        GenericGreenCommand = new RelayCommand(GenericGreen);
        GenericYellowCommand = new RelayCommand(GenericYellow);
        GenericRedCommand = new RelayCommand(GenericRed);
        GenericBlueCommand = new RelayCommand(GenericBlue);
        NumpadCommand = new RelayCommand<int>(NumpadClicked);
    }
    /// <summary>
    /// Assigned from inside the assembly only; until then every command on this class is a silent
    /// no-op.
    /// </summary>
    public IProduct? Product { get; internal set; }

    /// <summary>
    /// Null means no list has been loaded. Derived classes use null versus non-null to choose
    /// between snapshot activation and a raw button press.
    /// </summary>
    public List<Snapshot>? SnapShots { get; internal set; } 
    public RelayCommand<int> NumpadCommand { get; }
    public RelayCommand BackCommand { get; }

    public RelayCommand HomeCommand { get; }
        
    public RelayCommand GuideCommand { get; }
        
    public RelayCommand OptionCommand { get; }
        
    public RelayCommand GenericGreenCommand { get; }
        
    public RelayCommand GenericYellowCommand { get; }
        
    public RelayCommand GenericRedCommand { get; }

    public RelayCommand GenericBlueCommand { get; }
    /// <summary>
    /// With no Product this returns without fetching. A null result leaves any earlier list in
    /// place rather than clearing it.
    /// </summary>
    protected async Task LoadSnapshotsAsync()
    {
        if (this.Product is not null)
        {
            var snapshotList = await this.Product.ProductSnapshotManager.GetSnapshotListAsync();
            if(snapshotList is not null)
            {
                SnapShots = snapshotList;
            }
        }
    }

    /// <summary>
    /// The digit is passed through unchanged, with no range check.
    /// </summary>
    private void NumpadClicked(int num)
    {
        this.Product?.AppRemoteControl.Digit(num);
    }

    private void Back()
    {
        this.Product?.AppRemoteControl.Back();
    }

    private void Home()
    {
        this.Product?.AppRemoteControl.Home();
    }

    private void Guide()
    {
        this.Product?.AppRemoteControl.Guide();
    }

    private void Option()
    {
        this.Product?.AppRemoteControl.Option();
    }

    private void GenericGreen()
    {
        this.Product?.AppRemoteControl.GenericGreen();
    }

    private void GenericYellow()
    {
        this.Product?.AppRemoteControl.GenericYellow();
    }

    private void GenericRed()
    {
        this.Product?.AppRemoteControl.GenericRed();
    }

    private void GenericBlue()
    {
        this.Product?.AppRemoteControl.GenericBlue();
    }
}
