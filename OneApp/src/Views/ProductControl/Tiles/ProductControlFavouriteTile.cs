/*
 * Builds a tile of four favourite buttons in equal columns. GenerateFavouriteView makes each
 * button from a Lottie animation, a title bound to the view model and an accessibility
 * description. The resulting tuples are kept in _favourites in index order, so the index from a
 * tap or long press also picks the matching animation. Reachability sets _isEnabled and fades the
 * buttons between half and full opacity; taps and long presses are ignored while it is false. Load
 * and unload are forwarded to each press handler before the base class.
 */
using CommunityToolkit.Mvvm.Input;
using MPowerKit.Lottie;
using OneApp.Controls.Converters.Accessibility;
using OneApp.Controls.Helpers;
using OneApp.Controls.Helpers.Accessibility;
using OneApp.Controls.Views.General;
using OneApp.Controls.Views.Labels;
using OneApp.Core.Models.Animation;
using OneApp.ViewModels.ProductControl.Tiles;
using OneApp.Views.ProductControl.Tiles.Base;
using Border = Microsoft.Maui.Controls.Border;
using View = Microsoft.Maui.Controls.View;
using Color = Microsoft.Maui.Graphics.Color;
using CornerRadius = Microsoft.Maui.CornerRadius;

using OneApp.Strings;
using OneApp.Styles;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Grid = Microsoft.Maui.Controls.Grid;
using ColumnDefinition = Microsoft.Maui.Controls.ColumnDefinition;
using StackLayout = Microsoft.Maui.Controls.StackLayout;
using VerticalStackLayout = Microsoft.Maui.Controls.VerticalStackLayout;
using Label = Microsoft.Maui.Controls.Label;
using RowDefinition = Microsoft.Maui.Controls.RowDefinition;
using Image = Microsoft.Maui.Controls.Image;
using OneApp.Controls.Views.Images;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Controls;
using Thickness = Microsoft.Maui.Thickness;
using Microsoft.Maui.ApplicationModel;
using Application = Microsoft.Maui.Controls.Application;
using Microsoft.Maui.Graphics;

namespace OneApp.Views.ProductControl.Tiles;

public class ProductControlFavouriteTile : ProductControlTileBase
{
    private ProductControlFavouriteTileViewModel _viewModel;
    /// <summary>
    /// Starts false, so taps and long presses do nothing until OnReachable runs.
    /// </summary>
    private bool _isEnabled;

    /// <summary>
    /// One entry per favourite, indices 0 to 3: the bordered button, its animation, the stack
    /// holding animation and title, and the press handler.
    /// </summary>
    private List<(View,AppAnimationView,StackLayout,PressAndLongPressControl)> _favourites = new();

    public ProductControlFavouriteTile(ProductControlFavouriteTileViewModel viewModel) : base(viewModel)
    {
        _viewModel = viewModel;
        GenerateDesign();
    }

    public override void OnLoad()
    {
        foreach (var favourite in _favourites)
        {
            // Each press handler gets the lifecycle call before the base tile does.
            favourite.Item4.OnLoad();
        }

        base.OnLoad();
    }

    public override void OnUnload()
    {
        foreach (var favourite in _favourites)
        {
            favourite.Item4.OnUnload();
        }

        base.OnUnload();
    }

    public override void OnReachable()
    {
        _isEnabled = true;

        foreach (var favourite in _favourites)
        {
            // Buttons start at 0.5 opacity in GenerateFavouriteView, so this animates them up to
            // full.
            favourite.Item1.FadeTo(1);
        }
    }

    public override void OnNotReachable()
    {
        _isEnabled = false;

        foreach (var favourite in _favourites)
        {
            // Dims the buttons back to half opacity while _isEnabled blocks input.
            favourite.Item1.FadeTo(0.5);
        }
    }

    private void OnItemTapped(int number)
    {
        if (_isEnabled)
        {
            // number indexes _favourites directly, which works because GenerateDesign adds the
            // entries in index order; tapping the third button passes 2, plays the Favorite3
            // animation and asks the view model to play favourite 2.
            _favourites[number].Item2.Play();
            HapticFeedback.Perform(HapticFeedbackType.Click);
            _viewModel.PlayFavouriteByNumber(number);
        }
    }

