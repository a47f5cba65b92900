/*
 * Single-selection chip row: assigning Chips wires each chip's tap to this list and selects the
 * first chip, and a tap marks the matching chip selected before running OnNewChipSelectedCommand.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using OneApp.Core.Models;

namespace OneApp.Controls.ViewModels.Media;

public class ChipListViewModel<T> : ControlViewModelBase
{
    private IReadOnlyCollection<ChipViewModel<T>> _chips;

    public ChipListViewModel()
    {
        _chips = new List<ChipViewModel<T>>();
    }

    public ICommand OnNewChipSelectedCommand { get; set; }

    public IReadOnlyCollection<ChipViewModel<T>> Chips
    {
        get => _chips;
        set
        {
            if (Set(ref _chips, value))
            {
                foreach (var chip in _chips)
                {
                    chip.TappedCommand = new RelayCommand<T>(OnChipTapped);
                }

                SetInitialSelectedChip();
            }
        }
    }

    private async void OnChipTapped(T value)
    {
        SetSelectChip(value);

        // The one-millisecond delay yields before the command runs, after the selection has been
        // updated.
        await Task.Delay(1);

        OnNewChipSelectedCommand?.Execute(value);
    }

    private void SetSelectChip(T value)
    {
        foreach (var chip in _chips)
        {
            // Chips with a null Value are skipped and keep their current selection state.
            if (chip.Value == null)
                continue;

            // For values 1, 2 and 3, tapping 2 gives false, true, false.
            chip.IsSelected = chip.Value.Equals(value);
        }
    }

    private void SetInitialSelectedChip()
    {
        var chip = _chips.FirstOrDefault();
        if (chip != null)
            chip.IsSelected = true;
    }
}
