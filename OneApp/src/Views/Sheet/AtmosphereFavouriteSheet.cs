/*
 * Builds a hero sheet for editing a favourite. It shows a name field, a two-segment control, and a
 * content area where a content view and an atmosphere view sit stacked in the same grid cell and
 * are switched by cross-fading. Both views are built on the same view model. When the sheet
 * closes, the model saves its changes and cleans up. The entered name is then published through
 * the task completion source, so a caller awaiting it receives the final name.
 */
using OneApp.Controls.Views.Custom;
using OneApp.Controls.Views.ListItems.FormField;
using OneApp.Controls.Views.Sheets;
using OneApp.Controls.Views.Tabbars;
using OneApp.Core.Models.FontImage;
using OneApp.ViewModels.Sheet;
using OneApp.Views.Custom;
using OneApp.Views.Favourite;
using System;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

namespace OneApp.Views.Sheet;

public class AtmosphereFavouriteSheet: HeroSheetBase
{
    private const string ContentSegment = "Content";
    private const string AtmosphereSegment = "Atmosphere";

    private readonly Grid _container = new();
    private readonly SegmentedControl _segmentedControl = new();
    private readonly FavouriteAtmosphereView _atmosphereView;
    private readonly FavouriteContentView _sourceContentView;
    private readonly AtmosphereFavouriteSheetViewModel _viewModel;

    /// <summary>
    /// Completed with the name field's value when the sheet closes. TrySetResult keeps a repeated
    /// close from throwing.
    /// </summary>
    public TaskCompletionSource<string> TaskCompletionSource { get; } = new();

    public AtmosphereFavouriteSheet(AtmosphereFavouriteSheetViewModel model)
    {
        _viewModel = model;
        Title = model.Title;

        _atmosphereView = new FavouriteAtmosphereView(model);
        _sourceContentView = new FavouriteContentView(model);

        SetupContainer();
        SetupNameInput();
        SetupSegmentedControl();
        SetupContent();

        SetContentRowToStar(); // needed so that only the content row expands vertically
    }

    public override void Opened()
    {
    }

    /// <summary>
    /// The save is awaited before cleanup and before the result is set, so an awaiting caller gets
    /// the name only after the save attempt has finished.
    /// </summary>
    public override async void Closed(bool isCancelled)
    {
        await _viewModel.TrySaveChangesAsync();
        _viewModel.Cleanup();
        TaskCompletionSource.TrySetResult(_viewModel.NameVM.Value);
        base.Closed(isCancelled);
    }

    /// <summary>
    /// Any segment other than Content shows the atmosphere view. The incoming view is made visible
    /// before the 250 ms fade so it can be seen fading in. The outgoing view is hidden only after
    /// both fades have completed.
    /// </summary>
    private async void OnSegmentSelected(string segment)
    {
        if (segment == ContentSegment)
        {
            _sourceContentView.IsVisible = true;
            await Task.WhenAll
            (
                _atmosphereView.FadeTo(0, 250),
                _sourceContentView.FadeTo(1, 250)
            );
            _atmosphereView.IsVisible = false;
        }
        else
        {
            _atmosphereView.IsVisible = true;
            await Task.WhenAll
            (
                _atmosphereView.FadeTo(1, 250),
                _sourceContentView.FadeTo(0, 250)
            );
            _sourceContentView.IsVisible = false;
        }
    }

    private void SetupContainer()
    {
        // Row 0 holds the name field, row 1 the segmented control, and row 2 the shared content
        // cell.
        _container.RowDefinitions = new RowDefinitionCollection()
        {
            new() { Height = 56 },
            new() { Height = 56 }, // segmented control height is 48pts + 2 × 4pts margin
            new() { Height = GridLength.Star }
        };
        Content = new GestureAwareScrollView() { Content = _container, IsScrollEnabled = true };
    }

    private void SetupNameInput()
    {
        var formFieldView = new FormFieldView { BindingContext = _viewModel.NameVM };
        _container.AddWithSpan(formFieldView, 0, 0, 1, 1);
    }

    private void SetupSegmentedControl()
    {
        _segmentedControl.Margin = new Thickness(4);
        _segmentedControl.OnTapCommand = new Command<string>(OnSegmentSelected);
        _segmentedControl.AddSegment(ContentSegment);
        _segmentedControl.AddSegment(AtmosphereSegment);
        _segmentedControl.SelectedSegment = ContentSegment;
        _container.AddWithSpan(_segmentedControl, 1, 0, 1, 1);
    }

    /// <summary>
    /// Matches the initial Content selection: the atmosphere view starts hidden and fully
    /// transparent, so its first fade-in starts from 0. Both views share row 2, and the one added
    /// last is drawn on top.
    /// </summary>
    private void SetupContent()
    {
        _atmosphereView.IsVisible = false;
        _atmosphereView.Opacity = 0;
        _container.AddWithSpan(_sourceContentView, 2, 0, 1, 1);
        _container.AddWithSpan(_atmosphereView, 2, 0, 1, 1);
    }
}