    private void LongPressInitiated(int number)
    {
        // Unlike a tap, editing also requires the view model to be initialized.
        if (_viewModel.IsInitialized && _isEnabled)
        {
            // The edit is awaited inside the posted lambda, so this method returns at once rather
            // than waiting for the edit to finish.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                HapticFeedback.Perform(HapticFeedbackType.LongPress);
                await _viewModel.EditFavouriteByNumberAsync(number);
            });
        }
    }

    private void GenerateDesign()
    {
        var grid = new Grid
        {
            ColumnSpacing = 8,
            ColumnDefinitions = new ColumnDefinitionCollection
            {
                new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star)},
                new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star)},
                new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star)},
                new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star)}
            }
        };

        // The last argument is the zero-based index that later reaches OnItemTapped and
        // LongPressInitiated.
        var favourite1 = GenerateFavouriteView(LottieAnimationTypes.Favorite1, nameof(ProductControlFavouriteTileViewModel.Favourite1Title), 0);
        var favourite2 = GenerateFavouriteView(LottieAnimationTypes.Favorite2, nameof(ProductControlFavouriteTileViewModel.Favourite2Title), 1);
        var favourite3 = GenerateFavouriteView(LottieAnimationTypes.Favorite3, nameof(ProductControlFavouriteTileViewModel.Favourite3Title), 2);
        var favourite4 = GenerateFavouriteView(LottieAnimationTypes.Favorite4, nameof(ProductControlFavouriteTileViewModel.Favourite4Title), 3);
        // Each button sits in row 0, in the column equal to its index.
        grid.Add(favourite1.Item1, 0, 0);
        grid.Add(favourite2.Item1, 1, 0);
        grid.Add(favourite3.Item1, 2, 0);
        grid.Add(favourite4.Item1, 3, 0);
        _favourites.Add(favourite1);
        _favourites.Add(favourite2);
        _favourites.Add(favourite3);
        _favourites.Add(favourite4);

        Content = grid;
    }

    private (View,AppAnimationView,StackLayout,PressAndLongPressControl) GenerateFavouriteView(
        LottieAnimationTypes animation, 
        string bindingName,
        int number)
    {
        var label = new B21Label
        {
            Margin = new Thickness(8,8,4,8),
            VerticalOptions = LayoutOptions.End,
            TextColor = RalvinexColors.RalvinexBlack
        };
        // The binding context is set explicitly to the view model so the title path resolves
        // against it.
        label.SetBinding(Label.TextProperty, bindingName);
        label.BindingContext = _viewModel;

        var stack = new StackLayout
        {
            Spacing = 0,
            Children =
            {
                new AppAnimationView
                {
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    WidthRequest = 32,
                    HeightRequest = 32,
                    AnimationType = animation,
                    AutoPlay = false
                },
                label
            }
        };
        // Starts at half opacity, the unreachable look, until OnReachable fades it in.
        var background = new Border
        {
            Padding = new Thickness(0),
            BackgroundColor = RalvinexColors.ActionGrey,
            StrokeThickness = 0,
            StrokeShape = new RoundRectangle
            {
                CornerRadius = new CornerRadius(12)
            },
            HorizontalOptions = LayoutOptions.Fill,
            Content = stack,
            Opacity = 0.5
        };
        background.SetBinding(AccessibilityBehaviour.DescriptionProperty, new MultiBinding
        {
            Bindings = new Collection<BindingBase>
            {
                new Binding
                {
                    // A fixed source rather than a path: index 0 yields the general favourite text
                    // followed by 1, so spoken numbers are one-based.
                    Source = $"{FeatureResources.GeneralFavorite} {number+1}"
                },
                new Binding(bindingName, converter: null),
                new Binding(nameof(IsEnabled))
            },
            Converter = new SemanticTitleValueConverter()
        });
        background.SetAccessibilityRole(OneApp.Controls.Helpers.Accessibility.AccessibilityViewType.Button);
        // Android accessibility activation also goes through OnItemTapped, so it is blocked while
        // disabled too.
        background.SetAndroidAction(() => OnItemTapped(number));

        // The favourite's index is passed twice, alongside the tap and long-press commands.
        var pressAndLongPressControl = new PressAndLongPressControl(background,
            new RelayCommand<int>(OnItemTapped),
            new RelayCommand<int>(LongPressInitiated),
            number, number);

        // The animation view is the stack's first child, so the cast yields it.
        return (background, stack.Children[0] as AppAnimationView, stack, pressAndLongPressControl);
    }
}
