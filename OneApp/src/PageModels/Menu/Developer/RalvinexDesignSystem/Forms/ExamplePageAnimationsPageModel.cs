/*
 * Serves the animation example page: eight tap commands, one per cell, each forward their cell
 * number (1 to 8) through OnCellTapped to a callback that the page supplies after construction.
 */
using CommunityToolkit.Mvvm.Input;
using OneApp.Layouts.Archetypes;
using System;

namespace OneApp.PageModels.Menu.Developer.RalvinexDesignSystem.Forms;

public class ExamplePageAnimationsPageModel : FixedArchetypeModel
{
    public ExamplePageAnimationsPageModel()
    {
        PageTitle = "Animations";

        // Each lambda captures a fixed literal, so Cell3Command always reports 3 no matter which
        // cell is bound to it.
        Cell1Command = new RelayCommand(() => OnCellTapped(1));
        Cell2Command = new RelayCommand(() => OnCellTapped(2));
        Cell3Command = new RelayCommand(() => OnCellTapped(3));
        Cell4Command = new RelayCommand(() => OnCellTapped(4));
        Cell5Command = new RelayCommand(() => OnCellTapped(5));
        Cell6Command = new RelayCommand(() => OnCellTapped(6));
        Cell7Command = new RelayCommand(() => OnCellTapped(7));
        Cell8Command = new RelayCommand(() => OnCellTapped(8));
    }

    public RelayCommand Cell1Command { get; }
    public RelayCommand Cell2Command { get; }
    public RelayCommand Cell3Command { get; }
    public RelayCommand Cell4Command { get; }
    public RelayCommand Cell5Command { get; }
    public RelayCommand Cell6Command { get; }
    public RelayCommand Cell7Command { get; }
    public RelayCommand Cell8Command { get; }

    /// <summary>
    /// Receives the cell number and a second value, which OnCellTapped always passes as 0; while it
    /// is unset, taps do nothing.
    /// </summary>
    public Action<int, uint> OnCellTappedCallback { get; set; }

    private void OnCellTapped(int cellNumber)
    {
        OnCellTappedCallback?.Invoke(cellNumber, 0);
    }
}
