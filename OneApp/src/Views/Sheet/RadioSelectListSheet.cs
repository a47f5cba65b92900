/*
 * Shows the view model's Group as a list of radio cells under a centred loader and reports the
 * chosen option through the Result task. Items are assigned only when the sheet opens, after which
 * the loader fades out. On close, the first option whose Value is true completes Result, or null
 * completes it when none is set.
 */
using OneApp.Application.Utils;
using OneApp.Controls.Styles;
using OneApp.Controls.ViewModels.ListItems.ActionCell;
using OneApp.Controls.ViewModels.ListItems.ActionCell.DataTemplates;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Sheets;
using OneApp.Core.Models.Animation;
using OneApp.Logging;
using OneApp.ViewModels.Sheet;

namespace OneApp.Views.Sheet;

internal class RadioSelectListSheet : HeroSheetBase
{
    /// <summary>
    /// TrySetResult is used so a second Closed call does not throw; only the first completes the
    /// task.
    /// </summary>
    protected readonly TaskCompletionSource<RadioActionCellViewModel> _completionSource = new();
    protected readonly RadioSelectSheetViewModel _model;
    private readonly Grid _container = new();
    private readonly CollectionView _collectionView = new();
    private readonly AppAnimationView _loader = new();
    private bool _optionHasBeenSelected;

    public RadioSelectListSheet(RadioSelectSheetViewModel model)
    {
        Title = model.Title;
        _model = model;
        PrepareUIElements();
        SetContentRowToStar();
    }

    /// <summary>
    /// Callers awaiting this resume when the sheet closes, with null when no option was selected.
    /// </summary>
    public Task<RadioActionCellViewModel> Result => _completionSource.Task;

    public override void Closed(bool isCancelled)
    {
        // If several options have Value true, the first in list order wins.
        var selectedOption = _model.Group.FirstOrDefault(x => x.Value);

        if (selectedOption != null)
        {
            _completionSource.TrySetResult(selectedOption);
        }
        else
        {
            _completionSource.TrySetResult(null);
        }
    }

    public override async void Opened()
    {
        _collectionView.ItemsSource = _model.Group;

        // Lists of more than 10 items get an extra 200 ms before the loader fades, e.g. 11 items
        // wait 200 ms and then fade over 250 ms.
        if (_model.Group.Count > 10) await Task.Delay(200);

        await _loader.FadeTo(0, 250);
    }

    private void PrepareUIElements()
    {
        _loader.AnimationType = LottieAnimationTypes.Loader;
        _loader.HeightRequest = 30;
        _loader.WidthRequest = 30;
        _loader.RepeatMode = MPowerKit.Lottie.RepeatMode.Reverse;
        _loader.VerticalOptions = LayoutOptions.Center;
        _loader.HorizontalOptions = LayoutOptions.Center;
        // Both children share the grid's single cell, and the loader is added later so it draws
        // over the list until faded.
        _container.Children.Add(_collectionView);
        _container.Children.Add(_loader);
        Content = _container;
        GenerateCells();
    }

    private void GenerateCells()
    {
        // Every item gets a fresh ContentView wrapping a new RadioActionCell.
        _collectionView.ItemTemplate = new DataTemplate(CreateViewCell);
    }

    private ContentView CreateViewCell()
    {
        return new ContentView
        {
            Content = new Controls.Views.ListItems.Actions.RadioActionCell()
        };
    }
}
